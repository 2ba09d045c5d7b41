/*
 * Runs the main menu scene. Start reads saved progress, purchases and coins from PlayerPrefs to
 * hide or disable the unlock and store buttons, and it schedules a banner and an upsell popup with
 * Invoke. Moving between menu panels uses the shared BackStack: each panel is pushed as it opens,
 * and OnBackPressed pops and hides the top one, then shows the one beneath. Purchases start in
 * buyItem and come back through PurchaseSuccessful or PurchaseFailed, which match the SKU and
 * write unlocks and coins to PlayerPrefs. Static Constant fields such as currentLevel and Isnext
 * carry state across scenes, and ShowNextLevelUnlockDialog must run before UnlockNextLevel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Implements both listener interfaces so it can pass itself as `this` to
/// GSSInAppPurchases.PurchaseItem and AdsUtility.showRewardedVideo and receive their result
/// callbacks.
/// </summary>
public class MainMenuScript : MonoBehaviour, IGSSInAppPurchases, RewardedVideoListenrer
{
    public GameObject InAppsScreen;
    public GameObject UnlockDialog;
    public Text UnlockLevelValue;
    public Transform unlockAllEpisode;
    public Transform unlockAllLevelEpisode01;
    public Transform unlockAllLevelEpisode02;
    public Transform unlockAllLevelEpisode03;
    public Image Episode1;
    public Image Episode2;
    public Image Episode3;
    public Image XpFiller;
    public Text PlayerLevel;
    public Text XpShowText;
    public Text Levelvalue;
    public Text PlayerCoins;
    public Text PlayerCoinsMainmenu;
    private int Playerlevel;
    private float currentXp;
    private float MaxXp;
    public GameObject SoundManager;
    public GameObject Episode;  
    public GameObject play;
    public GameObject LevelupDialog;
    public GameObject rateUs;
    public GameObject EpisodeLevel1;
    public GameObject EpisodeLevel2;
    public GameObject EpisodeLevel3;
    public GameObject backButton;
    public GameObject MenuMusic;
    public GameObject SettingUp;
    public GameObject SettingDown;
    public GameObject RemoveAds;
    public GameObject SettingBG;
    public GameObject SoundON;
    public GameObject SoundOff;
    public GameObject MusicON;
    public GameObject MusicOFF;
    public GameObject Setting;
    public GameObject UnlockLevelWatchVideoButton;
    public GameObject UnlockAllCars;
    public GameObject unlockEverythingPopup;

    public GameObject StoreUnlockAllCars;
    public GameObject StoreUnlockAllLevels;
    public GameObject StoreRemoveAds;
    public GameObject StoreUnlockEveryting;
    public GameObject UnlockEverything;
    public GameObject  unlimitedhealth_btn;
    public levelContainer AllLevels;



    public GameObject mainBackground;
    public GameObject VehicleSelection;
    public GameObject mmStuff;
    public GameObject menuCanvas;
    public GameObject carSelectionCanvas;
    public GameObject Coins;
    public Text CoinsText;
    /// <summary>
    /// When ticked in the inspector, Start wipes every PlayerPrefs key before reading any, so all
    /// the checks below see defaults: no purchases, a level of 0 and the default coin balance.
    /// </summary>
    public bool ClearPrefs;
    public GameObject store;
    public Text StoreCash;
    public Text lvlSelectionCash;
    public GameObject cashAnimation;
    /// <summary>
    /// Set only by ShowNextLevelUnlockDialog and invoked by UnlockNextLevel. It stays null until
    /// the first of these runs.
    /// </summary>
    Action LevelUnlock;

    

    void Start()
    {
        // The big banner is hidden at once, and the normal banner comes one second later through
        // showAds. Invoke finds methods by their string name, so renaming showAds or
        // popupUnlockEverything breaks these delayed calls silently.
        AdsUtility.hideBigBanner();
        if(ClearPrefs)
        {
            PlayerPrefs.DeleteAll();
        }

        // Overwrites whatever was assigned in the inspector with the object tagged "Sound".
        // FindGameObjectWithTag returns null when no object has the tag, which is why several
        // handlers test SoundManager before use.
        SoundManager = GameObject.FindGameObjectWithTag("Sound");
        CustomAnalytics.logDesignEvent("MainMenu");
        Invoke("showAds",1f);

        // Both branches push `play`, so the menu's play panel always sits at the bottom of the
        // back stack. When Isnext is set, the menu skips straight to vehicle selection.
        if (Constant.Isnext)
        {
            BackStack.stack.Push(play);
            Play();

        }
        else
        {
            BackStack.stack.Push(play);
        }
        // Only a saved level above 1 replaces Constant.currentLevel. For example, if
        // totalEpisodeLevel were 5, a saved level of 7 would give NumberOfLeveUnlock = 7 % 5 = 2.
        if (PlayerPrefs.GetInt(Constant.level) > 1)
        {

            Constant.currentLevel = PlayerPrefs.GetInt(Constant.level);
            Constant.NumberOfLeveUnlock = PlayerPrefs.GetInt(Constant.level)%Constant.totalEpisodeLevel;

        }
        // Reaching level 10 counts as having every level. The level purchases write 10 or 13, so
        // after them this check hides the unlock-all and watch-video buttons and disables the
        // matching store button.
        if (Constant.currentLevel >= 10)
        {
            unlockAllEpisode.gameObject.SetActive(false);
            UnlockLevelWatchVideoButton.SetActive(false);
            StoreUnlockAllLevels.GetComponent<Button>().interactable = false;

        }

        if (PlayerPrefs.GetInt("RemoveAds", 0) == 1)
        {
            RemoveAds.GetComponent<Button>().interactable = false;
            StoreRemoveAds.GetComponent<Button>().interactable = false;
        }
        if (PlayerPrefs.GetInt("unlimitedhealth", 0) == 1)
        {
            unlimitedhealth_btn.GetComponent<Button>().interactable = false;
        }

        // Cars count as all unlocked only when all three car flags are 1. Only then are the
        // unlock-all-cars offers hidden.
        if (PlayerPrefs.GetInt("CarLock1", 0) == 1 && PlayerPrefs.GetInt("CarLock2", 0) == 1 && PlayerPrefs.GetInt("CarLock3", 0) == 1)
        {

            UnlockAllCars.SetActive(false);
            StoreUnlockAllCars.GetComponent<Button>().interactable = false;
        }
        // "Everything" means all three cars, ads removed and currentLevel at least 10. If any one
        // is missing, the upsell popup is scheduled 4 seconds after the scene starts.
        if (PlayerPrefs.GetInt("CarLock1", 0) == 1 && PlayerPrefs.GetInt("CarLock2", 0) == 1 && PlayerPrefs.GetInt("CarLock3", 0) == 1 && PlayerPrefs.GetInt("RemoveAds", 0) == 1 && Constant.currentLevel >= 10)
        {

            UnlockEverything.SetActive(false);
            StoreUnlockEveryting.GetComponent<Button>().interactable = false;
        }
        else
        {
            Invoke("popupUnlockEverything", 4);
        }
        if (PlayerPrefs.GetInt("RemoveAds", 0) == 1)
        {

            RemoveAds.GetComponent<Button>().interactable = false;

        }

        print("PlayerPrefs.GetInt, Constant.defaultPlayerCoins) mainmenu" + PlayerPrefs.GetInt("Coins", Constant.defaultPlayerCoins).ToString());
        // The coin balance reads from the "Coins" key and falls back to
        // Constant.defaultPlayerCoins when the key was never written.
        CoinsText.text = PlayerPrefs.GetInt("Coins", Constant.defaultPlayerCoins).ToString();

    }


    public void closeUnlockEverything()
    {
        unlockEverythingPopup.SetActive(false);
    }

    /// <summary>
    /// Shows the upsell only while vehicle selection is hidden. It does not check ownership, so it
    /// also appears when OnBackPressed calls it, whatever the player has bought.
    /// </summary>
    void popupUnlockEverything()
    {
        if (!VehicleSelection.activeSelf)
        {
            unlockEverythingPopup.SetActive(true);
        }

    }

    void showAds()
    {
        AdsUtility.showBanner();
    }

    private void OnApplicationQuit()
    {
    }
    /// <summary>
    /// Sets the bar's fill to the fraction reached, for example 30 / 120 = 0.25. A Maxvalue of 0
    /// makes the float division give Infinity or NaN rather than throw.
    /// </summary>
    private void FillerXP(Image Filler, float currentvalue, float Maxvalue)
    {
        Filler.fillAmount = currentvalue / Maxvalue;
    }

    void Update()
    {

		// In Unity the Android back button arrives as KeyCode.Escape. Here it shows the exit ad
		// and does not walk the back stack.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			AdsUtility.showExitAd();
		}

		
    }


    /// <summary>
    /// Opens vehicle selection first and then repeats Start's level read and level-10 check, so the
    /// unlock buttons match the saved level each time Play runs.
    /// </summary>
    public void Play() // Called on Play Button Pressed
    {
        LoadVehicleSelection();
        if (SoundManager != null)
        {
            SoundManager.GetComponent<SoundManager>().PlayMusic((int)global::SoundManager.AudioIndex.MainMenuMusic);
        }


        if (PlayerPrefs.GetInt(Constant.level) > 1)
        {

            Constant.currentLevel = PlayerPrefs.GetInt(Constant.level);
            Constant.NumberOfLeveUnlock = PlayerPrefs.GetInt(Constant.level) % Constant.totalEpisodeLevel;

        }
        if (Constant.currentLevel >= 10)
        {
           
            unlockAllEpisode.gameObject.SetActive(false);
            UnlockLevelWatchVideoButton.SetActive(false);
            StoreUnlockAllLevels.GetComponent<Button>().interactable = false;
        }

    }
    /// <summary>
    /// True swaps the menu for the store and refreshes the store's coin text. False restores the
    /// menu and refreshes the menu's coin text, so each label is current when it appears.
    /// </summary>
    public void ShowStore(bool flag)
    {
        if (flag)
        {
            mmStuff.SetActive(false);
            menuCanvas.SetActive(false);
            store.SetActive(true);
            StoreCash.text = PlayerPrefs.GetInt("Coins", Constant.defaultPlayerCoins).ToString();

        }
        else
        {
            mmStuff.SetActive(true);
            menuCanvas.SetActive(true);
            store.SetActive(false);
            PlayerCoinsMainmenu.text = PlayerPrefs.GetInt("Coins", Constant.defaultPlayerCoins).ToString();
        }

    }



    public void LoadVehicleSelection()
    {
        mmStuff.SetActive(false);
        menuCanvas.SetActive(false);
        VehicleSelection.SetActive(true);
    }

    /// <summary>
    /// Also hides carSelectionCanvas, which LoadVehicleSelection never shows, so a car screen
    /// opened from vehicle selection is closed too.
    /// </summary>
    public void UnLoadVehicleSelection()
    {
        AdsUtility.hideBigBanner();
        if (SoundManager != null)
        {
            SoundManager.GetComponent<SoundManager>().PlaySound((int)global::SoundManager.AudioIndex.ButtonClick);
        }
        mmStuff.SetActive(true);
        menuCanvas.SetActive(true);
        carSelectionCanvas.SetActive(false);
        VehicleSelection.SetActive(false);
    }

    /// <summary>
    /// Pushes Episode before showing it so OnBackPressed can later hide it and bring back the panel
    /// beneath.
    /// </summary>
    public void ShowLevelSelection() // Called on Select EPISODE Callback
    {
        
        AdsUtility.hideBigBanner();
        AdsUtility.showAd(false);
        if (SoundManager != null)
        {
            SoundManager.GetComponent<SoundManager>().PlaySound((int)global::SoundManager.AudioIndex.ButtonClick);
            
        }
        BackStack.stack.Push(Episode);
        Episode.SetActive(true);
        lvlSelectionCash.text = PlayerPrefs.GetInt("Coins", Constant.defaultPlayerCoins).ToString();
    }




    #region CLOSE_OR_OPEN_CALLBACKS

    public void CloseLevelUpDialog()
    {
        this.SoundManager.GetComponent<SoundManager>().PlaySound((int)global::SoundManager.AudioIndex.ButtonClick);
        LevelupDialog.SetActive(false);
    }


    #endregion

    #region EPISODE_LEVEL_OPENING_CALLBACKS

    /// <summary>
    /// Each episode button pushes its level panel and hides the episode list. A back press pops the
    /// level panel and reactivates Episode, which is then the top of the stack.
    /// </summary>
    public void OnEpisode1Click()
    {
        this.SoundManager.GetComponent<SoundManager>().PlaySound((int)global::SoundManager.AudioIndex.ButtonClick);
        BackStack.stack.Push(EpisodeLevel1);
        Episode.SetActive(false);
        EpisodeLevel1.SetActive(true);

    }
    public void OnEpisode2Click()
    {
        BackStack.stack.Push(EpisodeLevel2);
        this.SoundManager.GetComponent<SoundManager>().PlaySound((int)global::SoundManager.AudioIndex.ButtonClick);
        Episode.SetActive(false);
        EpisodeLevel2.SetActive(true);
    }
    public void OnEpisode3Click()
    {
        BackStack.stack.Push(EpisodeLevel3);
        this.SoundManager.GetComponent<SoundManager>().PlaySound((int)global::SoundManager.AudioIndex.ButtonClick);
        Episode.SetActive(false);
        EpisodeLevel3.SetActive(true);
    }

    #endregion

    /// <summary>
    /// Empties the back stack because the menu panels stop existing once the scene changes. It
    /// records the gameplay scene in CurrentScene and then loads the loading screen.
    /// </summary>
    public void loadGameplayScene() // Calledfrom External Button(PLAY) on MainMenu
    {
        BackStack.stack.Clear();
        Constant.Isnext = false;
        Constant.CurrentScene = Constant.GameplayScreen;
        Application.LoadLevel(Constant.LoadingScreen);

    }

    /// <summary>
    /// Example with the stack [play, Episode, EpisodeLevel1]: Pop removes EpisodeLevel1, two
    /// entries remain, EpisodeLevel1 is hidden and Episode is shown. Pressing back again leaves one
    /// entry, so the back button is hidden and play is shown. The method needs at least two
    /// entries, because Peek must still find one after Pop.
    /// </summary>
    public void OnBackPressed()
    {
        
        if (SoundManager)
        {
            SoundManager.GetComponent<SoundManager>().PlaySound((int)global::SoundManager.AudioIndex.ButtonClick);
        }

        if (Constant.Isnext)
        {
            Constant.Isnext = false;
            AdsUtility.showAd(false);
        }

        GameObject obj = BackStack.stack.Pop();
        if (BackStack.stack.Count == 1)
        {
            backButton.SetActive(false);
            AdsUtility.showAd(false);
        }
        obj.SetActive(false);
        BackStack.stack.Peek().SetActive(true);
        popupUnlockEverything();
    }

    /// <summary>
    /// The stored sound flag being false goes with the ON icon and true with the OFF icon;
    /// OnSettingPresssed uses the same pairing. Each press flips the flag and swaps the icons.
    /// </summary>
    public void OnSoundPressed()
    {
        if (SoundManager)
        {
            SoundManager.GetComponent<SoundManager>().PlaySound((int)global::SoundManager.AudioIndex.ButtonClick);
        }
        if (!Constant.GetSoundStatus())
        {
            CustomAnalytics.logDesignEvent("Setting_Sounds_OFF");
            SoundOff.SetActive(true);
            SoundON.SetActive(false);
            Constant.SetSoundStatus(true);
            SoundManager.GetComponent<SoundManager>().PlaySound((int)global::SoundManager.AudioIndex.Car);
            SoundManager.GetComponent<SoundManager>().PlaySound((int)global::SoundManager.AudioIndex.CarCrash);

        }
        else
        {
            CustomAnalytics.logDesignEvent("Setting_Sounds_ON");
            SoundOff.SetActive(false);
            SoundON.SetActive(true);
            Constant.SetSoundStatus(false);
        }
    }
    /// <summary>
    /// Uses the same pairing for music as the sound toggle. It also stops or restarts the MenuMusic
    /// AudioSource directly, so the change is heard at once.
    /// </summary>
    public void OnMusicPressed()
    {

        if (!Constant.GetMusicStatus())
        {
            CustomAnalytics.logDesignEvent("Setting:Music:OFF");

            MusicOFF.SetActive(true);
            MusicON.SetActive(false);
            Constant.SetMusicStatus(true);
            MenuMusic.GetComponent<AudioSource>().Stop();
        }
        else
        {
            CustomAnalytics.logDesignEvent("Setting_Music_ON");
            MusicOFF.SetActive(false);
            MusicON.SetActive(true);
            Constant.SetMusicStatus(false);
            MenuMusic.GetComponent<AudioSource>().Play();
        }

    }


    /// <summary>
    /// Closes the rate panel, restores the play panel that RateUsPressed hid, and opens the store
    /// page in the platform browser.
    /// </summary>
    public void RateUs()
    {
        CustomAnalytics.logDesignEvent("RateUS_MENU_YES");

        rateUs.SetActive(false);
        if (SoundManager)
        {
            SoundManager.GetComponent<SoundManager>().PlaySound((int)global::SoundManager.AudioIndex.ButtonClick);
        }
        play.SetActive(true);
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.game");
    }
    /// <summary>
    /// Closes the rate panel and restores play without opening any link. It logs the "no" answer.
    /// </summary>
    public void RateUsLater()
    {
        Debug.Log("InApp: PurchaseSuccessful was called");
        CustomAnalytics.logDesignEvent("RateUS_MENU_NO");

        if (SoundManager)
        {
            SoundManager.GetComponent<SoundManager>().PlaySound((int)global::SoundManager.AudioIndex.ButtonClick);
        }
        play.SetActive(true);
        rateUs.SetActive(false);

    }
    public void OnRateUSButtonPressed()
    {

     
        rateUs.SetActive(true);
        if (SoundManager)
        {
            SoundManager.GetComponent<SoundManager>().PlaySound((int)global::SoundManager.AudioIndex.ButtonClick);
        }
    }

    /// <summary>
    /// SettingUp and SettingDown are mutually exclusive toggles. Expanding shows SettingBG and
    /// leaves only the collapse button visible, and OnSettingDownPressed reverses all three.
    /// </summary>
    public void OnSettingUpPressed()
    {
        SettingBG.SetActive(true);
        SettingUp.SetActive(false);
        SettingDown.SetActive(true);
    }
    public void OnSettingDownPressed()
    {
        this.SoundManager.GetComponent<SoundManager>().PlaySound((int)global::SoundManager.AudioIndex.ButtonClick);
        SettingBG.SetActive(false);
        SettingUp.SetActive(true);
        SettingDown.SetActive(false);
    }

    public void OnRemoveAdsPressed()
    {
        CustomAnalytics.logDesignEvent("RemoveAds_Selected");
        this.SoundManager.GetComponent<SoundManager>().PlaySound((int)global::SoundManager.AudioIndex.ButtonClick);
    }

    /// <summary>
    /// Passes this script as the listener, so a finished video arrives at RewardedVideoComplete.
    /// </summary>
    public void showRewardedVideo()
    {
        AdsUtility.showRewardedVideo(this);
    }

    #region Setting
    /// <summary>
    /// Sets the sound and music icons from the stored flags before anything else, so the panel
    /// opens showing the current state rather than the last icons left active.
    /// </summary>
    public void OnSettingPresssed()
    {
        CustomAnalytics.logDesignEvent("Setting_Sounds_Music");

        Setting.SetActive(true);
        if (!Constant.GetSoundStatus())
        {
            SoundOff.SetActive(false);
            SoundON.SetActive(true);
        }
        else
        {
            SoundOff.SetActive(true);
            SoundON.SetActive(false);
        }
        if (!Constant.GetMusicStatus())
        {
            MusicOFF.SetActive(false);
            MusicON.SetActive(true);
        }
        else
        {
            MusicOFF.SetActive(true);
            MusicON.SetActive(false);
        }
        OnSettingUpPressed();

    }
    /// <summary>
    /// Hides play while the rate panel is up. RateUs and RateUsLater each restore it.
    /// </summary>
    public void RateUsPressed()
    {
        CustomAnalytics.logDesignEvent("RateUS_Button");

        if (SoundManager)
        {
            SoundManager.GetComponent<SoundManager>().PlaySound((int)global::SoundManager.AudioIndex.ButtonClick);
        }

        
        rateUs.SetActive(true);
        play.SetActive(false);
        OnSettingUpPressed();
    }
    public void MoregamesPressed()
    {
        CustomAnalytics.logDesignEvent("MoreGames");

        if (SoundManager)
        {
            SoundManager.GetComponent<SoundManager>().PlaySound((int)global::SoundManager.AudioIndex.ButtonClick);
        }
        Application.OpenURL(Constant.More_App_URL);
    }
    public void OnSettingBackPressed()
    {
        CustomAnalytics.logDesignEvent("Setting_Closed");
        if (SoundManager)
        {
            SoundManager.GetComponent<SoundManager>().PlaySound((int)global::SoundManager.AudioIndex.ButtonClick);
        }
        Setting.SetActive(false);
    }

    #endregion

    /// <summary>
    /// Acts only while the "ChartBoastPart" key is 1. It flips "MM_Ad_Call" between 0 and 1 on each
    /// call and resets "ChartBoastPart" to 0, so one set of the flag yields one ad.
    /// </summary>
    void showAdsOnSomeEvent()
    {
        if (PlayerPrefs.GetInt("ChartBoastPart") == 1)
        {
            if (PlayerPrefs.GetInt("MM_Ad_Call") == 0)
            {
                AdsUtility.showAd(false);
                Debug.Log("MM AD HZ");
                PlayerPrefs.SetInt("MM_Ad_Call", 1);
            }
            else
            {
                AdsUtility.showAd(false);
                Debug.Log("MM AD Unity");
                PlayerPrefs.SetInt("MM_Ad_Call", 0);
            }
            PlayerPrefs.SetInt("ChartBoastPart", 0);
        }
    }
    /// <summary>
    /// Calls OnBackPressed to pop the panel that asked for the unlock, then stores the callback.
    /// UnlockNextLevel must not run before this, or invoking the null LevelUnlock throws a
    /// NullReferenceException.
    /// </summary>
    public void ShowNextLevelUnlockDialog(Action UnlockLevel)
    {
        this.SoundManager.GetComponent<SoundManager>().PlaySound((int)global::SoundManager.AudioIndex.ButtonClick);
        UnlockDialog.SetActive(true);
        OnBackPressed();    
        LevelUnlock = UnlockLevel;
    }

    public void OnInAppBackPressed()
    {
        this.SoundManager.GetComponent<SoundManager>().PlaySound((int)global::SoundManager.AudioIndex.ButtonClick);
        InAppsScreen.SetActive(false);

    }

    public void OnInAppPressed()
    {
        this.SoundManager.GetComponent<SoundManager>().PlaySound((int)global::SoundManager.AudioIndex.ButtonClick);
        InAppsScreen.SetActive(true);
    }



    /// <summary>
    /// Saves currentLevel + 1 before incrementing, so PlayerPrefs and the static match. For
    /// example, 4 becomes 5 in both before the stored callback runs.
    /// </summary>
    public void UnlockNextLevel()
    {
        this.SoundManager.GetComponent<SoundManager>().PlaySound((int)global::SoundManager.AudioIndex.ButtonClick);
        UnlockDialog.SetActive(false);
        PlayerPrefs.SetInt(Constant.level, Constant.currentLevel + 1);
        Constant.currentLevel++;
        LevelUnlock();
        Constant.IsNeXtLevelUnlock = true;
    }


    #region "InApps Calling"
    /// <summary>
    /// Builds the SKU as Package_Name + "." + inappID. PurchaseSuccessful and PurchaseFailed
    /// compare against ids built the same way, so inappID must equal the matching Constant value.
    /// </summary>
    public void buyItem(string inappID)
    {
        if (SoundManager)
        {
            SoundManager.GetComponent<SoundManager>().PlaySound((int)global::SoundManager.AudioIndex.ButtonClick);
        }
        CustomAnalytics.logDesignEvent("InApp_Selected" + inappID);
        GSSInAppPurchases.PurchaseItem(Constant.Package_Name + "." + inappID, this);
    }

    /// <summary>
    /// Each branch matches one SKU, and a SKU that matches none is ignored. Several branches
    /// disable the RemoveAds button as well as their own.
    /// </summary>
    public void PurchaseSuccessful(string sku)
    {
        Debug.Log("InApp:PurchaseSuccessful was called");
        if (sku.Equals(Constant.Package_Name + "." + Constant.RemoveAds))
        {
            AdsUtility.removeAds();
            CustomAnalytics.logDesignEvent("InApp_AdsRemoved_successfully:");
            Debug.Log("InApp: Ads Removed successfully");
            RemoveAds.GetComponent<Button>().interactable = false;
            // Reloads the home screen so Start runs again and rereads the prefs.
            // Application.LoadLevel does not end this method, so statements placed after it in a
            // branch still execute.
            Application.LoadLevel(Constant.HomeScreen);
        }
        else if (sku.Equals(Constant.Package_Name + "." + Constant.Unlocklevels))
        {
            unlockAllEpisode.gameObject.SetActive(false);
            UnlockLevelWatchVideoButton.SetActive(false);
            // Saves 13 and flushes it before the reload. The next Start then sets currentLevel to
            // 13, which passes the level-10 check and hides the unlock-all buttons.
            PlayerPrefs.SetInt(Constant.level, 13);
            PlayerPrefs.Save();
            BackStack.stack.Clear();
            CustomAnalytics.logDesignEvent("InApp_UnlockAllLevels_successfully");
            Debug.Log("InApp: Unlock All Levels successfully");
            Application.LoadLevel(Constant.HomeScreen);
            AdsUtility.removeAds();
            RemoveAds.GetComponent<Button>().interactable = false;
        }
        else if (sku.Equals(Constant.Package_Name + "." + Constant.UnlockCars))
        {
            PlayerPrefs.SetInt("CarLock1", 1);
            PlayerPrefs.SetInt("CarLock2", 1);
            PlayerPrefs.SetInt("CarLock3", 1);
            AdsUtility.showAd(false);
            RemoveAds.GetComponent<Button>().interactable = false;
        }
        else if (sku.Equals(Constant.Package_Name + "." + Constant.unlimitedhealth))
        {
            unlimitedhealth_btn.GetComponent<Button>().interactable = false;

            PlayerPrefs.SetInt("unlimitedhealth", 1);
            CustomAnalytics.logDesignEvent("unlimited health inapp purchased successfully");
        }
        else if (sku.Equals(Constant.Package_Name + "." + Constant.UnlockEverything))
        {
            PlayerPrefs.SetInt("CarLock1", 1);
            PlayerPrefs.SetInt("CarLock2", 1);
            PlayerPrefs.SetInt("CarLock3", 1);
            UnlockAllCars.SetActive(false);
            unlockEverythingPopup.SetActive(false);
            unlockAllEpisode.gameObject.SetActive(false);
            // Sets both the static and the saved level to 10, so this session and every later
            // Start pass the level-10 check. It also disables all store offers at once.
            Constant.currentLevel = 10;
            StoreUnlockAllCars.GetComponent<Button>().interactable = false;
            StoreUnlockAllLevels.GetComponent<Button>().interactable = false;
            StoreRemoveAds.GetComponent<Button>().interactable = false;
            StoreUnlockEveryting.GetComponent<Button>().interactable = false;
            unlimitedhealth_btn.GetComponent<Button>().interactable = false;
            PlayerPrefs.SetInt(Constant.level, 10);
            AdsUtility.removeAds();
            RemoveAds.GetComponent<Button>().interactable = false;

            UnlockEverything.SetActive(false);
            CustomAnalytics.logDesignEvent("InApp_UnlockEverything_successfully");
        }
        else if (sku.Equals(Constant.Package_Name + "." + Constant.Coins5000))
        {
            // Adds to the current balance, or to the default when no balance was saved. For
            // example, 200 becomes 5200, and both coin labels are refreshed from the new value.
            PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins", Constant.defaultPlayerCoins) + 5000);
            UpdateCoins(PlayerCoinsMainmenu);
            UpdateCoins(StoreCash);
            CustomAnalytics.logDesignEvent("InApp_Coins5000_successfully");
            AdsUtility.showAd(false);
            RemoveAds.GetComponent<Button>().interactable = false;
        }

        else if (sku.Equals(Constant.Package_Name + "." + Constant.Coins6000))
        {
            PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins", Constant.defaultPlayerCoins) + 6000);
            UpdateCoins(PlayerCoinsMainmenu);
            UpdateCoins(StoreCash);
            CustomAnalytics.logDesignEvent("InApp_Coins6000_successfully");
            AdsUtility.showAd(false);
            RemoveAds.GetComponent<Button>().interactable = false;
        }

        else if (sku.Equals(Constant.Package_Name + "." + Constant.Coins10000))
        {

            PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins", Constant.defaultPlayerCoins) + 10000);
            UpdateCoins(PlayerCoinsMainmenu);
            UpdateCoins(StoreCash);
            CustomAnalytics.logDesignEvent("InApp_Coins10000_successfully");
            AdsUtility.showAd(false);
            RemoveAds.GetComponent<Button>().interactable = false;

        }

	}

    /// <summary>
    /// Writes the same unlocks as the UnlockEverything purchase branch, plus a fourth car flag,
    /// without going through a purchase.
    /// </summary>
    public void opengame()
    {
        PlayerPrefs.SetInt("CarLock1", 1);
        PlayerPrefs.SetInt("CarLock2", 1);
        PlayerPrefs.SetInt("CarLock3", 1);
        PlayerPrefs.SetInt("CarLock4", 1);
        UnlockAllCars.SetActive(false);
        unlockEverythingPopup.SetActive(false);
        unlockAllEpisode.gameObject.SetActive(false);
        Constant.currentLevel = 10;
        StoreUnlockAllCars.GetComponent<Button>().interactable = false;
        StoreUnlockAllLevels.GetComponent<Button>().interactable = false;
        StoreRemoveAds.GetComponent<Button>().interactable = false;
        StoreUnlockEveryting.GetComponent<Button>().interactable = false;
        unlimitedhealth_btn.GetComponent<Button>().interactable = false;
        PlayerPrefs.SetInt(Constant.level, 10);
        AdsUtility.removeAds();
        RemoveAds.GetComponent<Button>().interactable = false;

        UnlockEverything.SetActive(false);
        CustomAnalytics.logDesignEvent("InApp_UnlockEverything_successfully");
    }


    /// <summary>
    /// Reads "Coins" with no fallback, so it shows 0 if the key was never written. The purchase
    /// branches write the key just before calling it.
    /// </summary>
    void UpdateCoins(Text obj)
    {
        obj.text = PlayerPrefs.GetInt("Coins").ToString();
    }
    void SaveCoins(int coins)
    {
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Only logs the failure. No prefs, buttons or coins change, and an unmatched SKU is ignored.
    /// </summary>
    public void PurchaseFailed(string sku)
    {
        if (sku.Equals(Constant.Package_Name + "." + Constant.RemoveAds))
        {
            CustomAnalytics.logDesignEvent("InApp_AdsRemoved_failed");
            Debug.Log("InApp: Ads Removed Failed");
        }
        else if (sku.Equals(Constant.Package_Name + "." + Constant.Unlocklevels))
        {
            CustomAnalytics.logDesignEvent("InApp_UnlockAllLevels_failed");
            Debug.Log("InApp: Unlock All Levels failed");
        }
        else if (sku.Equals(Constant.Package_Name + "." + Constant.UnlockCars))
        {
            CustomAnalytics.logDesignEvent("InApp_UnlockAllCars_failed");
            Debug.Log("InApp: InApp_UnlockAllCars_failed failed");
        }
        else if (sku.Equals(Constant.Package_Name + "." + Constant.UnlockEverything))
        {
            CustomAnalytics.logDesignEvent("InApp_UnlockEverything_failed");
            Debug.Log("InApp: InApp_UnlockEverything_failed");
        }
        else if (sku.Equals(Constant.Package_Name + "." + Constant.Coins5000))
        {
            CustomAnalytics.logDesignEvent("InApp_5000coins_failed");
            Debug.Log("InApp: InApp_5000coins_failed");
        }

        else if (sku.Equals(Constant.Package_Name + "." + Constant.Coins6000))
        {
            CustomAnalytics.logDesignEvent("InApp_6000coins_failed");
            Debug.Log("InApp: InApp_5000coins_failed");
        }

        else if (sku.Equals(Constant.Package_Name + "." + Constant.Coins10000))
        {

            CustomAnalytics.logDesignEvent("InApp_10000coins_failed");

        }
        else if (sku.Equals(Constant.Package_Name + "." + Constant.unlimitedhealth))
        {
            CustomAnalytics.logDesignEvent("InApp_Unlimitedhealth_failed");
        }

	}
    #endregion

    /// <summary>
    /// Adds 1000 coins to the saved balance immediately. Only the store's coin text is refreshed,
    /// and only after the animation ends.
    /// </summary>
    public void RewardedVideoComplete()
    {
        PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins", Constant.defaultPlayerCoins) + 1000);
        StartCoroutine(AddCashAnimation());
    }

    /// <summary>
    /// Shows the cash animation for 1.5 seconds of scaled time, then updates StoreCash and hides
    /// the animation. Deactivating this object mid-wait stops the coroutine, which leaves the
    /// animation showing.
    /// </summary>
    IEnumerator AddCashAnimation()
    {
        cashAnimation.SetActive(true);
        yield return new WaitForSeconds(1.5f);
        StoreCash.text = PlayerPrefs.GetInt("Coins", Constant.defaultPlayerCoins).ToString();
        cashAnimation.SetActive(false);
    }

}
