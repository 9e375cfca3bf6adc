// Stand-in for the AdvertisementHandler ad plug-in (an ad service): keeps and prints the banner's state, serves nothing.
using UnityEngine;

public static class AdvertisementHandler
{
    public enum AdvSize { BANNER }
    public enum AdvOrientation { HORIZONTAL }
    public enum Position { BOTTOM, CENTER_HORIZONTAL }
    public enum AnimationInType { SLIDE_IN_LEFT }
    public enum AnimationOutType { FADE_OUT }
    public enum LevelOfDebug { NONE }

    public static bool IsShown { get; private set; }

    public static void Instantiate(string appId, AdvSize size, AdvOrientation orientation, Position vertical, Position horizontal,
        bool testMode, AnimationInType animationIn, AnimationOutType animationOut, LevelOfDebug debug)
    {
        Debug.Log("Ads: banner set up (" + size + ", " + vertical + ")");
    }
    public static void EnableAds() { IsShown = true; Debug.Log("Ads: enabled"); }
    public static void ShowAds() { IsShown = true; Debug.Log("Ads: banner shown"); }
    public static void HideAds() { IsShown = false; Debug.Log("Ads: banner hidden"); }
}
