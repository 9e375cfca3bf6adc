/*
 * Starts the Chartboost Android plugin, caches an interstitial and the More Apps page after one
 * second, and shows one of them after three.
 */
using UnityEngine;

public class ChartBoostUIManager : MonoBehaviour {
	// Use this for initialization
	void Start () 
	{
		ChartBoostAndroid.init ("CHARTBOOST_APP_ID", "CHARTBOOST_APP_SIGNATURE");
		ChartBoostAndroid.onStart();
		Invoke ("Cache", 1);
		Invoke ("Show", 3);
	}
	
	void Cache () 
	{
		ChartBoostAndroid.cacheInterstitial(null);
		ChartBoostAndroid.cacheMoreApps();
	}
	
	void Show()
	{
		// The integer range is 0 to 999, with 500 even and 500 odd values, so each ad type has an
		// even chance.
		if(Random.Range(0,1000)%2==0)
			ChartBoostAndroid.showMoreApps();
		else
			ChartBoostAndroid.showInterstitial(null);
	}
}
