/*
 * Fires the player's weapon: after a delay scaled for slow motion, it casts a ray from this
 * transform, draws the beam and hands the hit to ShootingActivity according to its tag. A close
 * enemy hit becomes a kick animation, with the damage sent later and the player controller
 * switched off for a while. It also switches weapons, spends graviton and time-warp charges, and
 * keeps the audio pitch matched to the time scale set through TimeScaleEventManager. Start
 * disables the component, and Init enables it three seconds later.
 */
using UnityEngine;

public class ShootingController : MonoBehaviour
{
    Vector3 Direction;
    public float BulletPropogationDelay = 0.1f;
    Transform myTransform;

    public GameObject MuzzelFlash;
    ShootingActivity shootingActivity;

    ReloadDuringPhaserGunShoot reloadDuringPhaserGunShoot;

    bool isEventAvailable;

    Transform PlayerTransform;
    Transform MuzzelTransform;

    public Animation animationLink;

    public PlayerController plrCntrl;

    void Start()
    {
        enabled = false;
        Invoke("Init", 3f);
    }
    void OnEnable()
    {
        TimeScaleEventManager.instance.timeScaleChanged += timeScaleChanged;
        isEventAvailable = true;
    }

    void timeScaleChanged()
    {

        // The pitch follows the time scale, for example 0.02 during a time warp.
        audio.pitch = Time.timeScale;
    }

    void Init()
    {
        myTransform = transform;
        shootingActivity = new ShootingActivity();
        shootingActivity.currentWeaponType = DamageManager.DamageType.NORMALBULLET;
        PlayerTransform = transform.parent;
        enabled = true;
        UniversalLinker.Instance.ShootingAudioSource = audio;
        UniversalLinker.Instance.SetWeapon(shootingActivity.currentWeaponType);
        MuzzelTransform = MuzzelFlash.transform;
        reloadDuringPhaserGunShoot = transform.root.FindChild("PlayerController").GetComponent<ReloadDuringPhaserGunShoot>();

        // The basic gun is always offered; the others are offered only if Constants' weapon data
        // marks them unlocked.
        UniversalLinker.Instance.AvailableWeapons.Add(DamageManager.DamageType.NORMALBULLET);
        if (Constants.Instance.weaponsData.isLaserGunUnlocked)
            UniversalLinker.Instance.AvailableWeapons.Add(DamageManager.DamageType.LASER);
        if (Constants.Instance.weaponsData.isPhaserGunUnlocked)
            UniversalLinker.Instance.AvailableWeapons.Add(DamageManager.DamageType.ENERYBLAST);
        if (Constants.Instance.weaponsData.isBlackRadionGunUnlocked)
            UniversalLinker.Instance.AvailableWeapons.Add(DamageManager.DamageType.BLACKRADIATION);

        UniversalLinker.Instance.currentShootingCntrl = this;
        UniversalLinker.Instance.UpdatePowerNumberGUI();
    }

    //call this to cast graviton pulse
    public void ActivateGravitonPulse()
    {
        // With no charges left, nothing happens.
        if (Constants.Instance.weaponsData.GravitonAvailable > 0)
        {
            Constants.Instance.weaponsData.GravitonAvailable--;
            UniversalLinker.Instance.UpdatePowerNumberGUI();
            MonsterAIParametersAndCommunication.grndEngySlam.DoAttack();
        }
    }
    //call this to increase time percentage
    public void ActivateTimeWrap()
    {
        // A second call during a warp ends it at once and cancels the scheduled end.
        if (PlayerController.relativeTimeFactor != 1f)
        {
            CancelInvoke("DeactivateTimeWrap");
            DeactivateTimeWrap();
            return;
        }
        if (Constants.Instance.weaponsData.TimeWrapAvailable > 0)
        {
            Constants.Instance.weaponsData.TimeWrapAvailable--;
            UniversalLinker.Instance.UpdatePowerNumberGUI();

            float TimeToUse = 0.02f;

            TimeScaleEventManager.instance.SetTimeScale(TimeToUse);
            // A time scale of 0.02 gives a factor of 50, and player animations run 50 times faster
            // so they keep their normal speed on screen.
            PlayerController.relativeTimeFactor = (1f / TimeToUse);

            Animation playerAnimations = plrCntrl.mainObjHdl.animtionLink;

            foreach (AnimationState anim in playerAnimations)
            {
                anim.speed = PlayerController.relativeTimeFactor;
            }

            // Invoke delays use scaled time, so 0.6 scaled seconds lasts 30 real seconds at a
            // scale of 0.02.
            Invoke("DeactivateTimeWrap", 30f * TimeToUse);
        }
    }

    void DeactivateTimeWrap()
    {
        // Restores normal time and a factor of 1, and resets the speed of the player animations.
        float TimeToUse = 1f;

        TimeScaleEventManager.instance.SetTimeScale(TimeToUse);
        PlayerController.relativeTimeFactor = (1f / TimeToUse);

        Animation playerAnimations = plrCntrl.mainObjHdl.animtionLink;

        foreach (AnimationState anim in playerAnimations)
        {
            anim.speed = PlayerController.relativeTimeFactor;
        }
    }
    public void SwitchWeapon()
    {
        // UniversalLinker picks the next weapon, and the label below names it.
        shootingActivity.currentWeaponType = UniversalLinker.Instance.SwitchWeapon();
        UniversalLinker.Instance.SetWeapon(shootingActivity.currentWeaponType);
        if (shootingActivity.currentWeaponType == DamageManager.DamageType.NORMALBULLET)
        {
            UniversalLinker.Instance.CurrentWeaponText.text = "Photon Gun";

        }
        else if (shootingActivity.currentWeaponType == DamageManager.DamageType.LASER)
        {
            UniversalLinker.Instance.CurrentWeaponText.text = "Laser Gun";

        }
        else if (shootingActivity.currentWeaponType == DamageManager.DamageType.ENERYBLAST)
        {
            UniversalLinker.Instance.CurrentWeaponText.text = "Phaser Gun";

        }
        else if (shootingActivity.currentWeaponType == DamageManager.DamageType.BLACKRADIATION)
        {
            UniversalLinker.Instance.CurrentWeaponText.text = "Black Radion Gun";

        }
    }
    public void EnableShoot()
    {
        // Dividing by the factor keeps the real delay fixed: the delay is 0.1 normally and 0.002
        // scaled at factor 50, which is again 0.1 real seconds at a scale of 0.02.
        Invoke("ShootBulletsWithLogic", BulletPropogationDelay / PlayerController.relativeTimeFactor);
        // These two weapons also turn on the reload component, hide the muzzle flash and stop
        // player control.
        if (shootingActivity.currentWeaponType == DamageManager.DamageType.ENERYBLAST || shootingActivity.currentWeaponType == DamageManager.DamageType.BLACKRADIATION)
        {
            reloadDuringPhaserGunShoot.enabled = true;
            MuzzelFlash.SetActive(false);
            plrCntrl.enabled = false;

        }

    }
    public void DisableShoot()
    {
    }
    void ShootBulletsWithLogic()
    {
        // No shot fires while attack03, attack04 (the kick) or attack05 is playing.
        if (animationLink.IsPlaying("attack03") || animationLink.IsPlaying("attack04") || animationLink.IsPlaying("attack05"))
            return;

        if (!audio.isPlaying)
            audio.Play();

        Direction = myTransform.forward;
        Ray ray = new Ray(myTransform.position, Direction);
        RaycastHit rayCastHit;
        // The range is 1000 units; a miss draws nothing and applies nothing.
        if (Physics.Raycast(ray, out rayCastHit, 1000f))
        {
            // The beam starts 0.1 units along the muzzle's down direction.
            MonsterAIParametersAndCommunication.thunderMatAnimator.ShowThunderLine(MuzzelTransform.position - MuzzelTransform.up * 0.1f, rayCastHit.point, rayCastHit.distance);

            string tag = rayCastHit.collider.tag;
            if (tag == "ENEMY")
            {
                // A true result means a close-range kick whose damage is still pending.
                if (shootingActivity.ActivityEnemy(rayCastHit, PlayerTransform.position))
                {
                    UniversalLinker.Instance.HideLineRendererObject();
                    plrCntrl.enabled = false;
                    // At normal speed the kick blends in; during a warp it starts at once.
                    if (PlayerController.relativeTimeFactor == 1f)
                        animationLink.CrossFade("attack04");
                    else
                        animationLink.Play("attack04");

                    // Damage lands 0.5 s into the kick, time returns to normal after 0.3 s, and
                    // control comes back after 1 s. Each delay is divided by the factor so that it
                    // lasts the same real time during a warp.
                    Invoke("DelaySendDamageToEnemy", 0.5f / PlayerController.relativeTimeFactor);
                    if (PlayerController.relativeTimeFactor == 1f)
                        Invoke("MakeTimeSpeedNormal", 0.3f / PlayerController.relativeTimeFactor);
                    Invoke("EnablePlayerController", 1f / PlayerController.relativeTimeFactor);
                }

            }
            else if (tag == "BARRELS_AND_BOX")
            {
                shootingActivity.ActivityBarrel(rayCastHit, PlayerTransform.position);
            }
            else
            {
                shootingActivity.ActivityOthers(rayCastHit, PlayerTransform.position);
            }
        }
    }

    /// <summary>
    /// Plays the kick sound, then sends the damage that ActivityEnemy stored.
    /// </summary>
    void DelaySendDamageToEnemy()
    {
        MonsterAIParametersAndCommunication.PlayKickHitSound(myTransform.position, 1f);
        shootingActivity.SendEnemyDamageSignal();
    }


    void MakeTimeSpeedNormal()
    {
        // Ends the slowdown that ActivityEnemy may have started.
        TimeScaleEventManager.instance.SetTimeScale(1f);
    }
    void EnablePlayerController()
    {
        plrCntrl.enabled = true;
    }
}
