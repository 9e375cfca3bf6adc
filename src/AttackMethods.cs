/*
 * Drives one monster's attacks each time Attack is called. It turns the monster toward the player,
 * then picks a routine by MyMonsterType. The shooting routines share a pattern: do nothing while
 * an attack clip plays, sometimes start a random jump instead, occasionally re-test line of sight,
 * and, when the shot is clear, play a clip and schedule two delayed shots through
 * monsterWeapons_04. Types with melee also test whether the player is close and, if so, stop
 * navigation and play a slam clip. Attack relies on Init, which runs 2.5 seconds after the
 * component is enabled.
 */
using UnityEngine;

public class AttackMethods : MonoBehaviour {
	
	[System.Serializable]
	public enum MonsterType {
		NONE = -1,
		ALIEN_01 = 0,
		ALIEN_02 = 1,
		ALIEN_03 = 2,
		ALIEN_04 = 3,
		ALIEN_05 = 4,
		ALIEN_06 = 5,
		ALIEN_07 = 6,
		ALIEN_08 = 7,
		ALIEN_09 = 8
	}
	
	public MonsterType MyMonsterType = MonsterType.NONE;
	public MonsterWeapons_04 monsterWeapons_04;
	public float AttackDistance = 7f;
	/// <summary>
	/// Line of sight is re-tested with odds of 1 in this value per call, so at 200 that is about
	/// once every 200 calls.
	/// </summary>
	public int DelayFactorBetweenFire = 200;
	 
	Transform myTransform;
	MonsterAI monsterAI;
	/// <summary>
	/// Holds the result of the last line-of-sight test until a volley consumes it.
	/// </summary>
	bool canShoot;
	
	public LayerMask layerMask;
	
	bool canAttack;
	
	// Use this for initialization
	void Start () {
		
	}
	
	void OnEnable() {
	
		Invoke("Init", 2.5f);
	}
	
	
	void Init() {
		myTransform = transform;
		monsterAI = GetComponent<MonsterAI>();
		// Masks out layers 8 and 9 so the line-of-sight cast ignores them; this replaces any value
		// set in the inspector.
		layerMask = ~( 1 << 8 | 1 << 9 );
	}
	
	void Attack_01() {
		
		
	}
	
	void Attack_02() {
		
		
	}
	
	/// <summary>
	/// Has a 1-in-100 chance per call. It picks a flat direction with x and z each in [-1, 1] and
	/// scales it by 100, so the target can be up to about 141 units away. A true result tells the
	/// caller to skip the rest of that call.
	/// </summary>
	bool initRandomJump() {
		if(Random.Range(0, 100) == 0) {
			Vector3 rand = new Vector3(Random.Range(-1f, 1f), 0f, Random.Range(-1f, 1f));
			Vector3 dest = myTransform.position + rand * 100f;
			myTransform.LookAt(dest);
			monsterAI.JumpTo = dest;
			monsterAI.ActivateJumpOnPlayer(true);
			return true;
		}
		return false;
	}
	
	
	void Attack_03() {
		
		bool isAnimationPlaying = isAnimationAttackPlaying();
		if(isAnimationPlaying) {
			return;	
		}
		
		if(initRandomJump()) {
			return;	
		}
		
		if(Random.Range(0, DelayFactorBetweenFire) == 0) {
			
			canShoot = canPlayerBeShooted();
			
			// Navigation stops while a clear shot is pending and resumes when the test fails.
			monsterAI.isAgentActive = !canShoot;
			
		}
		
		
		if(canShoot) {
			// The integer overload excludes the upper bound, so random is 1 or 2.
			int random = Random.Range(1,3);
			animation.Play("attack" + random);
			// Two shots are timed into the clip, at 0.538 s and 1.32 s after it starts.
			Invoke("PostAttackShoot_04", 0.538f);
			Invoke("PostAttackShoot_04", 1.32f);
			canShoot = false;
		}
		
	}
	
	void Attack_04() { 
		
		bool isAnimationPlaying = isAnimationAttackPlaying();
		if(isAnimationPlaying) {
			return;	
		}
		
		if(initRandomJump()) {
			return;	
		}
		
		bool isPlayerNearBy = FuzzyComparisionVectors(myTransform.position, MonsterAIParametersAndCommunication.MainPlayer.position, 6f);
		
		
		// Runs on every call and resets isAgentActive from proximity, overriding the value the
		// shooting roll set earlier.
		ToggleMeleeAttack(isPlayerNearBy);
		
		if(canAttack) {
			animation.Play("attack2");
			Invoke("PostAttack_04", 1f);
			return;
		}
		
		if(Random.Range(0, DelayFactorBetweenFire) == 0) {
			
			canShoot = canPlayerBeShooted();
			
			monsterAI.isAgentActive = !canShoot;
			
		}
		
		
		if(canShoot) {
			animation.Play("attack1");
			Invoke("PostAttackShoot_04", 0.538f);
			Invoke("PostAttackShoot_04", 1.32f);
			canShoot = false;
		}
		
	}
	
	void PostAttack_04() {
		
		monsterWeapons_04.CreateSlamParticleAndDamage();
		
	}
	
	void PostAttackShoot_04() {
		
		monsterWeapons_04.ShootBullet(myTransform.eulerAngles);
		
	}
	
	void Attack_05() {
		Attack_03();
	}
	
	void Attack_06() {
		Attack_03();
	}
	
	void Attack_07() {
		Attack_03();
	}
	
	void Attack_08() {
		Attack_03();
	}
	
	void Attack_09() {
		
		
		bool isAnimationPlaying = isAnimationAttackPlaying();
		if(isAnimationPlaying) {
			return;	
		}
		
		if(initRandomJump()) {
			return;	
		}
		
		bool isPlayerNearBy = FuzzyComparisionVectors(myTransform.position, MonsterAIParametersAndCommunication.MainPlayer.position, 6f);
		
		ToggleMeleeAttack(isPlayerNearBy);
		
		if(canAttack) {
			animation.Play("attack2");
			// Plays the slam clip without scheduling slam damage; this second jump roll's result
			// is ignored.
			initRandomJump();
			return;
		}
		
		if(Random.Range(0, DelayFactorBetweenFire) == 0) {
			
			canShoot = canPlayerBeShooted();
			
			monsterAI.isAgentActive = !canShoot;
			
		}
		
		
		if(canShoot) {
			animation.Play("attack1");
			Invoke("PostAttackShoot_04", 0.538f);
			Invoke("PostAttackShoot_04", 1.32f);
			canShoot = false;
		}
		
	}
	
	bool isAnimationAttackPlaying() {
		// Either clip blocks new decisions, so a volley or a slam finishes before the next one
		// starts.
		if(animation.IsPlaying("attack1") || animation.IsPlaying("attack2")) {
			return true;
		}
		return false;
	}
	
	bool canPlayerBeShooted() {
		// Linecast is true when an unmasked collider lies between, so no hit means the player can
		// be shot.
		if(!Physics.Linecast(myTransform.position, 
		MonsterAIParametersAndCommunication.MainPlayer.position, layerMask)) {
			return true;	
		}
		return false;
	}
	
	public void Attack() {
		
		// Runs even when the chosen routine returns early or the type is NONE.
		RotateTowardsPlayer();
		
		switch (MyMonsterType) {
		case AttackMethods.MonsterType.ALIEN_01:
			Attack_01();
			break;
		case AttackMethods.MonsterType.ALIEN_02:
			Attack_02();
			break;
		case AttackMethods.MonsterType.ALIEN_03:
			Attack_03();
			break;
		case AttackMethods.MonsterType.ALIEN_04:
			Attack_04();
			break;
		case AttackMethods.MonsterType.ALIEN_05:
			Attack_05();
			break;
		case AttackMethods.MonsterType.ALIEN_06:
			Attack_06();
			break;
		case AttackMethods.MonsterType.ALIEN_07:
			Attack_07();
			break;
		case AttackMethods.MonsterType.ALIEN_08:
			Attack_08();
			break;
		case AttackMethods.MonsterType.ALIEN_09:
			Attack_09();
			break;
		default:
			break;
		}
		
	}
	
	/// <summary>
	/// Uses a per-axis box, not a true distance: with error 6, an offset of (5, 0, 5) counts as
	/// near although it is about 7.07 units away, while (6.1, 0, 0) does not.
	/// </summary>
	bool FuzzyComparisionVectors(Vector3 v1, Vector3 v2, float error) {
		
		Vector3 temp = v1 - v2;
		if(Mathf.Abs(temp.x) > error) {
			return false;
		}
		if(Mathf.Abs(temp.y) > error) {
			return false;
		}
		if(Mathf.Abs(temp.z) > error) {
			return false;
		}
		return true;
	}
	
	void ToggleMeleeAttack(bool activate) {
		
		canAttack = activate;
		if(activate) {
			monsterAI.isAgentActive = false;
		}
		else {
			monsterAI.isAgentActive = true;
		}
	}
	
	
	void RotateTowardsPlayer() {
		Vector3 temp = MonsterAIParametersAndCommunication.MainPlayer.position;
		// The target is flattened to the monster's height so it only turns around the vertical
		// axis.
		temp.y = myTransform.position.y;
		
		Quaternion targetRotation = Quaternion.LookRotation (temp - myTransform.position);
		// A factor of deltaTime × 10 covers about a sixth of the remaining angle per frame at 60
		// fps.
		myTransform.rotation = Quaternion.Slerp (myTransform.rotation, targetRotation, Time.deltaTime * 10f);
	}
	
	/// <summary>
	/// Depth-first: a matching descendant of an earlier child wins over a later direct child. Only
	/// children are searched, not obj itself, and null means there is no match.
	/// </summary>
	public static GameObject FindChildRecursive(string childName, GameObject obj) {
		
		int childCount = obj.transform.childCount;
		
		for(int i = 0; i < childCount; i++) { 
			GameObject child = obj.transform.GetChild(i).gameObject;
			if(child.name == childName) {
				return child;
			}
			GameObject found = FindChildRecursive(childName, child);
			if(found != null) {
				return found;
			}
		}
		
		return null;
	}
}
