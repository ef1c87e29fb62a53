using UnityEngine;

/// <summary>
/// Pays for a rewarded ad watched to the end. watchVideoAds is the offer it was shown for: 1 to 5
/// from the menu store, 6 to skip a level, 7 to 9 for the time offers.
/// </summary>
public class Data : MonoBehaviour {

    public static int watchVideoAds = 0;
    public static int twoTime = 0;
    public static int threeTime = 0;

    public static void RewardedAdWatched()
    {
        switch (watchVideoAds)
        {
            case 1:
                if (AdCounted("1000CoinsAds", 15)) AddCoins(1000);
                break;
            case 2:
                if (AdCounted("3000CoinsAds", 25)) AddCoins(3000);
                break;
            case 3:
                if (AdCounted("4500CoinsAds", 40)) AddCoins(4500);
                break;
            case 4:
                if (AdCounted("UnLockGameAll", 100)) PlayerPrefs.SetInt("UnlockAllGamePurchased", 1);
                break;
            case 5:
                PlayerPrefs.SetInt("PurchasedVehicle" + PlayerPrefs.GetInt("VehicleGroup"), 1);
                break;
            case 6:
                FindObjectOfType<GamePlayHandler>().NextLevel();
                break;
            case 7:
                TimeReward(30);
                break;
            case 8:
                if (twoTime == 2) TimeReward(60);
                FindObjectOfType<GamePlayHandler>().WatchVideoIcon();
                break;
            case 9:
                if (threeTime == 3) TimeReward(90);
                FindObjectOfType<GamePlayHandler>().WatchVideoIcon();
                break;
        }
    }

    /// <summary>
    /// Counts one more ad towards an offer's goal; at the goal the count goes back to 0 and the
    /// reward is due.
    /// </summary>
    static bool AdCounted(string key, int goal)
    {
        PlayerPrefs.SetInt(key, PlayerPrefs.GetInt(key) + 1);
        if (PlayerPrefs.GetInt(key) < goal)
        {
            return false;
        }
        PlayerPrefs.SetInt(key, 0);
        return true;
    }

    static void AddCoins(int coins)
    {
        PlayerPrefs.SetInt("TotalCoin", PlayerPrefs.GetInt("TotalCoin") + coins);
    }

    /// <summary>
    /// The offer is used up, so the next loss goes straight to game over; firstTime is cleared so
    /// that loss is reported at all.
    /// </summary>
    static void TimeReward(float seconds)
    {
        TimerScript.totalTime += seconds;
        GamePlayHandler.timeAds = true;
        GamePlayHandler.firstTime = false;
        GameObject.FindGameObjectWithTag("MainCamera").GetComponent<SmoothFollow>().enabled = true;
        FindObjectOfType<GamePlayHandler>().TimeReward();
    }
}
