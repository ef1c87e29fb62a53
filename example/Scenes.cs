// The three scenes in build order, as plain named objects with no art, every field that the
// scripts read filled in.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds one builder per scene. A builder only creates objects; because a new GameObject adds
/// itself to PlayerLoop.scene, builders are run by the player loop's scene switch once the old list
/// has been replaced.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Clears first, so calling it again, as every test does, still leaves three entries. The list
    /// position is the build index: Splash is 0, MainMenu 1 and GamePlay 2.
    /// </summary>
    public static void Register()
    {
        PlayerLoop.scenes.Clear();
        PlayerLoop.scenes.Add(Tuple.Create<string, Action>("Splash", Splash));
        PlayerLoop.scenes.Add(Tuple.Create<string, Action>("MainMenu", MainMenu));
        PlayerLoop.scenes.Add(Tuple.Create<string, Action>("GamePlay", GamePlay));
    }

    /// <summary>
    /// An inactive object is skipped by Find, FindObjectsOfType and the loop's Awake, Start and
    /// Update calls.
    /// </summary>
    static GameObject Make(string name, bool active = true)
    {
        GameObject obj = new GameObject(name);
        obj.SetActive(active);
        return obj;
    }

    /// <summary>
    /// Appends the index from 0, so Many("Vehicle", 5) gives Vehicle0 to Vehicle4, the names the
    /// tests look up.
    /// </summary>
    static GameObject[] Many(string name, int count, bool active = true)
    {
        return Enumerable.Range(0, count).Select(i => Make(name + i, active)).ToArray();
    }

    static T Add<T>(string name, string tag = "Untagged") where T : Component, new()
    {
        GameObject obj = Make(name);
        obj.tag = tag;
        return obj.AddComponent<T>();
    }

    static void Splash()
    {
        SceneSwitch sceneSwitch = Add<SceneSwitch>("SceneSwitch");
        sceneSwitch.time = 3;
        // 1 is the MainMenu entry in Register's order.
        sceneSwitch.scene = 1;
        sceneSwitch.loading = Add<Image>("LoadingBar");
        sceneSwitch.loading.fillAmount = 0;
        sceneSwitch.ball = Add<ObjectRotator>("Ball").gameObject;
    }

    static void MainMenu()
    {
        MainMenuHandler menu = Add<MainMenuHandler>("MainMenuHandler");
        // Only the first panel starts shown, and the array position is the index passed to
        // UIPanelMethod.
        menu.uIPanel = new[] { Make("MainPanel"), Make("GaragePanel", false), Make("LevelPanel", false), Make("SettingsPanel", false) };
        menu.vehicleGroup = Many("Vehicle", 5);
        menu.lockLevel = Many("LevelLock", 10);
        // One price per vehicle, in vehicleGroup's order; the first vehicle costs nothing.
        menu.vehiclePrice = new[] { 0, 500, 1000, 1500, 2000 };
        menu.cointxt = Add<Text>("CoinText");
        menu.storecointxt = Add<Text>("StoreCoinText");
        menu.menucointxt = Add<Text>("MenuCoinText");
        menu.displayPricetxt = Add<Text>("PriceText");
        menu.sound = menu.gameObject.AddComponent<AudioSource>();
        menu.clickSound = new AudioClip();
        // In both switches, index 0 is the off icon and index 1 the on icon.
        menu.musicButton = new[] { Make("MusicOffIcon"), Make("MusicOnIcon") };
        menu.soundButton = new[] { Make("SoundOffIcon"), Make("SoundOnIcon") };
        menu.rightButton = Make("RightButton");
        menu.leftButton = Make("LeftButton");
        menu.unlockAllbtn = Make("UnlockAllButton");
        menu.nextButton = Make("NextButton");
        menu.buyButton = Make("BuyButton");
        menu.nXbPanel = Make("PricePanel");
        menu.vehiclelock = Make("VehicleLock");
        menu.lesscoinError = Make("LessCoinError", false);
        menu.exitPanel = Make("ExitPanel", false);
        menu.rateUsPanel = Make("RateUsPanel", false);
        menu.loading = Make("Loading", false);
        menu.controlButton = Many("ControlButton", 3);
        // Each gets a Button so that its interactable flag can mark the chosen control scheme.
        foreach (GameObject button in menu.controlButton) button.AddComponent<Button>();
        menu.storeAdBuyPanel = new[] { Make("StoreAdsPanel", false), Make("StoreBuyPanel", false) };
        menu.watchVideoTxt = new[] { Add<Text>("Ads1000Text"), Add<Text>("Ads3000Text"), Add<Text>("Ads4500Text"), Add<Text>("AdsUnlockAllText") };
        Add<AudioSource>("Music", "Manager");
        Add<AudioSource>("MainCamera", "MainCamera");
        Add<MyIAPManager>("MyIAPManager");
        Add<VungleScript>("VungleScript");
    }

    static void GamePlay()
    {
        GamePlayHandler game = Add<GamePlayHandler>("GamePlayHandler");
        game.vehicleG = Many("Car", 5);
        foreach (GameObject car in game.vehicleG)
        {
            // Every car is tagged Player and carries a Collider. PlayerLoop.Touch passes the first
            // active Player object's Collider to OnTriggerEnter, and BallPoints checks that tag.
            car.tag = "Player";
            car.AddComponent<Rigidbody>();
            car.AddComponent<Collider>();
        }
        game.gameLevel = Many("Level", 10);
        game.CurrentLevel = Many("LevelTitle", 10);
        game.LevelPos = Many("LevelStart", 10);
        game.CheckPointPos = Many("CheckPoint", 10, false);
        for (int i = 0; i < game.LevelPos.Length; i++)
        {
            // Level i starts at x = 100i and its checkpoint sits 50 further on. So level 2 starts
            // at (200, 0, 0) and its checkpoint is at (250, 0, 0), and the two never coincide.
            game.LevelPos[i].transform.position = new Vector3(100 * i, 0, 0);
            game.CheckPointPos[i].transform.position = new Vector3(100 * i + 50, 0, 0);
        }
        // Each of the ten levels gets 60 seconds and a target of 3, matching the three balls added
        // below.
        game.levelTime = Enumerable.Repeat(60f, 10).ToArray();
        game.LevelPoint = Enumerable.Repeat(3, 10).ToArray();
        game.slowMotion = new[] { Make("SlowMotionOffButton"), Make("SlowMotionOnButton") };
        game.loading = Make("Loading");
        game.gameOverPanel = Make("GameOverPanel", false);
        game.gameCompletePanel = Make("GameCompletePanel", false);
        game.timeExtentionPanel = Make("TimeExtentionPanel", false);
        game.retrySpawn = Make("RetryPanel", false);
        game.pausePanel = Make("PausePanel", false);
        game.RateUsPanel = Make("RateUsPanel", false);
        game.gameCoins = Add<Text>("PointsText");
        // Index 0 counts down the time-extension offer and index 1 the retry offer.
        game.timeLimit = new[] { Add<Image>("TimeExtentionCountdown"), Add<Image>("RetryCountdown") };
        game.gameAudio = Add<AudioSource>("GameAudio").gameObject;
        game.click = Add<AudioSource>("Click").gameObject;
        game.twoTimeiconA = Many("TwoTimeIconA", 2);
        game.threeTimeiconA = Many("ThreeTimeIconA", 3);
        game.twoTimeiconB = Many("TwoTimeIconB", 2);
        game.threeTimeiconB = Many("ThreeTimeIconB", 3);
        Add<TimerScript>("Timer");
        Add<SmoothFollow>("MainCamera", "MainCamera");
        // Named Ball1 to Ball3, counting from 1, unlike the objects made by Many.
        for (int i = 1; i <= 3; i++) Add<BallPoints>("Ball" + i);
        Add<ObjectTransformRotation>("TiltButtons");
        // The menu's VungleScript goes with the old scene, so GamePlay needs its own to keep
        // hearing ad endings.
        Add<VungleScript>("VungleScript");
    }
}
