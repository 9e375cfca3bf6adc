/*
 * Drives a pooled enemy. On enable it is frozen and tagged IGNORE, and six seconds later Init
 * makes it live, with health scaled to the time since the level started. Each frame, Update runs a
 * single mode, checked in order: knockback fall, jump, or walking toward the player. While walking
 * it may start a jump when a linecast to the player is blocked. AquireDamage routes bullets and
 * lasers to ProcessHealth, kicks and energy blasts into a knockback fall that applies damage on
 * landing, and ground energy to instant death. Death cancels pending invokes, then returns the
 * object to its pool, adds to the score and may drop a bonus. CurveExtended wraps an
 * AnimationCurve, and MonsterAIParametersAndCommunication copies inspector assets into static
 * fields that MonsterAI reads.
 */
using UnityEngine;

[AddComponentMenu("PrileTec/Add Monster AI")]
public class MonsterAI : MonoBehaviour
{
    Transform myTransform;

    /// <summary>
    /// Overwritten in Init, so the inspector value holds only until the first Init.
    /// </summary>
    public float MaxHealth = 100;
    public float CurrentHealth;
    public Renderer rendererHolder;
    public Material ActualMaterial;
    /// <summary>
    /// Gates Update, AquireDamage and ActivateJumpOnPlayer. It is false from OnEnable until Init
    /// runs six seconds later, and again after DisableSelf.
    /// </summary>
    public bool isScriptEnable = true;

    // References
    NavMeshAgent navmeshAgent;
    AttackMethods attackMethods;
    CharacterController charcCntrl;
    public LayerMask forwardCheckPathLayerFilter;

    bool isVisible;

    // Collision process
    float MaxDelayAllowed = 1f;
    /// <summary>
    /// With MaxDelayAllowed, this limits OnControllerColliderHit to at most one debris effect per
    /// second.
    /// </summary>
    float LastHitTime;
    /// <summary>
    /// The kick or blast damage held until the knockback fall lands, then passed to ProcessHealth.
    /// </summary>
    DamageManager damageDuringKick;

    // Jumping
    bool isJumping = false;
    /// <summary>
    /// Only its direction from the monster is used, since PostJumpActive normalizes it. The jump
    /// ends on touching ground, not on reaching this point.
    /// </summary>
    public Vector3 JumpTo;
    float SpeedDuringJump = 8.0f;
    float MaxJumpHeight = 5.0f;
    /// <summary>
    /// Set to 1.5 in PostJumpActive. EvaluteJump divides the elapsed seconds by it to get a
    /// normalized jump time.
    /// </summary>
    float TimeToReachToJumpDestination;
    float jumpPeak = 0.5f;
    Vector3 JumpDirection;
    float TimeJumpStarted;
    bool doCreateParticle = true;
    /// <summary>
    /// While true, Update returns at once, holding the monster still during the jumpstart and
    /// jumpend animations.
    /// </summary>
    bool isJumpEndPlaying = false;

    public LayerMask layerMaskBelowMeCheck = 0;
    bool simulateKickFall = false;
    Vector3 kickStartPoint;
    float timeStarted;
    float timeEffectOfKick = 1.0f;
    float KickFallSpeed = 15f;
    Vector3 directionKickFall;

    PlayerGravity plrGravity;
    /// <summary>
    /// When false, Update skips the move animation, the steering and the jump check, but still
    /// applies gravity and calls Attack.
    /// </summary>
    public bool isAgentActive = true;

    public GameObject MyDeathBurstLinker;

    /// <summary>
    /// Runs each time the object is enabled, including reuse from the pool. Update is switched off
    /// first so the frozen monster stays inert until Init.
    /// </summary>
    void OnEnable()
    {
        isScriptEnable = false;
        ResetData();

        OnEnableAnother();
    }

    void OnEnableAnother()
    {
        // Removed first, so a monster re-enabled from the pool holds the handler once.
        TimeScaleEventManager.instance.timeScaleChanged -= timeScaleChanged;
        TimeScaleEventManager.instance.timeScaleChanged += timeScaleChanged;
    }

    void timeScaleChanged()
    {
        audio.pitch = Time.timeScale;
    }

    void Start()
    {
    }

    /// <summary>
    /// Reschedules itself after 4, 5 or 6 seconds, because the int overload of Random.Range
    /// excludes 7. The loop stops only through CancelInvoke.
    /// </summary>
    void PlayScream()
    {
        audio.Play();
        audio.pitch = Random.Range(0.7f, 1.2f);
        Invoke("PlayScream", Random.Range(4, 7));
    }

    void PlayDeathSound()
    {
        audio.Play();
        audio.pitch = 0.5f;
    }

    void ResetSound()
    {
        audio.pitch = 1;
    }

    /// <summary>
    /// The IGNORE tag and the frozen material mark the monster as not yet active until Init
    /// restores both six seconds later.
    /// </summary>
    void ResetData()
    {
        tag = "IGNORE";
        SetMeFrozen();
        Invoke("Init", 6.0f);
    }

    void SetMeFrozen()
    {
        rendererHolder.sharedMaterial = MonsterAIParametersAndCommunication.FrozenAlienMat;
    }

    void SetMeFrozenGreen()
    {
        rendererHolder.sharedMaterial = MonsterAIParametersAndCommunication.FrozenGreenAlienMat;
    }

    void SetMeAlive()
    {
        rendererHolder.sharedMaterial = ActualMaterial;
    }

    /// <summary>
    /// Worked health example, 60 seconds after the level started: morph is 60, Log(60) is about
    /// 4.09, which rounds to 4, then times 100 gives 400. MaxHealth becomes an int from 100 to 399.
    /// </summary>
    void Init()
    {
        SetMeAlive();
        ResetSound();
        forwardCheckPathLayerFilter = -769;

        tag = "ENEMY";
        int morph = Mathf.RoundToInt(Time.time - FloodCreationAndManager.TimeLevelStarted);
        morph = Mathf.RoundToInt(Mathf.Log(morph)) * 100;
        MaxHealth = Random.Range(100, morph);
        CurrentHealth = MaxHealth;
        // Components are looked up only once; later pool reuses keep the cached references.
        if (attackMethods == null)
        {
            attackMethods = GetComponent<AttackMethods>();
            myTransform = transform;
        }
        if (charcCntrl == null)
        {
            charcCntrl = GetComponent<CharacterController>();
            plrGravity = new PlayerGravity();
        }

        // Also sets isAgentActive back to true, which clears any knockback or jump state left from
        // a previous life.
        EnableKickParameters(false);

        // These speeds set the animation delays used later. For example, jumpstart at 0.4 gives a
        // takeoff delay of 0.167 / 0.4, about 0.42 s, and jumpend at 0.2 gives a recovery of 0.367
        // / 0.2, about 1.84 s.
        animation["jumpair"].speed = 0.1f;
        animation["jumpair"].wrapMode = WrapMode.ClampForever;
        animation["jumpend"].speed = 0.2f;
        animation["jumpstart"].speed = 0.4f;

        isScriptEnable = true;
        isJumpEndPlaying = false;

        audio.pitch = Time.timeScale;

        if (audio)
        {
            Invoke("PlayScream", Random.Range(4, 7));
        }
    }

    /// <summary>
    /// Only one mode runs per frame. A knockback fall beats a jump, and a jump beats normal
    /// walking, and each mode returns early.
    /// </summary>
    void Update()
    {
        if (!isScriptEnable) return;

        if (isJumpEndPlaying)
        {
            return;
        }

        if (simulateKickFall)
        {
            // Time is normalized over timeEffectOfKick (1 s). The vertical part is 0.3 times the
            // curve value times 5, positive for the first half and negative after it. The whole
            // vector is scaled by KickFallSpeed (15) per second.
            float tseconds = Time.time - timeStarted;
            float time = tseconds / timeEffectOfKick;
            float peak = 0.3f;
            float fallFactor = MonsterAIParametersAndCommunication.SpeedOffCuvre1.Evalute(time) * 5;
            if (time > 0.5f)
            {
                peak = -peak;
            }
            peak *= fallFactor;
            directionKickFall.y = peak;
            charcCntrl.Move(directionKickFall * Time.deltaTime * KickFallSpeed);

            // Landing ends the fall and restores the agent before damage is applied. If the
            // monster survives, walking resumes on the next frame.
            if (charcCntrl.isGrounded)
            {
                EnableKickParameters(false);
                if (isVisible)
                {
                    UniversalLinker.Instance.DebrisHitParticle(audio, myTransform.position);
                }
                if (ProcessHealth(damageDuringKick)) return;
            }
            return;
        }

        if (isJumping)
        {
            EvaluteJump();
            return;
        }

        // The forward push is 3.5 units per second, scaled by deltaTime and added to the gravity
        // result before a single Move call.
        float thrust = 3.5f;

        bool grounded = charcCntrl.isGrounded;
        Vector3 finalVelocity = plrGravity.Simulate(grounded);
        if (isAgentActive)
        {
            if (!animation.IsPlaying("move"))
            {
                animation.Play("move");
            }
            
            RotateTowardsPlayer();
            finalVelocity += myTransform.forward * thrust * Time.deltaTime;

            // canGoForward(3) does its linecast on about one frame in three. When the line to the
            // player is blocked, the monster jumps toward the player.
            if (!canGoForward(3))
            {
                JumpTo = MonsterAIParametersAndCommunication.MainPlayer.position;
                ActivateJumpOnPlayer(true);
            }
        }
        charcCntrl.Move(finalVelocity);
        
        attackMethods.Attack();
    }

    /// <summary>
    /// The target's height is replaced with the monster's own, so only yaw changes. Slerp by
    /// deltaTime times 10 turns it gradually instead of snapping.
    /// </summary>
    void RotateTowardsPlayer()
    {

        Vector3 rotatePoint = MonsterAIParametersAndCommunication.MainPlayer.position;
        rotatePoint.y = myTransform.position.y;
        Quaternion newRotation = Quaternion.LookRotation(rotatePoint - myTransform.position);
        myTransform.rotation = Quaternion.Slerp(myTransform.rotation, newRotation, Time.deltaTime * 10.0f);
    }

    /// <summary>
    /// Returns true without checking unless Random.Range(0, randomDelay) gives 0, which spreads the
    /// linecast cost over frames. Any collider in forwardCheckPathLayerFilter on the line to the
    /// player makes it return false.
    /// </summary>
    bool canGoForward(int randomDelay)
    {
        if (Random.Range(0, randomDelay) != 0) return true;
        if (Physics.Linecast(myTransform.position, MonsterAIParametersAndCommunication.MainPlayer.position, forwardCheckPathLayerFilter))
        {
            return false;
        }
        return true;
    }

    void IntelligentMovement()
    {
    }

    public void OnBecameVisibleDelegate()
    {
        isVisible = true;
    }

    public void OnBecameInvisibleDelegate()
    {
        isVisible = false;
    }

    /// <summary>
    /// Shifts x and z each by up to max in either direction, and leaves y as it is.
    /// </summary>
    Vector3 DeviateVector(Vector3 v, float max)
    {
        return new Vector3(v.x + Random.Range(-max, max), v.y, v.z + Random.Range(-max, max));
    }

    /// <summary>
    /// Each horizontal component lies between -1 and 1, and scaling by 100 puts the target far
    /// away, so the monster jumps in a random horizontal direction.
    /// </summary>
    void initRandomDirectionJump(bool instant)
    {
        Vector3 direction = new Vector3(Random.Range(-1f, 1f), 0, Random.Range(-1f, 1f));
        Vector3 jumpTo = myTransform.position + direction * 100;
        myTransform.LookAt(jumpTo);
        JumpTo = jumpTo;
        if (instant)
        {
            ActivateJumpOnPlayerInstant(true);
        }
        else
        {
            ActivateJumpOnPlayer(true);
        }
    }

    /// <summary>
    /// Debris effects are spawned only for visible monsters. Hits on layers 8 and 10 and on objects
    /// named Base are ignored, and the one-second throttle below keeps repeated contacts from
    /// spawning effects every frame.
    /// </summary>
    void OnControllerColliderHit(ControllerColliderHit hit)
    {
        if (!isVisible) return;
        GameObject thingWeHit = hit.gameObject;
        int layerOfSource = thingWeHit.layer;
        if (layerOfSource == 8)
        {
            return;
        }
        if (layerOfSource == 10)
        {
            return;
        }
        if (thingWeHit.name == "Base")
        {
            return;
        }

        float currentTime = Time.time;
        if (currentTime - LastHitTime < MaxDelayAllowed) return;
        LastHitTime = currentTime;

        Vector3 contactPoint = hit.point;
        UniversalLinker.Instance.DebrisHitParticle(audio, contactPoint);
    }

    /// <summary>
    /// The death burst is activated every time. The pooled death particle is shown only when the
    /// monster is on screen.
    /// </summary>
    void DestroyMonster()
    {
        MyDeathBurstLinker.SetActive(true);
        if (isVisible)
        {
            GameObject deathParticle = TheGamePoolManager.GetObjectFromPool((int)TheGamePoolManager.PoolPropertyIndex.MONSTERDEADBURST, false);
            deathParticle.transform.position = myTransform.position;
            deathParticle.SetActive(true);
        }
        // The monster type is the 8th character of the object name, which must be a digit. For
        // example, ALIEN_03 goes back to the ALIEN_03 pool.
        int poolKey = TheGamePoolManager.MonsterTypeToGamePoolIndex(int.Parse(name[7].ToString()));
        // Restores the enabled flag that ProcessHealth or InstantDeath cleared, before the object
        // goes back into the pool.
        enabled = true;
        FloodCreationAndManager.NumberOfMonstersInArea--;
        TheGamePoolManager.PutObjectInPool(poolKey, gameObject);
        // The score gained equals the MaxHealth rolled in Init, so monsters that spawn later in
        // the level give more points.
        GameOverAndScore.Instance.CurrentLevelScore += (int)MaxHealth;
        GameOverAndScore.Instance.EnemiesKilled++;
        CreateBonusesRandomly();
    }

    public void CreateBonusesRandomly()
    {
        // A 50% chance of any bonus. Of those bonuses, 200 of 1000 rolls pick a medic, otherwise
        // coins, placed 1 unit above the ground found below.
        if (Random.Range(0, 1000) % 2 == 0)
        {
            RaycastHit hit;
            // If no ground is hit within 400 units below, the bonus appears 1 unit above the
            // monster itself.
            Vector3 bonusPoint = myTransform.position + Vector3.up;
            if (Physics.Raycast(myTransform.position, Vector3.down, out hit, 400))
            {
                bonusPoint = hit.point + Vector3.up;
            }
            if (Random.Range(0, 1000) % 5 == 0)
            {
                GameObject bonusObject = TheGamePoolManager.GetObjectFromPool((int)TheGamePoolManager.PoolPropertyIndex.MEDIC, false);
                bonusObject.transform.position = bonusPoint;
                bonusObject.SetActive(true);
            }
            else
            {
                GameObject bonusObject = TheGamePoolManager.GetObjectFromPool((int)TheGamePoolManager.PoolPropertyIndex.COINS, false);
                bonusObject.transform.position = bonusPoint;
                bonusObject.SetActive(true);
            }
        }
    }

    void DestroyMonsterDelay(float delay)
    {
        Invoke("DestroyMonster", delay);
    }

    /// <summary>
    /// Returns true when the monster was already disabled or dies here, and callers stop processing
    /// when it does. For example, a monster at 120 health loses 50 per kick and dies on the third
    /// kick, at -30.
    /// </summary>
    bool ProcessHealth(DamageManager damage)
    {
        if (!enabled) return true;

        if (damage.damageType == DamageManager.DamageType.KICK)
        {
            CurrentHealth -= 50;
        }
        else if (damage.damageType == DamageManager.DamageType.GROUNDENERGY)
        {
            CurrentHealth = -1;
        }
        else if (damage.damageType == DamageManager.DamageType.NORMALBULLET)
        {
            CurrentHealth -= UniversalLinker.Instance.Bullet_NormalProp.Power;
        }
        else if (damage.damageType == DamageManager.DamageType.LASER)
        {
            CurrentHealth -= UniversalLinker.Instance.Bullet_LaserProp.Power;
        }
        else if (damage.damageType == DamageManager.DamageType.ENERYBLAST)
        {
            CurrentHealth = -1;
            animation.Stop();
            enabled = false;
            isAgentActive = false;
            CancelInvoke();
            attackMethods.CancelInvoke();
            PostEnergyDamageAction();
            tag = "IGNORE";
            return true;
        }
        // On a normal death the monster plays the death animation and sound, then returns to the
        // pool 3 s later.
        if (CurrentHealth <= 0)
        {
            CancelInvoke("PlayScream");
            enabled = false;
            isAgentActive = false;
            CancelInvoke();
            attackMethods.CancelInvoke();
            animation.CrossFade("death");
            tag = "IGNORE";
            PlayDeathSound();
            Invoke("DestroyMonster", 3f);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Same shutdown as a normal death, but DestroyMonster runs at once with no animation or delay.
    /// </summary>
    void InstantDeath()
    {
        CancelInvoke("PlayScream");
        enabled = false;
        isAgentActive = false;
        CancelInvoke();
        attackMethods.CancelInvoke();
        tag = "IGNORE";
        DestroyMonster();
    }

    void PostEnergyDamageAction()
    {
        SetMeFrozenGreen();
        Invoke("BlastMe", 3f);
    }

    void BlastMe()
    {
        DestroyMonster();
    }

    /// <summary>
    /// Attack invokes are cancelled for every damage type before the damage is handled.
    /// </summary>
    void AquireDamage(DamageManager damage)
    {
        if (!isScriptEnable) return;

        attackMethods.CancelInvoke();

        if (damage.damageType == DamageManager.DamageType.NORMALBULLET || damage.damageType == DamageManager.DamageType.LASER)
        {
            if (ProcessHealth(damage)) return;

            // A surviving monster that is not already jumping has a 1 in 10 chance to leap toward
            // the damage source.
            if (Random.Range(0, 10) == 0 && !isJumping)
            {
                JumpTo = damage.DamageSource;
                ActivateJumpOnPlayer(true);
            }
        }
        else if (damage.damageType == DamageManager.DamageType.KICK)
        {
            ActivateJumpOnPlayer(false);
            isJumpEndPlaying = false;

            damage.DamagePosition = myTransform.position;
            // The source's height is set equal to the monster's, so the knockback direction is
            // horizontal and points away from the source.
            damage.DamageSource.y = damage.DamagePosition.y;
            Vector3 directionKnockBack = (damage.DamagePosition - damage.DamageSource).normalized;
            damageDuringKick = damage;
            ActivateKickImpluse(directionKnockBack);
        }
        else if (damage.damageType == DamageManager.DamageType.ENERYBLAST)
        {
            ActivateJumpOnPlayer(false);
            isJumpEndPlaying = false;

            damage.DamagePosition = myTransform.position;
            damage.DamageSource.y = damage.DamagePosition.y;
            // A blast uses the same knockback as a kick, but doubled in length, so the fall covers
            // twice the distance.
            Vector3 directionKnockBack = ((damage.DamagePosition - damage.DamageSource).normalized) * 2;
            damageDuringKick = damage;
            ActivateKickImpluse(directionKnockBack);
        }
        else if (damage.damageType == DamageManager.DamageType.GROUNDENERGY)
        {
            InstantDeath();
        }
    }

    /// <summary>
    /// On activation, isJumpEndPlaying freezes Update while jumpstart plays. PostJumpActive then
    /// starts the airborne phase after the clip length divided by its speed. Deactivation only
    /// clears isJumping.
    /// </summary>
    public void ActivateJumpOnPlayer(bool activate)
    {
        if (!isScriptEnable) return;
        if (activate)
        {
            isJumpEndPlaying = true;

            animation.Play("jumpstart");

            doCreateParticle = true;
            Invoke("PostJumpActive", (0.167f / animation["jumpstart"].speed));
        }
        else
        {
            isJumping = false;
        }
    }


    /// <summary>
    /// Starts the airborne phase with no wind-up and no takeoff particle. Unlike
    /// ActivateJumpOnPlayer, it does not check isScriptEnable.
    /// </summary>
    public void ActivateJumpOnPlayerInstant(bool activate)
    {
        doCreateParticle = false;
        if (activate)
        {
            PostJumpActive();
        }
        else
        {
            isJumping = false;
        }
    }

    void PostJumpActive()
    {
        isJumping = true;
        // A random peak from 0.2 to 0.7 gives each jump a different height.
        jumpPeak = Random.Range(0.2f, 0.7f);
        isAgentActive = false;
        PlayJumpMideAir();

        isJumpEndPlaying = false;
        TimeToReachToJumpDestination = 1.5f;
        // The normalized direction includes any height difference to JumpTo, as well as the
        // horizontal offset.
        JumpDirection = (JumpTo - myTransform.position).normalized;
        TimeJumpStarted = Time.time;

        if (isVisible && doCreateParticle)
        {
            Vector3 sourcePoint = myTransform.position;
            UniversalLinker.Instance.DebrisHitParticle(audio, sourcePoint);
        }
    }

    void EnableMonsterAfterJumpAndRelaxDone()
    {
        isAgentActive = true;
        isJumpEndPlaying = false;
    }

    void PlayJumpMideAir()
    {
        animation.CrossFade("jumpair");
    }

    /// <summary>
    /// Uses the same rise-then-fall shape as the knockback fall. The vertical part is jumpPeak
    /// times the curve value times 15, and the whole vector moves at SpeedDuringJump (8) per
    /// second. For example, at 0.75 s the normalized time is exactly 0.5, so the monster is still
    /// rising.
    /// </summary>
    void EvaluteJump()
    {
        float tseconds = Time.time - TimeJumpStarted;
        float time = tseconds / TimeToReachToJumpDestination;
        Vector3 jumpDirection = JumpDirection;
        float peak = jumpPeak;
        float fallFactor = MonsterAIParametersAndCommunication.SpeedOffCuvre1.Evalute(time) * 15;
        if (time > 0.5f)
        {
            peak = -peak;
        }
        peak *= fallFactor;
        jumpDirection.y = peak;
        charcCntrl.Move(jumpDirection * SpeedDuringJump * Time.deltaTime);
        if (charcCntrl.isGrounded)
        {
            ActivateJumpOnPlayer(false);
            // Landing on another character or monster triggers an immediate jump in a random
            // direction, so monsters do not come to rest on top of each other.
            if (isCharacterOrMonsterBelowMe())
            {
                initRandomDirectionJump(true);
                return;
            }
            else
            {
                Vector3 lndPosition = myTransform.position;
                animation.Play("jumpend");
                // Update stays frozen for the jumpend clip, about 1.84 s at speed 0.2, then the
                // agent resumes.
                Invoke("EnableMonsterAfterJumpAndRelaxDone", (0.367f / animation["jumpend"].speed));
                isJumpEndPlaying = true;
                if (isVisible)
                {
                    UniversalLinker.Instance.DebrisHitParticle(audio, lndPosition);
                }
            }
        }
    }

    /// <summary>
    /// This overwrites the inspector mask on every call. It needs more than one collider in the
    /// 1.5-radius sphere centred 1 unit up, so a single overlap does not count.
    /// </summary>
    bool isCharacterOrMonsterBelowMe()
    {
        layerMaskBelowMeCheck = 1280;
        Vector3 checkPoint = myTransform.position + Vector3.up;
        if (Physics.OverlapSphere(checkPoint, 1.5f, layerMaskBelowMeCheck).Length > 1) return true;
        return false;
    }

    void ActivateKickImpluse(Vector3 direction)
    {
        animation.Play("damage1");
        directionKickFall = direction;
        EnableKickParameters(true);
    }

    /// <summary>
    /// Activation records the start time for the fall curve and stops walking. Deactivation lets
    /// walking resume.
    /// </summary>
    void EnableKickParameters(bool activate)
    {
        if (activate)
        {
            simulateKickFall = true;
            kickStartPoint = myTransform.position;
            timeStarted = Time.time;
            isAgentActive = false;
        }
        else
        {
            simulateKickFall = false;
            isAgentActive = true;
        }
    }

    /// <summary>
    /// Stops Update and every pending invoke on both this component and AttackMethods.
    /// </summary>
    void DisableSelf()
    {
        isScriptEnable = false;
        if (attackMethods != null)
        {
            attackMethods.CancelInvoke();
        }
        CancelInvoke();
    }
}

/// <summary>
/// Wraps an AnimationCurve. CalculateParameters samples the curve at b = 0.5 into a, and that value
/// feeds EvaluteDifferentiation.
/// </summary>
[System.Serializable]
public class CurveExtended
{
    public AnimationCurve curve;
    public float a;
    public float b;

    public void CalculateParameters()
    {
        b = 0.5f;
        a = curve.Evaluate(b);
    }

    public float Evalute(float time)
    {
        return curve.Evaluate(time);
    }

    /// <summary>
    /// Returns 0 where the curve value is 0, so the division by curveValue cannot divide by zero.
    /// With b at 0.5 the result is 0.125 / curveValue times (1 - 2 * time / a squared), so a must
    /// not be 0.
    /// </summary>
    public float EvaluteDifferentiation(float time)
    {
        float curveValue = Evalute(time);
        if (curveValue == 0) return 0.0f;
        float df = (b * b / (2 * curveValue)) * (1 - ((2 * time) / (a * a)));
        return df;
    }
}

/// <summary>
/// Awake copies each serialized asset into a static field, so MonsterAI and other scripts reach
/// them without a reference. Any static read before this Awake runs is still null.
/// </summary>
public class MonsterAIParametersAndCommunication : MonoBehaviour
{
    public enum PlayerType
    {
        MALE,FEMALE
    }

    public Transform MainPlayerReference;
    public static Transform MainPlayer;
    public AnimationCurve _JumpCuvre;
    public static AnimationCurve JumpCuvre;
    public AnimationCurve _GroundFallOffCuvre;
    public static AnimationCurve GroundFallOffCuvre;
    public CurveExtended _FallOffCuvre1;
    public static CurveExtended FallOffCuvre1;
    public CurveExtended _SpeedFallOffCuvre1;
    public static CurveExtended SpeedOffCuvre1;
    public AnimationCurve _PingPong;
    public static AnimationCurve PingPong;
    public static PlayerController plrCntrl;
    public Material _FrozenAlienMat;
    public static Material FrozenAlienMat;
    public Material _FrozenGreenAlienMat;
    public static Material FrozenGreenAlienMat;
    public AudioClip _JumpSound;
    public static AudioClip JumpSound;
    public AudioClip _KickHitSound;
    public static AudioClip KickHitSound;
    public AudioClip _PlayerBullet_Normal;
    public static AudioClip PlayerBullet_Normal;
    public Transform GroundEnergySlam;
    public static GroundEnergySlam grndEngySlam;
    public LineRenderer ThunderLineRenderer;
    public static ThunderMaterialAnimator thunderMatAnimator;

    public PlayerType currentPlayerType = PlayerType.FEMALE;
    public GameObject Male;
    public GameObject Female;
    public GameObject BlackRadiationObject;

    void Awake()
    {
        FrozenGreenAlienMat = _FrozenGreenAlienMat;
        PlayerBullet_Normal = _PlayerBullet_Normal;
        // The chosen character becomes MainPlayer, and the other one is destroyed.
        MainPlayer = SetMainCharacter().transform;
        plrCntrl = MainPlayer.GetComponentInChildren<PlayerController>();
        GroundEnergySlam.parent = MainPlayer;
        grndEngySlam = GroundEnergySlam.GetComponent<GroundEnergySlam>();
        grndEngySlam.plrController = plrCntrl;
        UniversalLinker.Instance.mainPlrWpnAndFnctns = plrCntrl.wpnsAndFncts;
        thunderMatAnimator = ThunderLineRenderer.gameObject.GetComponent<ThunderMaterialAnimator>();
        JumpCuvre = _JumpCuvre;
        GroundFallOffCuvre = _GroundFallOffCuvre;
        // Parameters are calculated before the curves are published to the static fields, so any
        // later reader sees a and b already set.
        _FallOffCuvre1.CalculateParameters();
        FallOffCuvre1 = _FallOffCuvre1;
        _SpeedFallOffCuvre1.CalculateParameters();
        SpeedOffCuvre1 = _SpeedFallOffCuvre1;
        FrozenAlienMat = _FrozenAlienMat;
        PingPong = _PingPong;
        JumpSound = _JumpSound;
        KickHitSound = _KickHitSound;
        Resources.UnloadUnusedAssets();
    }

    GameObject SetMainCharacter()
    {
        // A player type chosen in the menu overrides the inspector value.
        if (MenuScreenGUI.isRedirectedFromMainScreen)
        {
            currentPlayerType = MenuScreenGUI.plrType;
        }
        if (currentPlayerType == PlayerType.FEMALE)
        {
            Destroy(Male);
            return Female;
        }
        else
        {
            Destroy(Female);
            return Male;
        }
    }

    public static void PlayJumpSound(Vector3 position, float volume)
    {
        AudioSource.PlayClipAtPoint(JumpSound, position, volume);
    }

    /// <summary>
    /// Takes a debris particle from the pool, places and activates it, and plays the jump sound at
    /// full volume at the same point.
    /// </summary>
    public static void DebrisHitParticle(Vector3 position)
    {
        GameObject dustHit = TheGamePoolManager.GetObjectFromPool((int)TheGamePoolManager.PoolPropertyIndex.ROCKDEBRISPARTICLES, false);
        dustHit.transform.position = position;
        dustHit.SetActive(true);
        PlayJumpSound(position, 1);
    }

    public static void PlayKickHitSound(Vector3 position, float volume)
    {
        AudioSource.PlayClipAtPoint(KickHitSound, position, volume);
    }
}
