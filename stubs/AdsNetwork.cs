// Stand-in for the ad networks: shows no ad, and writes which network's interstitial would show,
// with that network's id from UserPreferences.
using UnityEngine;

public static class AdsNetwork
{
    public static void ShowNonIncentiveAd(string network)
    {
        string id = network == "unity" ? UserPreferences.unityGameId
            : network == "admob" ? UserPreferences.admobInterstitialId
            : network == "chartboost" ? UserPreferences.chartboostAppId : "";
        Debug.Log("ad " + network + " " + id);
    }
}
