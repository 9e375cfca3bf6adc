// Stand-in for the ChartBoostAndroid plug-in (an ad service): keeps and prints what was cached and shown, serves nothing.
using UnityEngine;

public static class ChartBoostAndroid
{
    public static bool IsInitialised { get; private set; }
    public static bool InterstitialCached { get; private set; }
    public static bool MoreAppsCached { get; private set; }
    public static string LastShown { get; private set; }

    public static void init(string appId, string appSignature) { IsInitialised = true; Debug.Log("ChartBoost: initialised"); }
    public static void onStart() { Debug.Log("ChartBoost: started"); }
    public static void cacheInterstitial(string location) { InterstitialCached = true; Debug.Log("ChartBoost: interstitial cached"); }
    public static void cacheMoreApps() { MoreAppsCached = true; Debug.Log("ChartBoost: more apps cached"); }
    public static void showInterstitial(string location) { LastShown = "interstitial"; Debug.Log("ChartBoost: interstitial shown"); }
    public static void showMoreApps() { LastShown = "more apps"; Debug.Log("ChartBoost: more apps shown"); }
}
