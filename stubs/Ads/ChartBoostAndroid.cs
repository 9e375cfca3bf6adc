// Stand-in for the ChartBoostAndroid plug-in (an ad service): prints what was cached and shown, serves nothing.
using UnityEngine;

public static class ChartBoostAndroid
{
    public static void init(string appId, string appSignature) { Debug.Log("ChartBoost: initialised"); }
    public static void onStart() { Debug.Log("ChartBoost: started"); }
    public static void cacheInterstitial(string location) { Debug.Log("ChartBoost: interstitial cached"); }
    public static void cacheMoreApps() { Debug.Log("ChartBoost: more apps cached"); }
    public static void showInterstitial(string location) { Debug.Log("ChartBoost: interstitial shown"); }
    public static void showMoreApps() { Debug.Log("ChartBoost: more apps shown"); }
}
