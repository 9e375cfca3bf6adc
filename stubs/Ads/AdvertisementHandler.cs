// Stand-in for the AdvertisementHandler ad plug-in (an ad service): keeps and prints the banner's state, serves nothing.
using UnityEngine;

public static class AdvertisementHandler
{
    public enum AdvSize { BANNER, IAB_MRECT, IAB_BANNER, IAB_LEADERBOARD, SMART_BANNER }
    public enum AdvOrientation { HORIZONTAL, VERTICAL }
    public enum Position { TOP, BOTTOM, CENTER_HORIZONTAL, CENTER_VERTICAL, LEFT, RIGHT }
    public enum AnimationInType { SLIDE_IN_LEFT, SLIDE_IN_RIGHT, FADE_IN, NONE }
    public enum AnimationOutType { SLIDE_OUT_LEFT, SLIDE_OUT_RIGHT, FADE_OUT, NONE }
    public enum LevelOfDebug { NONE, LOW, HIGH }

    public static bool IsSetUp { get; private set; }
    public static bool IsEnabled { get; private set; }
    public static bool IsShown { get; private set; }

    public static void Instantiate(string appId, AdvSize size, AdvOrientation orientation, Position vertical, Position horizontal,
        bool testMode, AnimationInType animationIn, AnimationOutType animationOut, LevelOfDebug debug)
    {
        IsSetUp = true;
        Debug.Log("Ads: banner set up (" + size + ", " + vertical + ")");
    }
    public static void EnableAds() { IsEnabled = true; IsShown = true; Debug.Log("Ads: enabled"); }
    public static void ShowAds() { IsShown = true; Debug.Log("Ads: banner shown"); }
    public static void HideAds() { IsShown = false; Debug.Log("Ads: banner hidden"); }
}
