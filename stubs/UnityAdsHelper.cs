// Stand-in for the video ads helper: no ad is ever loaded, so isReady stays false unless a test
// sets it; showing an ad or the "not ready" text is only logged.
using belviren;
using UnityEngine;

public class UnityAdsHelper : SingletonObject<UnityAdsHelper>
{
    public bool isReady;

    public static bool IsUnityAdsReady()
    {
        return Instance.isReady;
    }

    public void ShowUnityAds(string type)
    {
        Debug.Log("UnityAdsHelper.ShowUnityAds " + type);
    }

    public static void ShowUnityAdsText()
    {
        Debug.Log("UnityAdsHelper.ShowUnityAdsText: video not ready");
    }
}
