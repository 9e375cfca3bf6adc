/*
 * Drives the player each frame. After a one-second delayed Init, Update reads the joystick's
 * firing state, fires, moves the CharacterController by gravity plus joystick direction and picks
 * walk or run animations. LateUpdate runs after animation has posed the skeleton: it restores the
 * saved spine pitch, applies swipe aiming to the spine, the gun direction and the body's yaw, then
 * saves the result. A ground attack replaces normal control with a scripted arc until the
 * controller lands, and then applies damage. Damage briefly disables the component; death removes
 * it and starts the game-over screen. relativeTimeFactor scales every time step and delay here.
 */
using System;
using UnityEngine;


public class PlayerController : MonoBehaviour
{
	public static float relativeTimeFactor=1f;
	public PlayerProperties currentPlayerProperties ;
	public MainObjectProperties mainObjHdl ;
	public PlayerGravity plrGrvty ;
	public PlayerAnimations plrAnimations ;
	public WeaponAndFunctions wpnsAndFncts ;
	public static bool shouldSaveAndRevertSpline = false ;
	public bool ScriptEnabled = false ;

	public static PlayerController Instance ;
	public static Vector3 LocalDirectionOfMotion ;

	void Start () 
	{
		GameOverAndScore.Instance.Set() ;
		// With enabled false, Update and LateUpdate both stay off until Init runs a second later.
		// Other disables (hits, landing) also stop LateUpdate aiming.
		enabled = false ;
		ScriptEnabled = false ;
		Invoke("Init",1);
	}
	
	void Init()
	{
		Instance = this ;
		currentPlayerProperties.Init() ;
		plrGrvty = new PlayerGravity() ;
		plrAnimations.AssignAnimationHandle(mainObjHdl.animtionLink) ;
		plrAnimations.AssignTransformHandle(mainObjHdl.transformLink) ;
		shouldSaveAndRevertSpline = false;
		enabled = true ;
		// A speed of length/4 makes attack05 last 4 s whatever its length; for example, a 2 s clip
		// plays at speed 0.5.
		mainObjHdl.animtionLink["attack05"].speed = mainObjHdl.animtionLink["attack05"].length/4f ;
		mainObjHdl.animtionLink["firenew"].speed = 1f;
		ScriptEnabled = true ;
	}
	
	bool receivedGroundAttack = false ;
	Vector3 groundAttackDirection ;
	float groundAttackTimeTaken ;
	float NormalY ;
	float groundAttackFallTime = 2f ;
	float groundAttackSpeed = 5f ;
	void Update ()
	{
		if(!ScriptEnabled)return ;
		// During a ground attack, firing and joystick movement are skipped entirely.
		if(receivedGroundAttack)
		{
			GroundAttackMovement() ;
		}
		else
		{
			bool isShooting = currentPlayerProperties.joyStick.GetShooting();
			
			if(isShooting)
			{
				Shoot() ;
			}
			
			Movement(isShooting) ;
		}
	}

	void LateUpdate()
	{
		// Animation has already overwritten the spine this frame. Restoring the saved z first lets
		// swipe aiming add to last frame's pitch instead of starting again from the animated pose.
		if(!receivedGroundAttack)
		{
			mainObjHdl.RevertToLastSplineRotation() ;
			MouseShootNavigation() ;
		}
		// Saving even during a ground attack means the first restore after landing uses the pose
		// that sequence left.
		mainObjHdl.SaveCurrentSplineRotation() ;
	}
	
	void Movement(bool isShooting)
	{
		// isGrounded reflects the previous Move call, so gravity is chosen from last frame's
		// contact.
		bool isGrounded = mainObjHdl.characterControllerLink.isGrounded ;
		
		Vector3 movement = SimulatePlayerGravity(isGrounded);
		
		// Direction from the joystick, times walk or run speed, times scaled frame time, is added
		// to the gravity vector.
		movement += (Move()*currentPlayerProperties.CurrentSpeed())*Time.deltaTime*relativeTimeFactor;
		
		mainObjHdl.characterControllerLink.Move(movement) ;
		
		// Move has to run above first, because AnimationControllerRun reads the
		// LocalDirectionOfMotion it sets.
		if(currentPlayerProperties.currentMovementState == PlayerProperties.MovementState.WALK)
		{
			plrAnimations.AnimationControllerWalk(isShooting) ;
		}
		else if(currentPlayerProperties.currentMovementState == PlayerProperties.MovementState.RUN)
		{
			plrAnimations.AnimationControllerRun(isShooting) ;
		}
	}
	
	/// <summary>
	/// Maps an angle in Unity's 0 to 360 form to a signed pitch. Worked with min -30 and max 30:
	/// 350 gives -10, 300 gives -30 (the mirrored 60 is over 30), 45 gives 30 and 10 stays 10.
	/// </summary>
	float CustomAngleClamp(float val,float min,float max)
	{
		bool shouldChangeSign = false ;
		if( val > 180)
		{
			val = 360 - val ;
			if(val > 30)
			{
				return -max ;
			}
			shouldChangeSign = true ;
			
		}
		
		if(val < min)
		{
			return min; 
		}
		if(val > max)
		{
			return max;
		}

		if(shouldChangeSign)
		{
			val = -val;
		}
		return val; 
	}
	
	void MouseShootNavigation()
	{    
		Vector2 _delta = currentPlayerProperties.joyStick.GetSwipeDirection();
		
		// The swipe is already a fraction of screen size; the factor of 8000 turns it into degrees
		// for this frame.
		_delta *= Time.deltaTime*relativeTimeFactor*8000 ;
		// Horizontal swipe turns the spine about x and vertical swipe about z. The z result is
		// then clamped to ±30 degrees.
		mainObjHdl.Bip01Spine1.Rotate(_delta.x,0,_delta.y) ;
		
		Vector3 localEuler = mainObjHdl.Bip01Spine1.localEulerAngles ;
		localEuler.z = CustomAngleClamp(localEuler.z,-30,30) ;
		mainObjHdl.Bip01Spine1.localEulerAngles = localEuler ;
		// The bullet spawn point pitches by the opposite of the spine's z, so shots follow the
		// aim.
		mainObjHdl.BulletSpawnDirection.localEulerAngles = new Vector3(-localEuler.z,0,0) ;
		
		// The body also yaws by the same horizontal swipe amount, turning the whole character.
		mainObjHdl.transformLink.Rotate(new Vector3(0,_delta.x,0)) ;
		
	}
	
	Vector3 Move()
	{
		return Mobile_Movement() ;
	}
	
	
	Vector3 PC_Movements()
	{
		Vector3 forward_ = Vector3.zero ;
		
		if(Input.GetKey(KeyCode.W))
		{
			forward_ = mainObjHdl.transformLink.forward ;
		}
		else if(Input.GetKey(KeyCode.S))
		{
			forward_ = -mainObjHdl.transformLink.forward ;
		}
		
		if(Input.GetKey(KeyCode.A))
		{
			forward_ = forward_ + (-mainObjHdl.transformLink.right) ;
		}
		else if(Input.GetKey(KeyCode.D))
		{
			forward_ = forward_ + (+mainObjHdl.transformLink.right) ;
		}
		
		LocalDirectionOfMotion = mainObjHdl.transformLink.InverseTransformDirection(forward_) ;
		return forward_;
	}
	
	Vector3 Mobile_Movement()
	{
		Vector3 forward_ = Vector3.zero ;
		Vector3 temp = currentPlayerProperties.joyStick.GetMovementJoyStickMagnitude() ;
		
		forward_.z = temp.y;
		forward_.x = temp.x;
		// The joystick's x and y are stored as local x and z before conversion to world space. For
		// example, a joystick value of (0, 1) moves along the player's forward axis.
		LocalDirectionOfMotion = forward_ ; 
		
		forward_ = mainObjHdl.transformLink.TransformDirection(forward_) ;
		return forward_ ;
	}
	
	Vector2 PC_MouseNavigation()
	{
		float _y = Input.GetAxis("Mouse Y") * currentPlayerProperties.SpeedOfMouseMovement.y ;
		
		float _x = Input.GetAxis("Mouse X") * currentPlayerProperties.SpeedOfMouseMovement.x ;
		
		return new Vector2(_x,_y) ;
	}
	
	
	bool Shoot_PC()
	{
		if(Input.GetMouseButton(0))
		{
			Shoot() ;
			return true ;
		}
		return false ;
	}
	
	void Shoot()
	{
		wpnsAndFncts.Shoot() ;
		// Shoot runs every frame the button is held, so several HideMuzzel calls can be pending.
		// Each turns the flash off, and the next Shoot turns it back on.
		Invoke("HideMuzzel",wpnsAndFncts.VisibilityTimer/relativeTimeFactor) ;
	}
	
	void HideMuzzel()
	{ 
		wpnsAndFncts.DeactivateMuzzelFlash() ;
	}
	
	Vector3 SimulatePlayerGravity(bool isGrounded)
	{
		return plrGrvty.Simulate(isGrounded) ;
	}
	
	public void AquireDamageReferenced(int healthDamage)
	{
		// Damage is ignored while the player is disabled (already stunned) or in a ground attack,
		// so overlapping hits do not stack.
		if(enabled && !receivedGroundAttack)
		{
			enabled = false ;
			if(currentPlayerProperties.ProcessHeath(healthDamage))
			{
				SimulateDeath() ;
			}
			else
			{
				mainObjHdl.animtionLink.CrossFade("hit02");
				// With relativeTimeFactor 0.5, control returns after 1.2 s instead of 0.6 s.
				Invoke("EnablePlayer",0.6f/relativeTimeFactor);
			}
		}
	}
	
	public void GroundAttack(Vector3 direction)
	{
		// A second ground attack while one is running is ignored.
		if(receivedGroundAttack)return ;

		receivedGroundAttack = true;
		groundAttackDirection = direction;
		groundAttackTimeTaken = 0 ;
		NormalY = mainObjHdl.transformLink.position.y ;
		// death02 is played at half speed as the knock-down pose while airborne.
		mainObjHdl.animtionLink["death02"].speed = 0.5f ;
		mainObjHdl.animtionLink.CrossFade("death02");
	}

	void GroundAttackMovement()
	{
		groundAttackTimeTaken += Time.deltaTime*relativeTimeFactor ;
		
		// The arc lasts groundAttackFallTime (2 s) of scaled time. Up to the halfway point, the
		// vertical push is +0.5 times the curve value times 15; after it, the push is negative.
		// For example, 0.5 s in gives a factor of 0.25 and upward motion, and 1.5 s gives 0.75 and
		// downward motion.
		float fallTimeFactor = groundAttackTimeTaken/groundAttackFallTime ;
		float peak = 0.5f;
		float fallFactor = MonsterAIParametersAndCommunication.SpeedOffCuvre1.Evalute(fallTimeFactor)*15f ;
		if(fallTimeFactor > 0.5f){
			peak = -peak;
		}
		peak *= fallFactor ;

		
		groundAttackDirection.y = peak;
		mainObjHdl.characterControllerLink.Move(groundAttackDirection*Time.deltaTime*relativeTimeFactor*groundAttackSpeed) ;
		// Landing ends the sequence: dust is spawned at the player, control is turned off and a
		// fixed 20 damage is applied.
		if(mainObjHdl.characterControllerLink.isGrounded)
		{
			receivedGroundAttack = false ;

			GameObject dustObject = TheGamePoolManager.GetObjectFromPool((int)TheGamePoolManager.PoolPropertyIndex.ROCKDEBRISPARTICLES,false) ;
			dustObject.transform.position = mainObjHdl.transformLink.position;
			dustObject.SetActive(true) ;
			DisablePlayer();
			if(currentPlayerProperties.ProcessHeath(20))
			{
				SimulateDeath() ;
			}
			else
			{
				// Invoke with 0 delay runs GetUpPlayer on a later frame rather than inside this
				// Update.
				Invoke("GetUpPlayer",0);
			}
		}
	}

	void GetUpPlayer()
	{
		mainObjHdl.animtionLink.CrossFade("get-up") ;
		// Control returns 2 s of scaled time after the get-up animation starts.
		Invoke("EnablePlayer",2/relativeTimeFactor);
	}

	void EnablePlayer()
	{
		enabled = true ;
	}

	void DisablePlayer()
	{
		enabled = false ;
	}


	
	void SimulateDeath()
	{
		
		// Random.Range with integer bounds excludes the top, so this picks death01 or death02.
		mainObjHdl.animtionLink.CrossFade("death0" + UnityEngine.Random.Range(1,3));
		TheJoyStick.Disable() ;
		// Destroy(this) removes only this component, so the character stays in the scene for the
		// death animation.
		Destroy(this) ;
		GameOverAndScore.Instance.EnableScreenDelay() ;
	}
}
