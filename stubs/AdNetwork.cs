// Stands in for the ad networks and the app store: no ad is shown, the request is only printed.
using UnityEngine;

public static class AdNetwork
{
    public static void showAdMobInterstitial()
    {
        Debug.Log("Interstitial ad asked for");
    }

    public static void Game_Over_Pause_Ads()
    {
        Debug.Log("Pause ad asked for");
    }

    public static void Chartboost_Interstitial_Show()
    {
        Debug.Log("Interstitial ad asked for");
    }

    /// <summary>The store page where the game is rated.</summary>
    public static string rateUsLink()
    {
        return "market://details?id=com.example.vehicles";
    }
}
