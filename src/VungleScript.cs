using UnityEngine;

/// <summary>
/// Hears the end of every Vungle ad, in either scene: unfreezes and unmutes the game, and pays the
/// reward when a rewarded ad was watched to the end.
/// </summary>
public class VungleScript : MonoBehaviour {

    public static string vunglePlacementID = "rewardedVideo";
    public static bool rewardedAd = false;

    void Start()
    {
        // The handler is static, so removing it first keeps one handler over scene loads.
        Vungle.onAdFinishedEvent -= AdFinished;
        Vungle.onAdFinishedEvent += AdFinished;
    }

    static void AdFinished(string placementID, bool isCompletedView)
    {
        Time.timeScale = 1;
        AudioListener.volume = 1;
        AppController.adShowing = false;
        if (rewardedAd && isCompletedView)
        {
            Data.RewardedAdWatched();
        }
        rewardedAd = false;
    }
}
