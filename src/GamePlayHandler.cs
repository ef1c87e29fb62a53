/*
 * Runs one level of the driving game scene. Start reads the saved level, vehicle, control and
 * audio choices from PlayerPrefs and activates only the matching objects. Update then redraws the
 * point counter and, while the static timecycle flag is set, drains the two countdown bars.
 * GameOverMethod waits two seconds, and OverWaitMethod then picks the retry, time-extension or
 * game-over panel from the points, the time left and timeAds. Rewarded-ad buttons, TimeReward's
 * move to the level checkpoint, and the coin payout in GameCompleteMethod come after that, and
 * NextLevel advances the saved level before reloading the scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;


public class GamePlayHandler : MonoBehaviour {
    
    /// <summary>
    /// Indexed by the saved "VehicleGroup"; Start enables only that entry.
    /// </summary>
    public GameObject[] vehicleG;
    /// <summary>
    /// gameLevel, LevelPos, CurrentLevel, levelTime, LevelPoint and CheckPointPos are parallel
    /// arrays indexed by the saved "LevelNO". Start walks gameLevel.Length entries and reads
    /// LevelPos, CurrentLevel, levelTime and LevelPoint at each index, so those must be at least as
    /// long.
    /// </summary>
    public GameObject[] gameLevel;
    public GameObject[] CurrentLevel;

    public float[] levelTime;

    public int[] LevelPoint;
    /// <summary>
    /// The current level's point target, copied from LevelPoint in Start and compared with
    /// BallPoints.points in OverWaitMethod.
    /// </summary>
    public static int CurrentPoint=0;
    /// <summary>
    /// Starts as the level's point target. After GameCompleteMethod adds the saved TotalCoin to it,
    /// it holds the new saved total.
    /// </summary>
    int earnCoincmplt;

    public GameObject[] LevelPos;
    public GameObject[] CheckPointPos;
    
    /// <summary>
    /// Index 1 is shown at normal speed and index 0 while slow motion is on.
    /// </summary>
    public GameObject[] slowMotion;
    public GameObject loading;
    public GameObject gameOverPanel;
    public GameObject gameCompletePanel;
    public GameObject timeExtentionPanel;
    public GameObject retrySpawn;
    public GameObject pausePanel;
    public GameObject RateUsPanel;

    public Text gameCoins;
    /// <summary>
    /// Both bars drain together in Update. Judging by what each branch hides, index 0 goes with the
    /// time-extension panel and index 1 with the retry panel.
    /// </summary>
    public Image[] timeLimit;

    /// <summary>
    /// These static flags keep their values across scene reloads, which is why Start resets all
    /// four of them on every load.
    /// </summary>
    public static bool timeAds=false;
    public static bool timepasue = false;
    /// <summary>
    /// While true, Update drains the timeLimit bars. OverWaitMethod sets it when an offer opens,
    /// and it is cleared when a bar runs out or an ad starts.
    /// </summary>
    public static bool timecycle = false;
    /// <summary>
    /// Makes GameOverMethod act once per scene load.
    /// </summary>
    public static bool firstTime = false;

    public GameObject gameAudio;
    public GameObject click;

    /// <summary>
    /// Hidden one by one by WatchVideoIcon as Data.twoTime and Data.threeTime rise; the B arrays
    /// are handled the same way.
    /// </summary>
    public GameObject[] twoTimeiconA;
    public GameObject[] threeTimeiconA;

    public GameObject[] twoTimeiconB;
    public GameObject[] threeTimeiconB;


    // Use this for initialization
    void Awake() {

    }

    void Start()
    {
        firstTime = false;
        timeAds = false;
        timecycle = false;
        timepasue = false;
        // timeScale outlives the scene too, so a level restarted in slow motion starts at full speed,
        // as the slow-motion buttons below show.
        Time.timeScale = 1;
        loading.SetActive(false);
        slowMotion[1].SetActive(true); slowMotion[0].SetActive(false);
        for (int i = 0; i < gameLevel.Length; i++)
        {
            // Only the saved level's entry is activated. The vehicle is placed on that level's
            // start marker, and the timer gets that level's time limit.
            if (i == PlayerPrefs.GetInt("LevelNO"))
            {
                gameLevel[i].SetActive(true);
                LevelPos[i].SetActive(true);
                vehicleG[PlayerPrefs.GetInt("VehicleGroup")].transform.position = LevelPos[i].transform.position;
                vehicleG[PlayerPrefs.GetInt("VehicleGroup")].transform.rotation = LevelPos[i].transform.rotation;
                CurrentLevel[i].SetActive(true);
                TimerScript.totalTime = levelTime[i];
                gameCoins.text = BallPoints.points.ToString() + "/" + LevelPoint[i].ToString();
                CurrentPoint = LevelPoint[i];
                earnCoincmplt = LevelPoint[i];
                print("timeGetting" + TimerScript.totalTime);
            }
            else
            {
                gameLevel[i].SetActive(false);
                LevelPos[i].SetActive(false);
                CurrentLevel[i].SetActive(false);
            }
        }
        // The vehicle was positioned above while it may still be inactive; this loop then enables
        // only the saved one.
        for (int i = 0; i < vehicleG.Length; i++)
        {
            if (i == PlayerPrefs.GetInt("VehicleGroup"))
            {
                vehicleG[i].SetActive(true);
            }
            else
            {
                vehicleG[i].SetActive(false);
            }

        }
        // Control 0 turns off both wheel and accelerometer steering, 1 selects the wheel, and 2
        // the accelerometer. Any other value leaves RCC_Settings as it was.
        if (PlayerPrefs.GetInt("Control") == 0)
        {
            RCC_Settings.instance.useSteeringWheelForSteering = false;
            RCC_Settings.instance.useAccelerometerForSteering = false;
        }
        if (PlayerPrefs.GetInt("Control") == 1)
        {
            RCC_Settings.instance.useSteeringWheelForSteering = true;
            RCC_Settings.instance.useAccelerometerForSteering = false;
        }
        if (PlayerPrefs.GetInt("Control") == 2)
        {
            RCC_Settings.instance.useSteeringWheelForSteering = false;
            RCC_Settings.instance.useAccelerometerForSteering = true;
        }

        // The "Sound" key switches the click source and "Music" switches the game audio, as in
        // MainMenuHandler; both default to on.
        if (PlayerPrefs.GetInt("Sound",1) == 1)
        {
            click.GetComponent<AudioSource>().enabled = true;
        }
        else
        {
            click.GetComponent<AudioSource>().enabled = false;
        }
        if (PlayerPrefs.GetInt("Music",1) == 1)
        {
            gameAudio.GetComponent<AudioSource>().enabled = true;
        }
        else
        {
            gameAudio.GetComponent<AudioSource>().enabled = false;
        }


    }

    void Update()
    {
        // GetKeyDown is true only in the frame the key goes down, so one press pauses, and
        // clicks, once.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            PauseMethod();
            
        }

        // Rebuilt every frame as points over target, such as 12/40, reading LevelNO from
        // PlayerPrefs each time.
        gameCoins.text = BallPoints.points.ToString() + "/" + LevelPoint[PlayerPrefs.GetInt("LevelNO")].ToString();

        if (timecycle)
        {
            // deltaTime is scaled, so the drain slows in slow motion and stops at timeScale 0. At
            // 0.07 per second, a bar starting at 1 falls below 0.1 after 0.9 / 0.07, about 12.9
            // seconds.
            timeLimit[0].fillAmount -= .07f * Time.deltaTime;
            timeLimit[1].fillAmount -= .07f * Time.deltaTime;

            // Running out turns the offer into the game-over panel and clears timecycle, which
            // stops further draining.
            if (timeLimit[0].fillAmount < .1)
            {
                gameOverPanel.SetActive(true);
                timeExtentionPanel.SetActive(false);
                pausePanel.SetActive(false);
                timecycle = false;

            }
            if (timeLimit[1].fillAmount < .1)
            {
                gameOverPanel.SetActive(true);
                retrySpawn.SetActive(false);
                pausePanel.SetActive(false);
                timecycle = false;

            }
        }
    }

    //NextButton
    public void NextLevel()
    {

        // Levels run from 0 to 9. Below the cap, the next level becomes the current level, and the
        // unlock mark when it is higher, so the mark only ever rises.
        if (PlayerPrefs.GetInt("UnLockLevelNO") < 9)
        {
            int nextLevel = PlayerPrefs.GetInt("LevelNO") + 1;
            if (nextLevel > PlayerPrefs.GetInt("UnLockLevelNO"))
                PlayerPrefs.SetInt("UnLockLevelNO", nextLevel);
            PlayerPrefs.SetInt("LevelNO", nextLevel);

        }
        else if (PlayerPrefs.GetInt("UnLockLevelNO") >= 9)
        {
            // At the cap the level still advances up to 9: LevelNO 7 becomes 8, while LevelNO 9
            // stays 9, and the unlock mark is pinned at 9.
            if (PlayerPrefs.GetInt("LevelNO") >= 9)
            {
                PlayerPrefs.SetInt("LevelNO", 9);
            }
            else
            {
                PlayerPrefs.SetInt("LevelNO", PlayerPrefs.GetInt("LevelNO") + 1);
            }
            PlayerPrefs.SetInt("UnLockLevelNO", 9);
        }

        // Reloading reruns Start, which reads the new LevelNO.
        SceneManager.LoadScene("GamePlay");
        click.GetComponent<AudioSource>().Play();
    }
 

    


    public void SlowMotionGameON()//unity eventtrigger slow motion enablebutton
    {
        // 0.23 also scales Time.deltaTime, so the countdown bars in Update drain more slowly as
        // well.
        Time.timeScale = 0.23F;
        slowMotion[1].SetActive(false);
        slowMotion[0].SetActive(true);
    }

    public void SlowMotionGameOFF()//unity eventtrigger slow motion disablebutton
    {
        Time.timeScale = 1;
        slowMotion[1].SetActive(true);
        slowMotion[0].SetActive(false);
    }
    
    



    public void BackToMainMenu()
    {
        SceneManager.LoadSceneAsync("MainMenu");
        click.GetComponent<AudioSource>().Play();
    }

    ///winloseMethods/////
    public void GameOverMethod()
    {
        // Start clears firstTime, so repeated calls in one scene run schedule only one
        // OverWaitMethod.
        if (firstTime == false)
        {
            timepasue = true;
            // FindGameObjectWithTag returns null when no object has the tag, so this needs a
            // MainCamera-tagged camera with SmoothFollow.
            GameObject.FindGameObjectWithTag("MainCamera").GetComponent<SmoothFollow>().enabled = false;
            Invoke("OverWaitMethod", 2f);
            firstTime = true;
        }
    }
    public void OverWaitMethod()
    {
        
            // Once timeAds is set, no further offer is made and the game-over panel shows at once.
            if (timeAds == true)
            {
                gameOverPanel.SetActive(true);
                timeExtentionPanel.SetActive(false);
                retrySpawn.SetActive(false);
                pausePanel.SetActive(false);
                print("afterAd");
            }


            else
            {

                // These are two separate checks, not else-if. With points below target and time
                // above 1, the retry offer opens; with time at 1 or less, the extension offer
                // opens whatever the points. Points at or over target with time left change no
                // panel. For a target of 40, 25 points with 30 left gives the retry offer.
                if (BallPoints.points < CurrentPoint && TimerScript.totalTime > 1)
                {
                    retrySpawn.SetActive(true);
                    timeExtentionPanel.SetActive(false);
                    pausePanel.SetActive(false);
                    gameOverPanel.SetActive(false);
                    timecycle = true;
                    print("scorefail");
                }
                if (TimerScript.totalTime <= 1)
                {
                    timeExtentionPanel.SetActive(true);
                    pausePanel.SetActive(false);
                    gameOverPanel.SetActive(false);
                    timecycle = true;
                    print("timeoverFail");
                }
            }
        
    }

    /// <summary>
    /// Shows the game-over panel directly, without GameOverMethod's delay and checks.
    /// </summary>
    public void Over()
    {
        gameOverPanel.SetActive(true);
        timeExtentionPanel.SetActive(false);
        pausePanel.SetActive(false);
        timepasue=true;
    }

    public void GameCompleteMethod()
    {

        // With 0-based levels, LevelNO above 3 means the fifth level onward. Until RateUs is 1,
        // the rating panel comes first, and RateUsLaterButton then shows the completion panel.
        if (PlayerPrefs.GetInt("LevelNO") > 3 && PlayerPrefs.GetInt("RateUs") == 0)
        {
            RateUsPanel.SetActive(true);
            gameCompletePanel.SetActive(false);
            // Both branches freeze the player's Rigidbody and add the level's point target to the
            // saved coins. For a target of 40 and 200 saved coins, TotalCoin becomes 240.
            GameObject.FindGameObjectWithTag("Player").GetComponent<Rigidbody>().isKinematic = true;
            earnCoincmplt += PlayerPrefs.GetInt("TotalCoin");
            PlayerPrefs.SetInt("TotalCoin", earnCoincmplt);
            timepasue = true;
        }
        else
        {
            gameCompletePanel.SetActive(true);
            pausePanel.SetActive(false);
            GameObject.FindGameObjectWithTag("Player").GetComponent<Rigidbody>().isKinematic = true;
            earnCoincmplt += PlayerPrefs.GetInt("TotalCoin");
            PlayerPrefs.SetInt("TotalCoin", earnCoincmplt);
            timepasue = true;
        }

    }



    public void RateUsNowButton()
    {
        Application.OpenURL("market://details?id=" + Application.identifier);
        // RateUs 1 makes later completions skip the rating panel; this method itself leaves the
        // panel open.
        PlayerPrefs.SetInt("RateUs", 1);
        click.GetComponent<AudioSource>().Play();
    }

    public void RateUsLaterButton()
    {
        gameCompletePanel.SetActive(true);
        RateUsPanel.SetActive(false);
        click.GetComponent<AudioSource>().Play();
    }


    public void PauseMethod()
    {

        pausePanel.SetActive(true);
        // isKinematic stops physics moving the vehicle. Time.timeScale is untouched, so Update
        // keeps running during the pause.
        GameObject.FindGameObjectWithTag("Player").GetComponent<Rigidbody>().isKinematic = true;
        timepasue = true;
        click.GetComponent<AudioSource>().Play();
    }

    /////ResumeMethod/////
    public void ResumeMethod()
    {

        pausePanel.SetActive(false);
        GameObject.FindGameObjectWithTag("Player").GetComponent<Rigidbody>().isKinematic = false;
        timepasue = false;
        click.GetComponent<AudioSource>().Play();
    }

    /////ReloadMethod/////
    public void GameRestartMethod()
    {


        // Reloading reruns Start, which resets the static flags and timeScale.
        SceneManager.LoadScene("GamePlay");
        loading.SetActive(true);
        click.GetComponent<AudioSource>().Play();
    }


    public void SkipLevel()
    {
        ShowRewardedAd();
        // Each caller writes its own watchVideoAds code: 6 here, 7 to 9 for time-extension choices
        // 1 to 3, and 1 to 5 in MainMenuHandler's store.
        Data.watchVideoAds = 6;
    }
    public void WatchVideoTimeExtention(int no)
    {
        switch (no)
        {
            case 1:
                ShowRewardedAd();
                Data.watchVideoAds = 7;
                break;
            case 2:

                ShowRewardedAd();
                Data.watchVideoAds = 8;
                // This count, and threeTime below, feed WatchVideoIcon, which hides one icon per
                // step.
                Data.twoTime += 1;
                
                break;
            case 3:

                ShowRewardedAd();
                Data.watchVideoAds = 9;
                Data.threeTime += 1;
                break;
        }
        
    }

    //CheckPointCreate//
    public void TimeReward()
    {
        // Unfreezes the vehicle, closes the offer panels and sets the vehicle's position and
        // rotation from the current level's CheckPointPos entry. timecycle is not touched here;
        // ShowRewardedAd cleared it when an ad started.
        GameObject.FindGameObjectWithTag("Player").GetComponent<Rigidbody>().isKinematic = false;
        timeExtentionPanel.SetActive(false);
        pausePanel.SetActive(false);
        retrySpawn.SetActive(false);
        timepasue = false;
        vehicleG[PlayerPrefs.GetInt("VehicleGroup")].transform.position = CheckPointPos[PlayerPrefs.GetInt("LevelNO")].transform.position;
        vehicleG[PlayerPrefs.GetInt("VehicleGroup")].transform.rotation = CheckPointPos[PlayerPrefs.GetInt("LevelNO")].transform.rotation;
    }

    public void WatchVideoIcon()
    {

        // Each twoTime or threeTime count hides one more icon; the counter goes back to 0 after
        // the final icon (2 for two-time, 3 for three-time) of both sets.
        if (Data.twoTime == 1)
        {
            twoTimeiconA[0].SetActive(false);
        }
        // Each check is an equality, so a call hides only the icon for the current count. With
        // twoTime at 2, index 1 hides in both sets before the B block resets the count to 0; index
        // 0 was hidden by an earlier call.
        if (Data.twoTime == 2)
        {
            twoTimeiconA[1].SetActive(false);
        }
        if (Data.threeTime == 1)
        {
            threeTimeiconA[0].SetActive(false);
        }
        if (Data.threeTime == 2)
        {
            threeTimeiconA[1].SetActive(false);
        }
        if (Data.threeTime == 3)
        {
            threeTimeiconA[2].SetActive(false);
        }



        // The B set mirrors the A set, and resets the counters after its final icon.
        if (Data.twoTime == 1)
        {
            twoTimeiconB[0].SetActive(false);
        }
        if (Data.twoTime == 2)
        {
            twoTimeiconB[1].SetActive(false);
            Data.twoTime = 0;
        }
        if (Data.threeTime == 1)
        {
            threeTimeiconB[0].SetActive(false);
        }
        if (Data.threeTime == 2)
        {
            threeTimeiconB[1].SetActive(false);
        }
        if (Data.threeTime == 3)
        {
            threeTimeiconB[2].SetActive(false);
            Data.threeTime = 0;
        }

    }

    public void ShowRewardedAd()
    {
        // Providers are tried in order, and only the first ready one plays. When none is ready,
        // nothing happens and timecycle stays set, so the bars keep draining.
        if (Advertisement.IsReady("rewardedVideo"))
        {
            timecycle = false;
            // Only this path registers HandleShowResult, so only these ads report back through it.
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", options);
        }
        else if (AppLovin.IsIncentInterstitialReady())
        {
            timecycle = false;
            AppLovin.ShowRewardedInterstitial();

        }
        else if (Vungle.isAdvertAvailable(VungleScript.vunglePlacementID))
        {
            // This third path alone also stops time and mutes the AudioListener.
            timecycle = false;
            Vungle.playAd(VungleScript.vunglePlacementID);
            VungleScript.rewardedAd = true;
            AppController.adShowing = true;
            Time.timeScale = 0.0f;
            AudioListener.volume = 0.0f;

        }

    }

    void HandleShowResult(ShowResult result)
    {
        // Only Finished grants the reward through Data.RewardedAdWatched; skipped and failed ads
        // just log.
        switch (result)
        {
            case ShowResult.Finished:
               
                Debug.Log("The ad was successfully shown.");
                Data.RewardedAdWatched();
                break;
            case ShowResult.Skipped:
                
                Debug.Log("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                
                Debug.LogError("The ad failed to be shown.");
                break;
        }
    }
}
