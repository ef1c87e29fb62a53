/*
 * Plays the three scenes through PlayerLoop and checks the game's rules by their effects on shown
 * objects, PlayerPrefs and static fields. The constructor resets the shared statics, since they
 * outlive a test and the tests run one at a time. Load builds a scene at once and Play picks a
 * level first. Tap calls a button's method and then runs one frame, which is when a queued ad
 * result or a pending scene switch takes effect. Shown sees only the active objects of the loaded
 * scene.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the example's scenes through the engine stand-in's player loop: a tap is the
// button's method and then one frame.
public class GameTests
{
    /// <summary>
    /// Resets the statics that the scripts share and that survive between tests. It also clears all
    /// saved values, so each test starts as a new player, and rebuilds the scene list.
    /// </summary>
    public GameTests()
    {
        PlayerPrefs.DeleteAll();
        GamePlayHandler.timeAds = GamePlayHandler.timepasue = GamePlayHandler.timecycle = GamePlayHandler.firstTime = false;
        Data.watchVideoAds = Data.twoTime = Data.threeTime = 0;
        VungleScript.rewardedAd = AppController.adShowing = Application.quit = false;
        Advertisement.ready = true;
        Advertisement.result = ShowResult.Finished;
        Vungle.available = UnityPurchasing.approve = false;
        Time.timeScale = AudioListener.volume = 1;
        Scenes.Register();
    }

    /// <summary>
    /// LoadScene builds the scene and runs Awake and Start before returning, so the component found
    /// is ready to use.
    /// </summary>
    static T Load<T>(int scene) where T : Object
    {
        PlayerLoop.LoadScene(scene);
        return Object.FindObjectOfType<T>();
    }

    /// <summary>
    /// LevelNO is saved before the load so that GamePlay starts on that level.
    /// </summary>
    static GamePlayHandler Play(int level)
    {
        PlayerPrefs.SetInt("LevelNO", level);
        return Load<GamePlayHandler>(2);
    }

    /// <summary>
    /// The frame after the call delivers any ad result queued with NextFrame and performs any scene
    /// switch the button asked for.
    /// </summary>
    static void Tap(Action button)
    {
        button();
        PlayerLoop.Frame();
    }

    /// <summary>
    /// Each touch hands the active Player car's Collider to that ball's BallPoints, with a frame
    /// after each, as after a tap.
    /// </summary>
    static void CollectBalls()
    {
        for (int i = 1; i <= 3; i++)
        {
            PlayerLoop.Touch(GameObject.Find("Ball" + i));
            PlayerLoop.Frame();
        }
    }

    static bool Shown(string name) { return GameObject.Find(name) != null; }

    static int Pref(string key) { return PlayerPrefs.GetInt(key); }

    /// <summary>
    /// Run(2.9) is 145 frames of 0.02 s, short of the 3 s switch. Six more frames make 3.02 s, and
    /// the switch lands at the end of that frame. Changing scene right after loading still sends
    /// the next switch to GamePlay.
    /// </summary>
    [Fact]
    public void SplashFillsTheBarSpinsTheBallAndOpensTheMenuAfterThreeSeconds()
    {
        SceneSwitch splash = Load<SceneSwitch>(0);
        PlayerLoop.Run(2.9);
        Assert.InRange(splash.loading.fillAmount, 0.57f, 0.59f);
        Assert.NotEqual(Quaternion.identity, splash.ball.transform.rotation);
        Assert.Equal("Splash", PlayerLoop.sceneName);
        PlayerLoop.Run(0.12);
        Assert.Equal("MainMenu", PlayerLoop.sceneName);
        Load<SceneSwitch>(0).scene = 2;
        PlayerLoop.Run(3.02);
        Assert.Equal("GamePlay", PlayerLoop.sceneName);
    }

    /// <summary>
    /// The saved values are 700 coins, vehicle 2, levels up to 3 unlocked, control scheme 1 and
    /// music off. The chosen scheme's button is the one made non-interactable. With no Sound key
    /// saved, the sound-on icon is expected.
    /// </summary>
    [Fact]
    public void MenuStartRestoresTheSavedProgressAndSettings()
    {
        PlayerPrefs.SetInt("TotalCoin", 700);
        PlayerPrefs.SetInt("VehicleGroup", 2);
        PlayerPrefs.SetInt("UnLockLevelNO", 3);
        PlayerPrefs.SetInt("Control", 1);
        PlayerPrefs.SetInt("Music", 0);
        MainMenuHandler menu = Load<MainMenuHandler>(1);
        Assert.Equal("700", menu.cointxt.text);
        Assert.True(Shown("Vehicle2") && !Shown("Vehicle0"));
        Assert.True(!Shown("LevelLock3") && Shown("LevelLock4"));
        Assert.False(menu.controlButton[1].GetComponent<Button>().interactable);
        Assert.True(menu.controlButton[0].GetComponent<Button>().interactable);
        Assert.True(Shown("MusicOffIcon") && !Shown("MusicOnIcon") && Shown("SoundOnIcon"));
        Assert.False(GameObject.Find("Music").GetComponent<AudioSource>().enabled);
    }

    /// <summary>
    /// Vehicle 1 costs 500 and is not owned, so Buy and the lock show. Vehicle 4 is marked owned,
    /// so reaching it shows Next instead of Buy. Each end of the row hides its own arrow.
    /// </summary>
    [Fact]
    public void BrowsingShowsPriceOwnershipAndHidesTheArrowsAtTheEnds()
    {
        MainMenuHandler menu = Load<MainMenuHandler>(1);
        Assert.False(Shown("LeftButton"));
        Tap(menu.VehicleSwitchRightButtonMethod);
        Assert.Equal("500", menu.displayPricetxt.text);
        Assert.True(Shown("Vehicle1") && Shown("BuyButton") && Shown("VehicleLock") && Shown("LeftButton") && !Shown("NextButton"));
        PlayerPrefs.SetInt("PurchasedVehicle4", 1);
        for (int i = 0; i < 3; i++) Tap(menu.VehicleSwitchRightButtonMethod);
        Assert.True(Shown("Vehicle4") && !Shown("RightButton") && !Shown("BuyButton") && Shown("NextButton"));
        for (int i = 0; i < 4; i++) Tap(menu.VehicleSwitchLeftButtonMethod);
        Assert.True(Shown("Vehicle0") && Shown("RightButton") && !Shown("LeftButton"));
    }

    /// <summary>
    /// 600 coins less vehicle 1's 500 leaves 100. Vehicle 2's 1000 is more than that, so only the
    /// error appears and nothing is spent or owned.
    /// </summary>
    [Fact]
    public void BuyingDeductsTheCoinsAndTooFewShowTheError()
    {
        PlayerPrefs.SetInt("TotalCoin", 600);
        MainMenuHandler menu = Load<MainMenuHandler>(1);
        Tap(menu.VehicleSwitchRightButtonMethod);
        Tap(menu.BuyMethod);
        Assert.Equal(100, Pref("TotalCoin"));
        Assert.Equal(1, Pref("PurchasedVehicle1"));
        Assert.False(Shown("BuyButton"));
        Tap(menu.VehicleSwitchRightButtonMethod);
        Tap(menu.BuyMethod);
        Assert.True(Shown("LessCoinError"));
        Assert.Equal(100, Pref("TotalCoin"));
        Assert.Equal(0, Pref("PurchasedVehicle2"));
        Tap(menu.OKMethod);
        Assert.False(Shown("LessCoinError"));
    }

    /// <summary>
    /// A price of 150 against 0 coins is refused, and the total stays 0.
    /// </summary>
    [Fact]
    public void ANewPlayerCannotGoBelowZeroCoins()
    {
        MainMenuHandler menu = Load<MainMenuHandler>(1);
        menu.vehiclePrice[1] = 150;
        Tap(menu.VehicleSwitchRightButtonMethod);
        Tap(menu.BuyMethod);
        Assert.Equal(0, Pref("TotalCoin"));
        Assert.True(Shown("LessCoinError"));
    }

    /// <summary>
    /// Scheme 2 is saved and its button disabled; loading GamePlay turns it into accelerometer
    /// steering with the steering wheel off.
    /// </summary>
    [Fact]
    public void TheControlSchemeIsSavedShownAndSetInGamePlay()
    {
        MainMenuHandler menu = Load<MainMenuHandler>(1);
        Tap(() => menu.VehicleControlMethod(2));
        Assert.Equal(2, Pref("Control"));
        Assert.False(menu.controlButton[2].GetComponent<Button>().interactable);
        Assert.True(menu.controlButton[1].GetComponent<Button>().interactable);
        Play(0);
        Assert.True(RCC_Settings.instance.useAccelerometerForSteering);
        Assert.False(RCC_Settings.instance.useSteeringWheelForSteering);
    }

    /// <summary>
    /// Music off silences the Music object and, in GamePlay, gameAudio. Sound back on re-enables
    /// the camera's source and GamePlay's click.
    /// </summary>
    [Fact]
    public void MusicAndSoundSwitchesAreSavedAndAppliedInBothScenes()
    {
        MainMenuHandler menu = Load<MainMenuHandler>(1);
        Tap(menu.MusicOFF);
        Tap(menu.SoundOFF);
        Assert.True(Pref("Music") == 0 && Shown("MusicOffIcon") && !Shown("MusicOnIcon"));
        Assert.False(GameObject.Find("Music").GetComponent<AudioSource>().enabled);
        Assert.False(GameObject.Find("MainCamera").GetComponent<AudioSource>().enabled);
        Tap(menu.SoundON);
        Assert.True(Pref("Sound") == 1 && Shown("SoundOnIcon") && !Shown("SoundOffIcon"));
        Assert.True(GameObject.Find("MainCamera").GetComponent<AudioSource>().enabled);
        GamePlayHandler game = Play(0);
        Assert.False(game.gameAudio.GetComponent<AudioSource>().enabled);
        Assert.True(game.click.GetComponent<AudioSource>().enabled);
    }

    /// <summary>
    /// Indices follow the order set in Scenes.MainMenu: 2 is LevelPanel and 1 is StoreBuyPanel.
    /// </summary>
    [Fact]
    public void MenuAndStorePanelsOpenAndClose()
    {
        MainMenuHandler menu = Load<MainMenuHandler>(1);
        Tap(() => menu.UIPanelMethod(2));
        Assert.True(Shown("LevelPanel") && !Shown("MainPanel"));
        Tap(() => menu.StoreAdsAndBuyPanelMethod(1));
        Assert.True(Shown("StoreBuyPanel") && !Shown("StoreAdsPanel"));
        Tap(menu.PanelClose);
        Assert.False(Shown("StoreBuyPanel"));
    }

    /// <summary>
    /// Each of the four ad offers counts one finished ad, shown as count over goal. Offer 4 owns
    /// the vehicle on show, here vehicle 1. A skipped ad leaves 1000CoinsAds at 1.
    /// </summary>
    [Fact]
    public void StoreAdsCountAndTheVehicleAdOwnsTheVehicleOnShowButASkippedAdPaysNothing()
    {
        MainMenuHandler menu = Load<MainMenuHandler>(1);
        for (int i = 0; i < 4; i++) Tap(() => menu.StoreGameMethod(i));
        Assert.Equal(new[] { " 1 /15", " 1 /25", " 1 /40", " 1 /100" }, Array.ConvertAll(menu.watchVideoTxt, t => t.text));
        Tap(menu.VehicleSwitchRightButtonMethod);
        Tap(() => menu.StoreGameMethod(4));
        Assert.Equal(1, Pref("PurchasedVehicle1"));
        Advertisement.result = ShowResult.Skipped;
        Tap(() => menu.StoreGameMethod(0));
        Assert.Equal(1, Pref("1000CoinsAds"));
    }

    /// <summary>
    /// The counts start at 13 of 15 and 98 of 100. One ad each pays nothing; the next reaches the
    /// goal, pays the 1000 coins and the unlock, and resets both counts to 0.
    /// </summary>
    [Fact]
    public void AdCountsPayAtTheirGoalAndNotBefore()
    {
        MainMenuHandler menu = Load<MainMenuHandler>(1);
        PlayerPrefs.SetInt("1000CoinsAds", 13);
        PlayerPrefs.SetInt("UnLockGameAll", 98);
        Tap(() => menu.StoreGameMethod(0));
        Tap(() => menu.StoreGameMethod(3));
        Assert.Equal(0, Pref("TotalCoin"));
        Assert.Equal(0, Pref("UnlockAllGamePurchased"));
        Tap(() => menu.StoreGameMethod(0));
        Tap(() => menu.StoreGameMethod(3));
        Assert.Equal(1000, Pref("TotalCoin"));
        Assert.Equal(1, Pref("UnlockAllGamePurchased"));
        Assert.Equal(0, Pref("1000CoinsAds") + Pref("UnLockGameAll"));
    }

    /// <summary>
    /// With approve off, the store declines and nothing is paid. Once approved, 6 pays 3000 coins,
    /// 8 sets the unlock-all-game flag and 9 marks all five vehicles owned.
    /// </summary>
    [Fact]
    public void PurchasesPayOnlyWhenTheStoreApproves()
    {
        MainMenuHandler menu = Load<MainMenuHandler>(1);
        Tap(() => menu.StoreGameMethod(5));
        Tap(() => menu.StoreGameMethod(8));
        Assert.Equal(0, Pref("TotalCoin") + Pref("UnlockAllGamePurchased"));
        UnityPurchasing.approve = true;
        Tap(() => menu.StoreGameMethod(6));
        Tap(() => menu.StoreGameMethod(8));
        Tap(() => menu.StoreGameMethod(9));
        Assert.Equal(3000, Pref("TotalCoin"));
        Assert.Equal(1, Pref("UnlockAllGamePurchased"));
        Assert.All(new[] { 0, 1, 2, 3, 4 }, i => Assert.Equal(1, Pref("PurchasedVehicle" + i)));
    }

    /// <summary>
    /// The unlock flag hides every level lock, raises UnLockLevelNO to 9, the last of ten levels,
    /// and treats vehicle 1 as owned.
    /// </summary>
    [Fact]
    public void UnlockAllGameOpensEveryLevelAndVehicle()
    {
        PlayerPrefs.SetInt("UnlockAllGamePurchased", 1);
        MainMenuHandler menu = Load<MainMenuHandler>(1);
        Tap(menu.VehicleSwitchRightButtonMethod);
        Assert.All(menu.lockLevel, l => Assert.False(l.activeSelf));
        Assert.Equal(9, Pref("UnLockLevelNO"));
        Assert.True(!Shown("BuyButton") && Shown("NextButton"));
    }

    /// <summary>
    /// Console output is captured because OpenURL only prints the address. Until RateUs is saved,
    /// back offers the rating first and Later moves on to the exit panel. After Rate Now, back goes
    /// straight to the exit panel, and Yes sets Application.quit.
    /// </summary>
    [Fact]
    public void BackOffersRatingUntilRatedThenExit()
    {
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        MainMenuHandler menu = Load<MainMenuHandler>(1);
        PlayerLoop.Press(KeyCode.Escape);
        Assert.True(Shown("RateUsPanel"));
        Tap(menu.RateUsLaterButton);
        Assert.True(!Shown("RateUsPanel") && Shown("ExitPanel"));
        Tap(menu.NoExitButton);
        Assert.False(Shown("ExitPanel"));
        Tap(menu.RateUsNowButton);
        Tap(menu.MoreGamesButton);
        Assert.Equal(1, Pref("RateUs"));
        Assert.Contains("market://details?id=" + Application.identifier, output.ToString());
        Assert.Contains("store/apps/developer", output.ToString());
        PlayerLoop.Press(KeyCode.Escape);
        Assert.True(!Shown("RateUsPanel") && Shown("ExitPanel"));
        Tap(menu.YesExitButton);
        Assert.True(Application.quit);
    }

    /// <summary>
    /// The switch to GamePlay happens at the end of the tap's frame, on level 4.
    /// </summary>
    [Fact]
    public void LevelSelectStartsGamePlayOnThatLevel()
    {
        MainMenuHandler menu = Load<MainMenuHandler>(1);
        Tap(() => menu.GameLevelSelection(4));
        Assert.Equal("GamePlay", PlayerLoop.sceneName);
        Assert.True(Shown("Level4") && !Shown("Level0"));
    }

    /// <summary>
    /// Vehicle 1 on level 2 is placed at LevelStart2, (200, 0, 0). The timer takes levelTime[2], 60
    /// s, and the target is LevelPoint[2], 3.
    /// </summary>
    [Fact]
    public void GamePlayStartsTheLevelWithTheVehicleAtItsStart()
    {
        PlayerPrefs.SetInt("VehicleGroup", 1);
        GamePlayHandler game = Play(2);
        Assert.True(Shown("Car1") && !Shown("Car0"));
        Assert.Equal(game.LevelPos[2].transform.position, game.vehicleG[1].transform.position);
        Assert.True(Shown("Level2") && Shown("LevelTitle2") && Shown("LevelStart2") && !Shown("Level3"));
        Assert.Equal(60, TimerScript.totalTime);
        Assert.Equal(3, GamePlayHandler.CurrentPoint);
        Assert.Equal("0/3", game.gameCoins.text);
    }

    /// <summary>
    /// The third ball brings points to 3, the level's target, which completes the level; 10 saved
    /// coins plus the 3 points make 13.
    /// </summary>
    [Fact]
    public void CollectingTheBallsClearsTheLevelAndPaysItsTarget()
    {
        PlayerPrefs.SetInt("TotalCoin", 10);
        GamePlayHandler game = Play(0);
        CollectBalls();
        Assert.True(Shown("GameCompletePanel") && !Shown("Ball3"));
        Assert.Equal("3/3", game.gameCoins.text);
        Assert.Equal(13, Pref("TotalCoin"));
    }

    /// <summary>
    /// LevelNO 3 gets no prompt and 4 does. Later reveals the complete panel, and a saved RateUs
    /// stops the prompt.
    /// </summary>
    [Fact]
    public void TheRatePromptCoversTheCompletePanelOnlyPastLevelThreeUntilRated()
    {
        Play(3);
        CollectBalls();
        Assert.True(Shown("GameCompletePanel") && !Shown("RateUsPanel"));
        GamePlayHandler game = Play(4);
        CollectBalls();
        Assert.True(Shown("RateUsPanel") && !Shown("GameCompletePanel"));
        Tap(game.RateUsLaterButton);
        Assert.True(Shown("GameCompletePanel") && !Shown("RateUsPanel"));
        PlayerPrefs.SetInt("RateUs", 1);
        Play(4);
        CollectBalls();
        Assert.True(Shown("GameCompletePanel") && !Shown("RateUsPanel"));
    }

    /// <summary>
    /// 62.1 s is 3105 frames, and the 60 s timer reaches 0 at frame 3000. This first loss opens the
    /// time offer with the camera follow off, and its countdown ends in game over within the next
    /// 13 s.
    /// </summary>
    [Fact]
    public void TimeOutOffersMoreTimeThenItsCountdownEndsInGameOver()
    {
        Play(0);
        PlayerLoop.Run(62.1);
        Assert.True(Shown("TimeExtentionPanel") && !Shown("GameOverPanel"));
        Assert.False(GameObject.FindGameObjectWithTag("MainCamera").GetComponent<SmoothFollow>().enabled);
        PlayerLoop.Run(13);
        Assert.True(Shown("GameOverPanel") && !Shown("TimeExtentionPanel"));
    }

    /// <summary>
    /// A loss with 0 of 3 balls opens the retry offer instead of the time offer, and its countdown
    /// also ends in game over.
    /// </summary>
    [Fact]
    public void ACrashShortOfTheTargetOffersACheckpointRetryUntilItsCountdownEnds()
    {
        GamePlayHandler game = Play(0);
        Tap(game.GameOverMethod);
        PlayerLoop.Run(2);
        Assert.True(Shown("RetryPanel") && !Shown("TimeExtentionPanel") && !Shown("GameOverPanel"));
        PlayerLoop.Run(13);
        Assert.True(Shown("GameOverPanel") && !Shown("RetryPanel"));
    }

    /// <summary>
    /// The first two ads only hide icons and add no time. The third adds 90 s, less at most one
    /// 0.02 s tick. It also clears threeTime, closes the retry panel, moves car 0 to checkpoint 0
    /// at (50, 0, 0) and turns the camera follow back on.
    /// </summary>
    [Fact]
    public void ThreeAdsAddTimeReturnToTheCheckpointAndHideTheIcons()
    {
        GamePlayHandler game = Play(0);
        Tap(game.GameOverMethod);
        PlayerLoop.Run(2);
        float left = TimerScript.totalTime;
        Tap(() => game.WatchVideoTimeExtention(3));
        Tap(() => game.WatchVideoTimeExtention(3));
        Assert.True(Shown("RetryPanel") && !Shown("ThreeTimeIconA1") && !Shown("ThreeTimeIconB1") && Shown("ThreeTimeIconB2"));
        Assert.Equal(left, TimerScript.totalTime);
        Tap(() => game.WatchVideoTimeExtention(3));
        Assert.True(!Shown("RetryPanel") && !Shown("ThreeTimeIconA2") && !Shown("ThreeTimeIconB2"));
        Assert.InRange(TimerScript.totalTime, left + 89.9f, left + 90);
        Assert.Equal(0, Data.threeTime);
        Assert.Equal(game.CheckPointPos[0].transform.position, game.vehicleG[0].transform.position);
        Assert.True(GameObject.FindGameObjectWithTag("MainCamera").GetComponent<SmoothFollow>().enabled);
    }

    /// <summary>
    /// After the 30 s reward, the next time-out goes straight to game over with no further offer.
    /// </summary>
    [Fact]
    public void AfterATimeRewardTheNextLossGoesStraightToGameOver()
    {
        GamePlayHandler game = Play(0);
        PlayerLoop.Run(62.1);
        Tap(() => game.WatchVideoTimeExtention(1));
        Assert.False(Shown("TimeExtentionPanel"));
        Assert.InRange(TimerScript.totalTime, 29.9f, 30);
        PlayerLoop.Run(32.1);
        Assert.True(Shown("GameOverPanel") && !Shown("TimeExtentionPanel"));
    }

    /// <summary>
    /// The skip ad moves LevelNO and the unlock mark from 0 to 1 and shows level 1.
    /// </summary>
    [Fact]
    public void AnAdSkipsTheLevel()
    {
        GamePlayHandler game = Play(0);
        Tap(game.SkipLevel);
        Assert.Equal(1, Pref("LevelNO"));
        Assert.Equal(1, Pref("UnLockLevelNO"));
        Assert.True(Shown("Level1") && !Shown("Level0"));
    }

    /// <summary>
    /// While paused the car is kinematic, and 50 frames leave the timer unchanged. After resuming
    /// it counts down again.
    /// </summary>
    [Fact]
    public void PauseStopsTheTimerUntilResumedAndBackPauses()
    {
        GamePlayHandler game = Play(0);
        Tap(game.PauseMethod);
        float left = TimerScript.totalTime;
        PlayerLoop.Run(1);
        Assert.True(Shown("PausePanel") && game.vehicleG[0].GetComponent<Rigidbody>().isKinematic);
        Assert.Equal(left, TimerScript.totalTime);
        Tap(game.ResumeMethod);
        Assert.True(!Shown("PausePanel") && !game.vehicleG[0].GetComponent<Rigidbody>().isKinematic);
        Assert.True(TimerScript.totalTime < left);
        PlayerLoop.Press(KeyCode.Escape);
        Assert.True(Shown("PausePanel"));
    }

    /// <summary>
    /// Slow motion sets Time.timeScale to 0.23, so a frame then passes 0.0046 s. Restarting sets it
    /// back to 1 and shows the on button again.
    /// </summary>
    [Fact]
    public void SlowMotionSwitchesOnAndOff()
    {
        GamePlayHandler game = Play(0);
        Tap(game.SlowMotionGameON);
        Assert.Equal(0.23f, Time.timeScale);
        Assert.True(Shown("SlowMotionOffButton") && !Shown("SlowMotionOnButton"));
        Tap(game.SlowMotionGameOFF);
        Assert.Equal(1, Time.timeScale);
        Assert.True(!Shown("SlowMotionOffButton") && Shown("SlowMotionOnButton"));
        Tap(game.SlowMotionGameON);
        Tap(game.GameRestartMethod);
        Assert.True(Time.timeScale == 1 && Shown("SlowMotionOnButton"));
    }

    /// <summary>
    /// The handler is looked up again after the level change so that later taps reach the one in
    /// the loaded scene.
    /// </summary>
    [Fact]
    public void NextLevelRestartGiveUpAndMainMenuAndTheTimerRunsAfterAWinOrALoss()
    {
        GamePlayHandler game = Play(0);
        CollectBalls();
        Tap(game.NextLevel);
        Assert.True(Pref("LevelNO") == 1 && Shown("Level1"));
        PlayerLoop.Run(1);
        Assert.True(TimerScript.totalTime < 60);
        game = Object.FindObjectOfType<GamePlayHandler>();
        Tap(game.Over);
        Assert.True(Shown("GameOverPanel"));
        Tap(game.GameRestartMethod);
        PlayerLoop.Run(1);
        Assert.True(!Shown("GameOverPanel") && Shown("Level1") && TimerScript.totalTime < 60);
        Tap(Object.FindObjectOfType<GamePlayHandler>().BackToMainMenu);
        Assert.Equal("MainMenu", PlayerLoop.sceneName);
    }

    /// <summary>
    /// From level 1 with the mark at 5, NextLevel goes to 2 and leaves the mark at 5. From level 9,
    /// the last, both stay 9.
    /// </summary>
    [Fact]
    public void TheUnlockMarkNeverFalls()
    {
        PlayerPrefs.SetInt("UnLockLevelNO", 5);
        Tap(Play(1).NextLevel);
        Assert.Equal(5, Pref("UnLockLevelNO"));
        Assert.Equal(2, Pref("LevelNO"));
        PlayerPrefs.SetInt("UnLockLevelNO", 9);
        Tap(Play(9).NextLevel);
        Assert.Equal(9, Pref("UnLockLevelNO"));
        Assert.Equal(9, Pref("LevelNO"));
    }

    /// <summary>
    /// Each tap turns car 0 by 10 degrees about x: one up gives +10, then two down give -10.
    /// </summary>
    [Fact]
    public void TiltButtonsTurnThePlayer()
    {
        GamePlayHandler game = Play(0);
        ObjectTransformRotation tilt = Object.FindObjectOfType<ObjectTransformRotation>();
        Tap(tilt.ObjectRotationupDwn);
        Assert.Equal(Quaternion.Euler(10, 0, 0), game.vehicleG[0].transform.rotation);
        Tap(tilt.ObjectRotationdwnDWN);
        Tap(tilt.ObjectRotationdwnDWN);
        Assert.Equal(Quaternion.Euler(-10, 0, 0), game.vehicleG[0].transform.rotation);
    }

    /// <summary>
    /// With no Unity ad ready and Vungle available, the offer plays a Vungle ad. The call alone
    /// freezes time and mutes sound. The next frame's ad-finished event restores both, clears the
    /// flags and counts one 1000CoinsAds view.
    /// </summary>
    [Fact]
    public void AVungleAdFreezesAndMutesTheGameThenRestoresAndPays()
    {
        Advertisement.ready = false;
        Vungle.available = true;
        MainMenuHandler menu = Load<MainMenuHandler>(1);
        menu.StoreGameMethod(0);
        Assert.True(Time.timeScale == 0 && AudioListener.volume == 0 && AppController.adShowing);
        PlayerLoop.Frame();
        Assert.True(Time.timeScale == 1 && AudioListener.volume == 1 && !AppController.adShowing && !VungleScript.rewardedAd);
        Assert.Equal(1, Pref("1000CoinsAds"));
    }
}
