/*
 * Each time this component is enabled, it shows the reloading text and stops the parent's
 * animation. After 0.7 s it starts looping the reload clip. After the current weapon's
 * DelayBetweenFire, it re-enables the PlayerController and disables itself. Both delays are
 * divided by relativeTimeFactor.
 */
using UnityEngine;

public class ReloadDuringPhaserGunShoot : MonoBehaviour {

	PlayerController plrCntrl ;
	public Animation anim ;
	public GameObject ReloadingText ;
	bool canPlayReloadAnimation ;
	void Start () {
		plrCntrl = GetComponent<PlayerController>() ;
		anim = transform.parent.animation;
	}


	void OnEnable(){
		ReloadingText.SetActive(true);
		canPlayReloadAnimation = false;
		// OnEnable can run before Start, so anim is looked up here too.
		if(!anim){
			anim = transform.parent.animation;
		}
		anim.Stop() ;
		Invoke("ToggleCanPlayReloadAnimation" , 0.7f/PlayerController.relativeTimeFactor);
		Invoke("EnablePlayer",UniversalLinker.Instance.currentWeaponProperty.DelayBetweenFire/PlayerController.relativeTimeFactor) ;
	}

	void ToggleCanPlayReloadAnimation(){
		canPlayReloadAnimation = true;
	}

	void OnDisable() {
		CancelInvoke() ;
		ReloadingText.SetActive(false) ;
	}
	
	
	void OnDestroy() {
		
		CancelInvoke() ;
	}
	
	void EnablePlayer() {
		plrCntrl.enabled = true ;
		enabled = false ;
	}
	void Update () {
		if(!canPlayReloadAnimation)return ;
		if(!anim.IsPlaying("reload")){
			anim.Play("reload") ;
		}
	}
}
