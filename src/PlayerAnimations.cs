/*
 * Picks the player's body animation from the direction of movement. The walk variant reads the
 * Horizontal and Vertical input axes. The run variant reads the local direction PlayerController
 * stored in LocalDirectionOfMotion. Both play idle or a fire clip when standing still, a forward
 * or strafe clip when moving forward, walk-back when moving backward and a side strafe when moving
 * only sideways. Whenever a strafe is chosen they clear
 * PlayerController.shouldSaveAndRevertSpline. AssignAnimationHandle must run before either
 * controller.
 */
using UnityEngine;
[System.Serializable]
public class PlayerAnimations 
{
	Animation animHandle ;
	Transform transformHandle ;
	AnimationClip WalkReverse;
	public string WalkAnimationName ;
	public string RunAnimationName ;
	/// <summary>
	/// Index 0 is played for leftward (negative x) motion and index 1 for rightward.
	/// </summary>
	public string[] Strafe_LeftRight;
	public string[] RunStrafe_LeftRight;
	
	public void AssignAnimationHandle(Animation animation)
	{
		animHandle = animation ;
		// Both strafe clips play at double speed; the array needs at least two clip names present
		// on the Animation.
		animHandle[Strafe_LeftRight[0]].speed = animHandle[Strafe_LeftRight[1]].speed = 2 ;
	}
	
	public void AssignTransformHandle(Transform t)
	{
		transformHandle = t ;
	}
	
	public void PlayWalkAnimation()
	{
		animHandle.Play(WalkAnimationName) ;
	}

	public void AnimationControllerWalk(bool isShooting)
	{
		Vector3 vec = Vector3.zero;
		vec.x = Input.GetAxis("Horizontal");
		vec.z = Input.GetAxis("Vertical");

		PlayerController.shouldSaveAndRevertSpline = true;

		if(vec.x == 0 && vec.z == 0)
		{
			if(isShooting){
				if(!animHandle.IsPlaying("firenew")){
					animHandle.Play("firenew") ;
				}
			} else {
				// Idle is not faded in while idle or either strafe clip is still playing, so a
				// strafe already under way keeps going.
				if(!animHandle.IsPlaying("idle02") && !animHandle.IsPlaying(Strafe_LeftRight[1]) && !animHandle.IsPlaying(Strafe_LeftRight[0])){
					animHandle.CrossFade("idle02") ;
				}
			}
		}
		else
		{
			if(vec.z>0){
				// When sideways input outweighs forward input, a strafe plays instead of the walk.
				// For example, x 0.8 and z 0.5 plays Strafe_LeftRight[1], while x -0.3 and z 0.9
				// plays the walk.
				if(Mathf.Abs(vec.x) > Mathf.Abs(vec.z)){
					PlayerController.shouldSaveAndRevertSpline = false;
					if(vec.x < 0){
						if(!animHandle.IsPlaying(Strafe_LeftRight[0])){
							animHandle.Play(Strafe_LeftRight[0]) ;
						}
					} else if(vec.x > 0) {
						if(!animHandle.IsPlaying(Strafe_LeftRight[1])){
							animHandle.Play(Strafe_LeftRight[1]) ;
						}
					}
				} else {
					PlayWalkAnimation() ;
				}
			}
			else if(vec.z < 0){
				// Any backward input picks walk-back whatever the sideways value is.
				animHandle.Play("walk-back");
			}
			else if(vec.x < 0){
				PlayerController.shouldSaveAndRevertSpline = false;
				if(!animHandle.IsPlaying(Strafe_LeftRight[0])){
					animHandle.Play(Strafe_LeftRight[0]) ;
				}
			} else if(vec.x > 0){
				PlayerController.shouldSaveAndRevertSpline = false;
				if(!animHandle.IsPlaying(Strafe_LeftRight[1])){
					animHandle.Play(Strafe_LeftRight[1]) ;
				}
			}
		}
	}
	
	public void AnimationControllerRun(bool isShooting)
	{
		// This reads the value Mobile_Movement wrote earlier in the same frame, so Move must run
		// before this method.
		Vector3 vec = PlayerController.LocalDirectionOfMotion ;
		PlayerController.shouldSaveAndRevertSpline = true;
		if(vec.x == 0 && vec.z == 0)
		{
			if(isShooting){
				if(!(animHandle.IsPlaying("firing04"))){
					animHandle.Play("firing04") ;
					}
			} else{
				if(!animHandle.IsPlaying("idle02") && !animHandle.IsPlaying(RunStrafe_LeftRight[1]) && !animHandle.IsPlaying(RunStrafe_LeftRight[0])){
					animHandle.CrossFade("idle02") ;
				}
			}
		}
		else
		{
			if(vec.z>0){
				if(Mathf.Abs(vec.x) > Mathf.Abs(vec.z)){
					PlayerController.shouldSaveAndRevertSpline = false;
					if(vec.x < 0){
						if(!animHandle.IsPlaying(Strafe_LeftRight[0])){
							animHandle.Play(Strafe_LeftRight[0]) ;
						}
					} else if(vec.x > 0) {
						if(!animHandle.IsPlaying(Strafe_LeftRight[1])){
							animHandle.Play(Strafe_LeftRight[1]) ;
						}
					}
				} else {
					animHandle.Play("run02") ;
				}
			}
			else if(vec.z < 0){
				animHandle.Play("walk-back");
			}
			else if(vec.x < 0){
				PlayerController.shouldSaveAndRevertSpline = false;
				if(!animHandle.IsPlaying(Strafe_LeftRight[0])){
					animHandle.Play(Strafe_LeftRight[0]) ;
				}
			} else if(vec.x > 0){
				PlayerController.shouldSaveAndRevertSpline = false;
				if(!animHandle.IsPlaying(Strafe_LeftRight[1])){
					animHandle.Play(Strafe_LeftRight[1]) ;
				}
			}
		}
	}
}
