// Stand-ins for the ad SDKs: Unity Ads (UnityEngine.Advertisements), AppLovin and Vungle. No ad is
// shown here; a shown ad reports how it ended on the next frame of the player loop. Readiness and
// results are static switches that only tests change.
using System;
using UnityEngine;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static bool ready = true;
        public static ShowResult result = ShowResult.Finished;

        public static bool IsReady(string placementId) { return ready; }

        public static void Show(string placementId, ShowOptions options)
        {
            ShowResult ended = result;
            PlayerLoop.NextFrame(() => options.resultCallback(ended));
        }
    }
}

// The project loads no AppLovin ad, so none is ready.
public static class AppLovin
{
    public static bool ready;

    public static bool IsIncentInterstitialReady() { return ready; }

    public static void ShowRewardedInterstitial() { Debug.Log("AppLovin ad shown"); }
}

public static class Vungle
{
    public static bool available;

    // Raised when an ad ends, with its placement and whether the view was completed.
    public static event Action<string, bool> onAdFinishedEvent;

    public static bool isAdvertAvailable(string placementID) { return available; }

    public static void playAd(string placementID)
    {
        PlayerLoop.NextFrame(() => onAdFinishedEvent?.Invoke(placementID, true));
    }
}
