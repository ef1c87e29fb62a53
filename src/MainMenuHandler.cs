/*
 * Drives the main menu. It shows saved progress from PlayerPrefs and lets the player browse, buy
 * and select a vehicle, set steering, music and sound, pick an unlocked level, and earn coins
 * through rewarded ads or in-app purchases. Start restores the toggles, level locks and shown
 * vehicle once. Update then refreshes the coin texts, ad counters and buy or next buttons every
 * frame, so saved changes show without a call. Choices go to the keys LevelNO, VehicleGroup,
 * Control, Music and Sound, which GamePlayHandler.Start reads when the GamePlay scene loads.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class MainMenuHandler : MonoBehaviour {
    /// <summary>
    /// Looked up by name in Start and used by StoreGameMethod for the purchase cases.
    /// </summary>
    MyIAPManager inAppScript;

    /// <summary>
    /// Panels shown one at a time by UIPanelMethod.
    /// </summary>
    public GameObject[] uIPanel;
    public GameObject[] vehicleGroup;
    /// <summary>
    /// Lock overlays per level, indexed like LevelNO; Start and AfterUnlockAllGame hide those up to
    /// UnLockLevelNO.
    /// </summary>
    public GameObject[] lockLevel;

    /// <summary>
    /// Coin price per vehicle, indexed like vehicleGroup.
    /// </summary>
    public int[] vehiclePrice;

    public Text cointxt;
    public Text storecointxt;
    public Text menucointxt;
    public Text displayPricetxt;

    public AudioSource sound;
    public AudioClip clickSound;

    /// <summary>
    /// Index 0 is shown when the setting is off and index 1 when it is on; soundButton follows the
    /// same pattern.
    /// </summary>
    public GameObject[] musicButton;
    public GameObject[] soundButton;

    public GameObject rightButton;
    public GameObject leftButton;
    public GameObject unlockAllbtn;
    public GameObject nextButton;
    public GameObject buyButton;
    public GameObject nXbPanel;
    public GameObject vehiclelock;
    public GameObject lesscoinError;
    public GameObject exitPanel;
    public GameObject rateUsPanel;

    public GameObject loading;

    /// <summary>
    /// Indexed by the Control values 0, 1 and 2; the current choice is shown as a non-interactable
    /// button.
    /// </summary>
    public GameObject[] controlButton;
 

     private int musicValue;
     private int soundValue;


    public GameObject[] storeAdBuyPanel;

    /// <summary>
    /// Each shows a saved count over a fixed target: 15, 25, 40 and 100.
    /// </summary>
    public Text[] watchVideoTxt;

    /// <summary>
    /// The index of the vehicle being browsed. It starts at 0 on every menu load, so it can differ
    /// from the saved "VehicleGroup".
    /// </summary>
    private int vehicleIndex;

    void Awake()
    {
    }


    void Start() {

        // Both default to 1, meaning on, when the key is missing, as in GamePlayHandler.
        musicValue = PlayerPrefs.GetInt("Music", 1);
        soundValue = PlayerPrefs.GetInt("Sound", 1);
        // timeScale survives scene loads, and GamePlayHandler can leave it at 0.23 if the menu is
        // opened during slow motion.
        Time.timeScale = 1;
      
        cointxt.text =PlayerPrefs.GetInt("TotalCoin").ToString();



        leftButton.SetActive(false);
        // vehicleIndex is always 0 here, so browsing starts on the first vehicle, shown as owned
        // and with no left arrow.
        if (vehicleIndex == 0)
        {
            buyButton.SetActive(false);
            nextButton.SetActive(true);
            nXbPanel.SetActive(false);
            vehiclelock.SetActive(false);

        }

        for (int i = 0; i < vehicleGroup.Length; i++)
        {
            if (i == PlayerPrefs.GetInt("VehicleGroup"))
            {
                vehicleGroup[i].SetActive(true);
            }
            else
            {
                vehicleGroup[i].SetActive(false);
            }

        }



        // Level 0 is always open. For UnLockLevelNO 3 the loop also hides overlays 1 to 3, and
        // higher ones keep their scene state.
        lockLevel[0].SetActive(false);
        for (int i = 0; i < lockLevel.Length; i++)
        {
            if (i <= PlayerPrefs.GetInt("UnLockLevelNO"))
            {
                lockLevel[i].SetActive(false);

            }

        }



        for (int i = 0; i < controlButton.Length; i++)
        {
            if (PlayerPrefs.GetInt("Control") == i)
            {
                controlButton[i].GetComponent<Button>().interactable=false;


            }
            else
            {
                controlButton[i].GetComponent<Button>().interactable=true;
            }

        }

        if (musicValue == 0)
        {
            // Music plays from the AudioSource on the Manager-tagged object and sound from the one
            // on MainCamera. Saved values other than 0 and 1 leave both untouched.
            GameObject.FindGameObjectWithTag("Manager").GetComponent<AudioSource>().enabled = false;
            musicButton[1].SetActive(false);
            musicButton[0].SetActive(true);
        }
        if (musicValue == 1)
        {
            GameObject.FindGameObjectWithTag("Manager").GetComponent<AudioSource>().enabled = true;
            musicButton[0].SetActive(false);
            musicButton[1].SetActive(true);
        }

        if (soundValue == 0)
        {
            GameObject.FindGameObjectWithTag("MainCamera").GetComponent<AudioSource>().enabled = false;
            soundButton[1].SetActive(false);
            soundButton[0].SetActive(true);
        }
        if (soundValue == 1)
        {
            GameObject.FindGameObjectWithTag("MainCamera").GetComponent<AudioSource>().enabled = true;
            soundButton[0].SetActive(false);
            soundButton[1].SetActive(true);
        }

        // GameObject.Find returns null when no object has this name, so the scene must contain a
        // MyIAPManager object for Start to finish.
        inAppScript = GameObject.Find("MyIAPManager").GetComponent<MyIAPManager>();


    }
    void Update() {
        // Redrawn every frame from the saved counters; a count of 4 shows as " 4 /15".
        watchVideoTxt[0].text =" "+PlayerPrefs.GetInt("1000CoinsAds").ToString()+" /15";
        watchVideoTxt[1].text = " " + PlayerPrefs.GetInt("3000CoinsAds").ToString() + " /25";
        watchVideoTxt[2].text = " " + PlayerPrefs.GetInt("4500CoinsAds").ToString() + " /40";
        watchVideoTxt[3].text = " " + PlayerPrefs.GetInt("UnLockGameAll").ToString() + " /100";
        // Order matters within a frame. SelectedVehicle sets the buy or next buttons first, then
        // the vehicleIndex 0 block and the unlock-all block override them. As a result, vehicle 0,
        // and every vehicle once unlock-all is bought, always reads as owned.
        SelectedVehicle();
        menucointxt.text = PlayerPrefs.GetInt("TotalCoin").ToString();
        cointxt.text =PlayerPrefs.GetInt("TotalCoin").ToString();
        storecointxt.text = PlayerPrefs.GetInt("TotalCoin").ToString();
        // The price shown is the one for the saved "VehicleGroup", which matches vehicleIndex only
        // after a left or right press.
        displayPricetxt.text = vehiclePrice[PlayerPrefs.GetInt("VehicleGroup")].ToString();
        if (vehicleIndex == 0)
        {
            buyButton.SetActive(false);
            nextButton.SetActive(true);
            nXbPanel.SetActive(false);
            vehiclelock.SetActive(false);

        }
        // Pressing back offers a rating until the player has rated, and after that it offers to
        // exit; GetKeyDown makes one press act, and click, once.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (PlayerPrefs.GetInt("RateUs") != 1)
            {
                rateUsPanel.SetActive(true);
            }
            else
            {
                rateUsPanel.SetActive(false);
                exitPanel.SetActive(true);
            }
            sound.PlayOneShot(clickSound);
        }


        if (PlayerPrefs.GetInt("UnlockAllGamePurchased") == 1)
        {
            AfterUnlockAllGame();
            
        }


    }
    public void YesExitButton()
    {
        
        Application.Quit();
        
    }
    public void NoExitButton()
    {
        exitPanel.SetActive(false);
        sound.PlayOneShot(clickSound);
    }
    //////ShowRateUsMethodTriggerWhenBackButtonPressed///////
    public void RateUsNowButton()
    {
        Application.OpenURL("market://details?id=" + Application.identifier);
        // RateUs 1 makes the back key offer exit from then on.
        PlayerPrefs.SetInt("RateUs", 1);
        sound.PlayOneShot(clickSound);
    }

    public void RateUsLaterButton()
    {
        // Declining leads straight to the exit panel.
        rateUsPanel.SetActive(false);
        exitPanel.SetActive(true);
        sound.PlayOneShot(clickSound);
    }
    /////////
    public void MoreGamesButton()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
        sound.PlayOneShot(clickSound);
    }
    public void MusicON()
    {
        // The choice is saved before the AudioSource changes, so GamePlayHandler applies it on the
        // next GamePlay load too; the other three toggles work the same way.
        PlayerPrefs.SetInt("Music", 1);
        GameObject.FindGameObjectWithTag("Manager").GetComponent<AudioSource>().enabled = true;
        musicButton[1].SetActive(true);
        musicButton[0].SetActive(false);
    }

    public void MusicOFF()
    {
        PlayerPrefs.SetInt("Music", 0);
        GameObject.FindGameObjectWithTag("Manager").GetComponent<AudioSource>().enabled = false;
        musicButton[0].SetActive(true);
        musicButton[1].SetActive(false);
    }
    public void SoundON()
    {
        PlayerPrefs.SetInt("Sound", 1);
        GameObject.FindGameObjectWithTag("MainCamera").GetComponent<AudioSource>().enabled = true;
        soundButton[1].SetActive(true);
        soundButton[0].SetActive(false);
    }

    public void SoundOFF()
    {
        PlayerPrefs.SetInt("Sound", 0);
        GameObject.FindGameObjectWithTag("MainCamera").GetComponent<AudioSource>().enabled = false;

        soundButton[0].SetActive(true);
        soundButton[1].SetActive(false);
    }



    public void UIPanelMethod(int index)
    {

        // Every other panel is hidden. An index outside the range hides them all and plays no
        // click.
        for (int i = 0; i < uIPanel.Length; i++)
        {
            if (i == index)
            {
                uIPanel[i].SetActive(true);
                sound.PlayOneShot(clickSound);
            }
            else
            {
                uIPanel[i].SetActive(false);
            }

        }
    }

    ///ChangeVehicleMethod///
    public void VehicleSwitchRightButtonMethod()
    {
        // There are no bounds checks here. The arrow buttons are hidden at the ends, 0 and 4, so
        // that vehicleIndex stays within vehicleGroup.
        vehicleIndex++;

        for (int i = 0; i < vehicleGroup.Length; i++)
        {
            if (i == vehicleIndex)
            {
                vehicleGroup[i].SetActive(true);
                // The browsed vehicle is saved as VehicleGroup straight away, owned or not, and
                // GamePlayHandler loads that vehicle.
                PlayerPrefs.SetInt("VehicleGroup", i);
                leftButton.SetActive(true);

            }
            else
            {
                vehicleGroup[i].SetActive(false);
            }
            // Index 4 is the last reachable vehicle, so the right arrow hides there.
            if (vehicleIndex == 4)
            {

                rightButton.SetActive(false);
                leftButton.SetActive(true);

            }
        }
        sound.PlayOneShot(clickSound);
    }


    public void VehicleSwitchLeftButtonMethod()
    {
        vehicleIndex--;
        for (int i = 0; i < vehicleGroup.Length; i++)
        {
            if (i == vehicleIndex)
            {
                vehicleGroup[i].SetActive(true);
                PlayerPrefs.SetInt("VehicleGroup", i);

                rightButton.SetActive(true);

            }
            else
            {
                vehicleGroup[i].SetActive(false);
            }
            // At index 0 the left arrow hides and the right one shows.
            if (vehicleIndex == 0)
            {


                rightButton.SetActive(true);
                leftButton.SetActive(false);
            }
        }
        sound.PlayOneShot(clickSound);
    }

    /////BuyMethod////
    public void BuyMethod()
    {

        // The affordability check uses vehicleIndex's price, but the deduction uses the
        // "VehicleGroup" price; both match only while browsing has synced the two. A missing
        // TotalCoin counts as 0 in both.
        if (PlayerPrefs.GetInt("TotalCoin") >= vehiclePrice[vehicleIndex])
        {

            // Marks the vehicle owned under a key such as "PurchasedVehicle2", which
            // SelectedVehicle reads every frame. With 5000 coins and a price of 3000, 2000 remain.
            PlayerPrefs.SetInt("PurchasedVehicle" + vehicleIndex, 1);
            PlayerPrefs.SetInt("TotalCoin", PlayerPrefs.GetInt("TotalCoin") - vehiclePrice[PlayerPrefs.GetInt("VehicleGroup")]);
            cointxt.text = PlayerPrefs.GetInt("TotalCoin").ToString();

        }
        else
        {

            // Only an error panel opens, and OKMethod closes it.
            lesscoinError.SetActive(true);
        }
        sound.PlayOneShot(clickSound);

    }
    public void OKMethod()
    {
        lesscoinError.SetActive(false);
        sound.PlayOneShot(clickSound);
    }
    public void SelectedVehicle()
    {
        // A missing key reads as 0, so a vehicle never bought shows locked with the buy button.
        if (PlayerPrefs.GetInt("PurchasedVehicle" + vehicleIndex) == 1)
        {

            buyButton.SetActive(false);
            nextButton.SetActive(true);
            nXbPanel.SetActive(false);
            vehiclelock.SetActive(false);

        }
        else
        {
            buyButton.SetActive(true);
            nextButton.SetActive(false);
            nXbPanel.SetActive(true);
            vehiclelock.SetActive(true);
        }

    }
    /// <summary>
    /// Called every frame while UnlockAllGamePurchased is 1. The unlock mark is held at 9, and
    /// overlays 0 to 9 stay hidden.
    /// </summary>
    public void AfterUnlockAllGame()
    {
        buyButton.SetActive(false);
        nextButton.SetActive(true);
        nXbPanel.SetActive(false);
        vehiclelock.SetActive(false);
        PlayerPrefs.SetInt("UnLockLevelNO", 9);
        for (int i = 0; i < lockLevel.Length; i++)
        {
            if (i <= PlayerPrefs.GetInt("UnLockLevelNO"))
            {
                lockLevel[i].SetActive(false);

            }

        }
    }
    
    public void GameLevelSelection(int index)
    {
        // GamePlayHandler.Start reads LevelNO to choose which level objects to enable.
        PlayerPrefs.SetInt("LevelNO", index);
        loading.SetActive(true);
        SceneManager.LoadSceneAsync("GamePlay");
        sound.PlayOneShot(clickSound);
    }

    public void VehicleControlMethod(int index)
    {
        // Values follow GamePlayHandler.Start's steering mapping. The click plays only when index
        // matches a button.
        PlayerPrefs.SetInt("Control", index);



        for (int i = 0; i < controlButton.Length; i++)
        {
            if (PlayerPrefs.GetInt("Control") == i)
            {
                controlButton[i].GetComponent<Button>().interactable = false;


                sound.PlayOneShot(clickSound);

            }
            else
            {
                controlButton[i].GetComponent<Button>().interactable = true;
            }

        }
    }

    public void StoreGameMethod(int index)
    {
        // Indexes 0 to 4 start a rewarded ad and write watchVideoAds codes 1 to 5. Indexes 5 to 9
        // buy products 0 to 4 through inAppScript, passing 1000, 3000, 4500, 0 and 0 as the second
        // argument. The click plays for every index, the default included.
        switch (index) {
            case 0:
                ShowRewardedAd();
                Data.watchVideoAds = 1;
                break;
            case 1:

                ShowRewardedAd();
                Data.watchVideoAds = 2;
                break;
            case 2:
                ShowRewardedAd();
                Data.watchVideoAds = 3;
                break;
            case 3:
                ShowRewardedAd();
                Data.watchVideoAds = 4;
                break;
            case 4:

                ShowRewardedAd();
                Data.watchVideoAds = 5;
                break;
            case 5:
                inAppScript.BuyProductID(MyIAPManager.purchaseIDController[0].purchaseID, 1000);
                break;
            case 6:
                inAppScript.BuyProductID(MyIAPManager.purchaseIDController[1].purchaseID, 3000);
                break;
            case 7:
                inAppScript.BuyProductID(MyIAPManager.purchaseIDController[2].purchaseID, 4500);
                break;
            case 8:
                inAppScript.BuyProductID(MyIAPManager.purchaseIDController[3].purchaseID, 0);
                break;
            case 9:
                inAppScript.BuyProductID(MyIAPManager.purchaseIDController[4].purchaseID, 0);
                break;
            default:
                print("Default case");
                break;
        }
        sound.PlayOneShot(clickSound);
    }
    public void PanelClose()
    {
        for (int i = 0; i < storeAdBuyPanel.Length; i++)
        {
            storeAdBuyPanel[i].SetActive(false);
        }
        sound.PlayOneShot(clickSound);
    }

    public void StoreAdsAndBuyPanelMethod(int index)
    {
        // An index outside the range closes every store panel.
        for (int i = 0; i < storeAdBuyPanel.Length; i++)
        {
            if (i == index)
            {
                storeAdBuyPanel[i].SetActive(true);

            }
            else
            {
                storeAdBuyPanel[i].SetActive(false);
            }

        }


        sound.PlayOneShot(clickSound);
    }

    public void ShowRewardedAd()
    {
        // Same provider order as GamePlayHandler.ShowRewardedAd, without the countdown handling.
        // Only the third path stops time and mutes audio, and nothing happens when no provider is
        // ready.
        if (Advertisement.IsReady("rewardedVideo"))
        {
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", options);
        }
        else if (AppLovin.IsIncentInterstitialReady())
        {
            AppLovin.ShowRewardedInterstitial();

        }
        else if (Vungle.isAdvertAvailable(VungleScript.vunglePlacementID))
        {
            Vungle.playAd(VungleScript.vunglePlacementID);
            VungleScript.rewardedAd = true;
            AppController.adShowing = true;
            Time.timeScale = 0.0f;
            AudioListener.volume = 0.0f;

        }

    }

    void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            // Only Finished grants a reward through Data.RewardedAdWatched.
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
