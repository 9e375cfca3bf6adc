/*
 * Reads touches for the on-screen controls. Touches on the left half, or from the finger currently
 * holding the movement joystick, drive a floating joystick and the pause button at the top.
 * Touches on the right half set the aim swipe, trigger the weapon, pulse and time buttons on
 * release, and track firing. PlayerController pulls the results each frame through GetShooting,
 * GetSwipeDirection and GetMovementJoyStickMagnitude. Nothing is processed until one second after
 * Start, and the static Disable stops all processing.
 */
using UnityEngine;
using System.Collections;

public class TheJoyStick : MonoBehaviour 
{
	//############################################ MOVEMENT JOYSTICK #################################################################
	public GUITexture Movement_MainJoyStickTexture;
	public GUITexture Movement_ThumbTexture;
	public GUITexture Shoot_Texture;
	GUITextureData Movement_BG;
	GUITextureData Movement_Thumb;
	GUITextureData Shoot_GUIData;
	
	float ScreenWidth;
	JoyStickProcess movementJoyStickProccessor;
	public bool Movement_TouchIDExist = false;
	public int Movment_LastTouchId;
	
	/// <summary>
	/// Being static, this flag is shared by every instance, so Disable affects them all until a
	/// Start sets it again.
	/// </summary>
	static bool scriptEnabled = false;
	
	Vector2 swipeDirection = Vector2.zero;
	bool isShooting = false;

	bool shooting_previousTouchExist = false;
	int shooting_previousTouchIndex;

	public Camera crossHairCamera ;
	public LayerMask guiLayerMask ;

	IEnumerator Start()
	{
		enabled = false ;
		// Update stays off during this second, so no touch reaches the joystick before its GUI
		// data exists.
		yield return new WaitForSeconds(1f) ;
		scriptEnabled = true ;
		ScreenWidth = Screen.width ;
		Movement_BG = new GUITextureData(Movement_MainJoyStickTexture) ;
		Movement_Thumb = new GUITextureData(Movement_ThumbTexture) ;
		Shoot_GUIData = new GUITextureData(Shoot_Texture) ;
		
		movementJoyStickProccessor = new JoyStickProcess(Movement_BG,Movement_Thumb) ;
		enabled = true ;
	}
	
	public static void Disable()
	{
		scriptEnabled = false;	
	}
	
	 void Update ()
	{
		if(scriptEnabled)
		{
			ProcessTouch();	
		}
	}
	
	void ProcessTouch()
	{
		Touch[] inputTouches = Input.touches ;
		// The swipe is cleared each frame, so aiming stops when no right-half touch moves. With
		// several right-half touches, the last one processed wins.
		swipeDirection = Vector2.zero ;
		
		foreach(Touch t in inputTouches)
		{
			Vector2 tPos = t.position;
			// A finger keeps the left-side path after crossing the middle as long as it owns the
			// joystick. On a 1150-pixel-high screen, the pause strip below starts at y 1000.
			if(tPos.x < ScreenWidth/2 || (Movement_TouchIDExist && Movment_LastTouchId==t.fingerId) )
			{
				// A shooting finger that drifts here still ends its shooting.
				CheckIfShooting(t);
				//crosshair gui buttons lies here
				if(tPos.y >= Screen.height/1.15f)
				{
					// Construct a ray from the current touch coordinates
					Ray ray = crossHairCamera.ScreenPointToRay(tPos);
					RaycastHit hit;
					// Only colliders on guiLayerMask within 1000 units count. Hitting PauseButton
					// returns at once, so the remaining touches this frame are skipped.
					if (Physics.Raycast(ray, out hit, maxDistance:1000f, layerMask:guiLayerMask))
					{
						string collName = hit.collider.name ;
						switch( collName )
						{
							case "PauseButton" :
								PauseController.Instance.InitPauseScreen() ;
								return ;
						}
					}
				}
				// Touches in the top strip that miss the pause button still reach the joystick.
				MovementJoyStickProcessor(t);
			}
			else
			{
				RotatePlayerMobile(t);
			}
		}
		
		return;
	}
	
	public Vector2 GetSwipeDirection()
	{
		return swipeDirection ;
	}
	
	void RotatePlayerPc()
	{
		
	}
	
	void CheckIfShooting(Touch touch)
	{
		// Only the recorded finger can keep or end firing. Any other finger starts firing only if
		// it begins inside the shoot button's corrected rectangle.
		if(shooting_previousTouchExist && touch.fingerId == shooting_previousTouchIndex)
		{
			if(touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
			{
				isShooting = false;
				shooting_previousTouchExist = false;
				return;	
			}
			else
			{
				isShooting = true;
			}
		}
		else if(touch.phase == TouchPhase.Began)
		{
			Vector2 touchPos = touch.position;
			if(Shoot_GUIData.CorrectedRect().Contains(touchPos))
			{
				shooting_previousTouchIndex = touch.fingerId;
				shooting_previousTouchExist = true;
				isShooting = true;
			}
		}
	}
	
	public bool GetShooting()
	{
		return isShooting;
		
	}
	 void RotatePlayerMobile(Touch touch)
	{
		CheckIfShooting(touch);
		// The weapon, pulse and time buttons act on release, not on press.
		if(touch.phase == TouchPhase.Ended)
		{
			Vector2 touchPos = touch.position;
			// Construct a ray from the current touch coordinates
			Ray ray = crossHairCamera.ScreenPointToRay(touchPos);
			RaycastHit hit;
			if (Physics.Raycast(ray, out hit, maxDistance:1000f, layerMask:guiLayerMask))
			{
				string collName = hit.collider.name ;
				switch(collName)
				{
					case "ChangeWeapon" :
						UniversalLinker.Instance.currentShootingCntrl.SwitchWeapon();
						break ;
					case "GravitonPulse" :
						UniversalLinker.Instance.currentShootingCntrl.ActivateGravitonPulse();
						break ;
					case "TimeWrap" :
						UniversalLinker.Instance.currentShootingCntrl.ActivateTimeWrap();
						break ;
					case "PauseButton" :
						PauseController.Instance.InitPauseScreen() ;
						// Returning here skips the swipe update for the finger that pressed pause.
						return;
				}
			}
		}
		
		
		Vector2 tDelta = touch.deltaPosition;
		// The delta is made a fraction of screen size; for example, 50 pixels on a 1000-pixel-wide
		// screen gives 0.05, and after ×1.3 gives 0.065.
		tDelta.x = tDelta.x/Screen.width ;
		tDelta.y = tDelta.y/Screen.height ;
		swipeDirection = tDelta*1.3f;
	}
	
	void MovementJoyStickProcessor(Touch touch)
	{
		if(touch.phase == TouchPhase.Began)
		{
			Vector2 pos = touch.position ;
			// A touch starting within half the background's width of the left edge does not place
			// the joystick; with a 200-pixel background, x must exceed 100.
			if(pos.x > Movement_BG.pixelInsets.width/2)
			{
				movementJoyStickProccessor.ShowAndInitJoyStickAtPositon(pos) ;
				Movement_TouchIDExist = true;
				Movment_LastTouchId = touch.fingerId;
			}
		}
		// Only the finger that placed the joystick moves or hides it.
		else if(touch.phase == TouchPhase.Moved && touch.fingerId == Movment_LastTouchId)
		{
			Vector2 pos = touch.position ;
			movementJoyStickProccessor.ConstrainJoyStickMovement(pos) ;
		}
		else if((touch.phase == TouchPhase.Ended || touch.phase== TouchPhase.Canceled) && touch.fingerId == Movment_LastTouchId)
		{
			// Clearing the ownership flag returns this finger's later touches to the normal
			// half-screen split.
			movementJoyStickProccessor.HideJoyStick() ;
			Movement_TouchIDExist = false ;
		}
	}
	
	void MovementJoyStickProcessorPC()
	{
		if(Input.GetMouseButtonDown(0))
		{
			Vector2 pos = Input.mousePosition ;
			if(pos.x > Movement_BG.pixelInsets.width/2)
			{
				movementJoyStickProccessor.ShowAndInitJoyStickAtPositon(pos) ;
			}
		}
		else if(Input.GetMouseButtonUp(0))
		{
			movementJoyStickProccessor.HideJoyStick() ;
		}
		else if(Input.GetMouseButton(0))
		{
			Vector2 pos = Input.mousePosition ;
			movementJoyStickProccessor.ConstrainJoyStickMovement(pos) ;
		}
	}

	public Vector2 GetMovementJoyStickMagnitude()
	{
		// Before the delayed setup finishes, the processor is null and movement reads as zero.
		if(movementJoyStickProccessor!=null)
		{
			return movementJoyStickProccessor.GetJoyStickValue() ;
		}
		return Vector2.zero ;
	}
}
