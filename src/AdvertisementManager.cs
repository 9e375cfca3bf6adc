/*
 * Sets up the ad handler once when the object starts: a horizontal banner at the bottom centre
 * that slides in from the left and fades out, then enables ads and hides them straight away.
 */
using UnityEngine;

public class AdvertisementManager : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Debug.Log("Unity Calling Start");
		AdvertisementHandler.Instantiate("YOUR_AD_APP_ID", AdvertisementHandler.AdvSize.BANNER,
		 AdvertisementHandler.AdvOrientation.HORIZONTAL, AdvertisementHandler.Position.BOTTOM,
		  AdvertisementHandler.Position.CENTER_HORIZONTAL, false, AdvertisementHandler.AnimationInType.SLIDE_IN_LEFT,
		   AdvertisementHandler.AnimationOutType.FADE_OUT, AdvertisementHandler.LevelOfDebug.NONE);
		AdvertisementHandler.EnableAds();
		AdvertisementHandler.HideAds();
		
	}
}
