// Stand-in for the publisher's platform plug-in (ads, the more-games page, the server time): each
// request is only logged. The server time comes later as a message to UnityHandler, which the
// example or a test delivers.
using UnityEngine;

public static class DoodlePlatform
{
    public const int LAND_BOTTOM = 0;

    public static void MoreGames()
    {
        Debug.Log("DoodlePlatform.MoreGames");
    }

    public static void ShowAds()
    {
        Debug.Log("DoodlePlatform.ShowAds");
    }

    public static void ShowExitAds()
    {
        Debug.Log("DoodlePlatform.ShowExitAds");
    }

    public static void HideExitAds()
    {
        Debug.Log("DoodlePlatform.HideExitAds");
    }

    public static void ShowFeatureviewRect(int position)
    {
        Debug.Log("DoodlePlatform.ShowFeatureviewRect " + position);
    }

    public static void HideFeatureview()
    {
        Debug.Log("DoodlePlatform.HideFeatureview");
    }

    /// <summary>No ad is ever loaded here.</summary>
    public static bool IsFullScreenSmallIsReady()
    {
        return false;
    }

    public static void GetTime()
    {
        Debug.Log("DoodlePlatform.GetTime");
    }
}
