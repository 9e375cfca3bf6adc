/*
 * Turns mouse or tap presses into pause-menu actions. Each press casts a ray from referedCamera up
 * to 100 units, and the hit collider's name picks a PauseController method; other names are
 * ignored. Update runs even when Time.timeScale is 0, so this works while the game is paused.
 */
using UnityEngine;

public class PauseBtnHandler : MonoBehaviour {
	public Camera referedCamera;
	void Start () {
	
	}

	void Update () {
		ProcessInput();
	}

	void ProcessInput(){
		if(Input.GetMouseButtonDown(0)){
			Vector2 mousePos = Input.mousePosition ;
			RaycastHit hit;
			if(Physics.Raycast(referedCamera.ScreenPointToRay(mousePos), out hit, 100)){
				switch(hit.collider.name){
				case "Resume":
					PauseController.Instance.ResumeGame () ;
					break;
				case "Home":
					PauseController.Instance.GoHome () ;
					break;
				case "LevelScreen":
					PauseController.Instance.GoLevelScreen () ;
					break;
				case "Replay":
					PauseController.Instance.ReloadGame () ;
					break;
				case "SoundOnOff":
					PauseController.Instance.SoundOperation () ;
					break;
				case "TellaFriend":
					PauseController.Instance.TellAFriend () ;
					break;
				}
				
			}
		}
	}
}
