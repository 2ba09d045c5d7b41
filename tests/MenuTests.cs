/*
 * Drives the game's start-up, main menu, store, settings, truck and level selection, sound manager
 * and menu camera through typed player lines, then checks the scene objects, player prefs and
 * printed output. Each test calls Play.Start, which resets the static state of Constant and
 * BackStack, turns purchases back to unpaid and boots the game, then adds more lines with
 * Play.Then. Then fails the test if any script logged an error, so every step also checks that no
 * script threw. Shown is true only for objects that GameObject.Find can reach, which means active
 * ones.
 */
using UnityEngine;
using Xunit;
using static Play;

/// <summary>
/// The tests share static game state and PlayerPrefs, so they rely on the assembly-wide setting in
/// Play.cs that runs them one at a time.
/// </summary>
public class MenuTests
{
	[Fact]
	public void StartUpPlaysTheMovieAndOpensTheMenuKeepingStateAndSound ()
	{
		// On a fresh install the stored level starts at 1, and start-up lands on MainMenu after
		// the movie is printed.
		string printed = Start ();
		Assert.Contains ("movie: Vital.mp4", printed);
		Assert.Equal ("MainMenu", Application.loadedLevelName);
		Assert.Equal (1, Pref ("Level"));
		// The Sound-tagged object has to survive the load of GamePlay, which happens within the
		// 1.5 second wait.
		Then ("MainMenu loadGameplayScene", "wait 1.5");
		Assert.Equal ("GamePlay", Application.loadedLevelName);
		Assert.True (Shown ("GameState"));
		Assert.NotNull (GameObject.FindGameObjectWithTag ("Sound"));
	}

	[Fact]
	public void MainMenuShowsCoinsThenBannerThenPopupAndEscapeAsksForTheExitAd ()
	{
		Start ();
		Assert.Equal ("4000", Text ("CoinsText"));
		// The banner ad appears by 1 second, and the unlock popup appears only between 1 and 4
		// seconds.
		Assert.Contains ("ad: banner", Then ("wait 1"));
		Assert.False (Shown ("unlockEverythingPopup"));
		Then ("wait 3");
		Assert.True (Shown ("unlockEverythingPopup"));
		Assert.Contains ("ad: exit", Then ("key Escape"));
	}

	[Fact]
	public void WhenEverythingIsBoughtTheMenuOffersNoneOfIt ()
	{
		Start ();
		// This has to be set after Start, because Start puts paid back to false.
		GSSInAppPurchases.paid = true;
		Then ("MainMenu buyItem unlockeverything", "MainMenu buyItem removeads", "wait 5");
		Assert.False (Shown ("unlockEverythingPopup"));
		Assert.False (Shown ("UnlockEverything"));
		Assert.False (Interactable ("StoreUnlockEveryting"));
		Assert.False (Interactable ("StoreRemoveAds"));
		Assert.False (Interactable ("RemoveAds"));
		Assert.False (Interactable ("StoreUnlockAllLevels"));
	}

	[Fact]
	public void SettingsShowAndFlipTheStoredSoundAndMusic ()
	{
		Start ("MainMenu OnSettingPresssed");
		Assert.True (Shown ("Setting") && Shown ("SoundON") && Shown ("MusicON") && Shown ("SettingBG"));
		Assert.False (Shown ("SoundOff") || Shown ("MusicOFF"));
		Then ("MainMenu OnSoundPressed");
		Assert.True (Shown ("SoundOff") && !Shown ("SoundON"));
		// With sound off, PlaySound prints no "plays" line even a second later. Pressing the sound
		// button again restores it.
		Assert.DoesNotContain ("plays", Then ("SoundManager PlaySound 0", "wait 1"));
		Then ("MainMenu OnSoundPressed");
		Assert.Contains ("plays buttonClickSound", Then ("SoundManager PlaySound 0"));
		Then ("MainMenu OnMusicPressed");
		Assert.True (Shown ("MusicOFF"));
		Assert.False (Get<AudioSource> ("MenuMusic").isPlaying);
		Then ("MainMenu OnMusicPressed");
		Assert.True (Get<AudioSource> ("MenuMusic").isPlaying);
		Then ("MainMenu OnSettingDownPressed");
		Assert.False (Shown ("SettingBG"));
		Then ("MainMenu OnSettingUpPressed");
		Assert.True (Shown ("SettingBG"));
		Then ("MainMenu OnSettingBackPressed");
		Assert.False (Shown ("Setting"));
	}

	[Fact]
	public void RateUsOpensTheStorePageAndMoreGamesTheDeveloperPage ()
	{
		Start ("MainMenu RateUsPressed");
		Assert.True (Shown ("rateUs"));
		Assert.False (Shown ("play"));
		Assert.Contains ("open URL: https://play.google.com/store/apps/details?id=com.example.game", Then ("MainMenu RateUs"));
		Assert.False (Shown ("rateUs"));
		Then ("MainMenu OnRateUSButtonPressed");
		Assert.True (Shown ("rateUs"));
		Then ("MainMenu RateUsLater");
		Assert.False (Shown ("rateUs"));
		Assert.Contains ("open URL: " + Constant.More_App_URL, Then ("MainMenu MoregamesPressed"));
	}

	[Fact]
	public void StoreShowsTheCoinsAndItsInAppScreen ()
	{
		// The opening coin count of 4000 is Constant.defaultPlayerCoins, as the unpaid test reads
		// it.
		Start ("MainMenu ShowStore true");
		Assert.True (Shown ("store"));
		Assert.False (Shown ("menuCanvas"));
		Assert.Equal ("4000", Text ("StoreCash"));
		Then ("MainMenu OnInAppPressed");
		Assert.True (Shown ("InAppsScreen"));
		Then ("MainMenu OnInAppBackPressed", "MainMenu ShowStore false");
		Assert.False (Shown ("InAppsScreen") || Shown ("store"));
		Assert.True (Shown ("menuCanvas"));
		Assert.Equal ("4000", Text ("PlayerCoinsMainmenu"));
	}

	[Fact]
	public void UnpaidPurchaseFailsAndGivesNothing ()
	{
		// paid is still false here, so both the coin purchase and the all-trucks unlock fail, and
		// the coins and CarLock7 stay as they were.
		string printed = Start ("MainMenu buyItem coins5000", "MainMenu Play", "VehicleSelection unlockAllTrucks");
		Assert.Contains ("billing: " + Constant.Package_Name + ".coins5000 unpaid", printed);
		Assert.Contains ("analytics: InApp_5000coins_failed", printed);
		Assert.Equal (4000, PlayerPrefs.GetInt ("Coins", Constant.defaultPlayerCoins));
		Assert.Equal (0, Pref ("CarLock7"));
	}

	[Fact]
	public void PaidPurchasesGiveWhatWasBought ()
	{
		Start ();
		GSSInAppPurchases.paid = true;
		Then ("MainMenu ShowStore true", "MainMenu buyItem coins10000");
		// 4000 starting coins plus the 10000 bought gives 14000. The store text is refreshed at
		// once.
		Assert.Equal (14000, Pref ("Coins"));
		Assert.Equal ("14000", Text ("StoreCash"));
		Then ("MainMenu buyItem unlimitedhealth", "MainMenu buyItem unlockallcars");
		Assert.Equal (1, Pref ("unlimitedhealth"));
		Assert.False (Interactable ("unlimitedhealth_btn"));
		Assert.Equal (1, Pref ("CarLock3"));
		Then ("MainMenu buyItem unlocklevels", "wait 0.1");
		// After the short wait, the level unlock sets both the stored level and
		// Constant.currentLevel to 13, the last level.
		Assert.Equal (13, Pref ("Level"));
		Assert.Equal (13, Constant.currentLevel);
		Then ("MainMenu Play", "VehicleSelection unlockAllTrucks");
		Assert.Equal (1, Pref ("CarLock7"));
		Assert.False (Shown ("UnlockAllTrucks"));
	}

	[Fact]
	public void OpenGameUnlocksEverythingWithoutBuying ()
	{
		Start ("MainMenu opengame");
		Assert.Equal (10, Pref ("Level"));
		Assert.Equal (1, Pref ("CarLock4"));
		Assert.False (Shown ("UnlockEverything"));
	}

	[Fact]
	public void RewardedVideosGiveCoins ()
	{
		Start ("MainMenu showRewardedVideo");
		// One rewarded video in the menu takes coins from 4000 to 5000. The truck selection's
		// rewarded video then shows 5350.
		Assert.Equal (5000, Pref ("Coins"));
		Assert.True (Shown ("cashAnimation"));
		Then ("wait 1.5");
		Assert.False (Shown ("cashAnimation"));
		Assert.Equal ("5000", Text ("StoreCash"));
		Then ("MainMenu Play", "VehicleSelection ShowRewardedVideoToEarnCoins");
		Assert.Equal ("5350", Text ("EarnedCoinsText"));
	}

	[Fact]
	public void TruckSelectionWalksShowsPricesAndUnlocks ()
	{
		Start ("MainMenu Play", "VehicleSelection BackButton");
		Assert.Equal ("4000", Text ("EarnedCoinsText"));
		Then ("MainMenu Play");
		Assert.True (Shown ("Truck0") && Shown ("goButton"));
		// The first truck's acceleration bar is filled to 0.3, compared to three decimals.
		Assert.Equal (0.3f, Get<UnityEngine.UI.Image> ("acclFiller").fillAmount, 3);
		Then ("VehicleSelection moveRight");
		Assert.True (Shown ("Truck1") && !Shown ("Truck0"));
		Assert.Equal ("1500", Text ("Price"));
		Assert.False (Shown ("goButton"));
		Assert.True (Shown ("UnlockThisCarButton"));
		Then ("VehicleSelection UnlockThisTruck");
		// Truck 1 costs 1500, so 4000 drops to 2500. It is unlocked and becomes the selected car.
		Assert.Equal (2500, Pref ("Coins"));
		Assert.Equal (1, Pref ("CarLock1"));
		Assert.Equal (1, Pref (Constant.SelectedCar));
		Assert.True (Shown ("goButton"));
		// Two more steps right reach truck 3, which 2500 coins cannot buy, so LessCash shows and
		// CarLock3 stays 0.
		Then ("VehicleSelection moveRight", "VehicleSelection moveRight", "VehicleSelection UnlockThisTruck");
		Assert.True (Shown ("LessCash"));
		Assert.Equal (0, Pref ("CarLock3"));
		Then ("VehicleSelection moveLeft", "VehicleSelection moveLeft");
		Assert.True (Shown ("Truck1") && Shown ("goButton"));
		Assert.Equal (1, Pref (Constant.SelectedCar));
		Then ("VehicleSelection BackButton");
		Assert.Equal ("2500", Text ("EarnedCoinsText"));
		Then ("MainMenu UnLoadVehicleSelection");
		Assert.False (Shown ("VehicleSelection"));
		Assert.True (Shown ("menuCanvas"));
		// Home takes about a second to return to the menu, and it logs the MainMenu analytics
		// event on the way.
		string printed = Then ("MainMenu Play", "VehicleSelection Home", "wait 1.2");
		Assert.DoesNotContain ("error", printed);
		Assert.Contains ("analytics: MainMenu", printed);
		Assert.True (Shown ("menuCanvas") && !Shown ("VehicleSelection"));
	}

	[Fact]
	public void GoingOnSpawnsTheTruckThatWasUnlocked ()
	{
		Start ("MainMenu Play", "VehicleSelection moveRight", "VehicleSelection UnlockThisTruck", "VehicleSelection NowLoadLevel");
		Assert.Equal ("Loading", Application.loadedLevelName);
		Then ("wait 1.1");
		// After the Loading scene, the spawned truck is PlayerTruck1, the one unlocked and
		// selected above.
		Assert.True (Shown ("PlayerTruck1"));
	}

	[Fact]
	public void LevelSelectionShowsProgressAndWalksBack ()
	{
		Start ("MainMenu ShowLevelSelection");
		Assert.True (Shown ("Episode"));
		Assert.Equal ("4000", Text ("lvlSelectionCash"));
		Then ("MainMenu OnEpisode1Click");
		Assert.True (Shown ("EpisodeLevel1") && !Shown ("Episode"));
		Assert.True (Interactable ("Level1"));
		Assert.False (Interactable ("Level2"));
		Assert.False (Shown ("Lock1"));
		Assert.True (Shown ("Lock2"));
		// A level button that is not interactable prints a message instead of starting the level.
		Assert.Contains ("Level2 is not interactable", Then ("Level2 OnPlayPressed"));
		// Interactability follows Constant.currentLevel once the episode refreshes, without any
		// change to the stored pref.
		Constant.currentLevel = 2;
		Then ("EpisodeLevel1 RefreshLevelIntractability");
		Assert.True (Interactable ("Level2"));
		Then ("MainMenu OnBackPressed");
		Assert.True (Shown ("Episode") && !Shown ("EpisodeLevel1"));
		Then ("MainMenu OnEpisode2Click");
		Assert.True (Shown ("Lock11") && Shown ("Lock12") && Shown ("Lock13") && !Shown ("Level14"));
		Assert.False (Interactable ("Level11") || Interactable ("Level12") || Interactable ("Level13"));
		Then ("MainMenu OnBackPressed", "MainMenu OnEpisode3Click");
		Assert.Equal (0, Find ("EpisodeLevel3").transform.childCount);
		Then ("MainMenu OnBackPressed", "MainMenu OnBackPressed");
		Assert.False (Shown ("Episode"));
		Assert.True (Shown ("play"));
	}

	[Fact]
	public void OnlyTheNextLevelsLockUnlocksItUpToTheLastLevel ()
	{
		// Lock3 is pressed first to show that only the lock of the next level, here Lock2, opens
		// the dialog.
		Start ("MainMenu ShowLevelSelection", "MainMenu OnEpisode1Click", "Lock3 OnLockedPressed");
		Assert.False (Shown ("UnlockDialog"));
		Then ("Lock2 OnLockedPressed");
		Assert.True (Shown ("UnlockDialog"));
		Then ("MainMenu UnlockNextLevel");
		Assert.Equal (2, Pref ("Level"));
		Assert.False (Shown ("UnlockDialog"));
		Then ("MainMenu OnEpisode1Click");
		Assert.False (Shown ("Lock2"));
		Assert.True (Shown ("Lock3"));
		for (int level = 3; level <= 13; level++) {
			// The overlay is kept before unlocking, because once it is hidden Find can no longer
			// reach it, but the held reference can still be checked.
			GameObject overlay = Find ("Lock" + level);
			Then ("Lock" + level + " OnLockedPressed");
			Assert.True (Shown ("UnlockDialog"));
			// The reopened episode is the one holding the next lock: level 9 reopens episode 1 for
			// Lock10, and level 10 opens episode 2 for Lock11.
			Then ("MainMenu UnlockNextLevel", "MainMenu OnEpisode" + (level < 10 ? 1 : 2) + "Click");
			Assert.False (overlay.activeSelf);
		}
		Assert.Equal (13, Pref ("Level"));
		Assert.False (Shown ("Lock14") || Shown ("Level14"));
	}

	[Fact]
	public void SoundManagerPlaysEachIdsClipOnItsSourceAndStoresItsFlags ()
	{
		// Sound id 41 plays its clip only after a delay. The clip is not yet Drinking at 1 second,
		// but it is by 2.1 seconds.
		Start ("SoundManager PlaySound 41", "wait 1");
		var source = Get<AudioSource> ("SoundAudioSource");
		Assert.NotEqual ("Drinking", source.clip?.name);
		Then ("wait 1.1");
		Assert.Equal ("Drinking", source.clip.name);
		Then ("SoundManager PlaySound 6");
		Assert.Equal ("DogRunningSound", source.clip.name);
		Assert.True (source.loop);
		Assert.Equal (0.6f, source.volume);
		Then ("SoundManager PlayMusic 1");
		Assert.Equal ("gamePlayMusic", Get<AudioSource> ("MusicAudioSource").clip.name);
		Then ("SoundManager StopMusic", "SoundManager StopSound");
		// Stopping stores a flag of 1 and starting stores 0, so after both starts the two flags
		// add up to 0.
		Assert.Equal (1, Pref ("MusicStatus"));
		Assert.Equal (1, Pref ("SoundStatus"));
		Then ("SoundManager StartMusic", "SoundManager StartSound");
		Assert.Equal (0, Pref ("MusicStatus") + Pref ("SoundStatus"));
		Assert.True (Get<AudioSource> ("MusicAudioSource").isPlaying);
	}

	[Fact]
	public void MenuCameraFollowsAndSwitchesAndACrashTurnsItToTheShowcase ()
	{
		Start ("wait 1");
		var camera = Get<SmoothFollowMainMenu> ("MenuCamera");
		// The camera's x is compared rounded to whole units. It sits near -6 at 1 second and near
		// 6 five seconds later.
		Assert.Equal (-6, camera.transform.position.x, 0);
		Then ("wait 5");
		Assert.Equal (6, camera.transform.position.x, 0);
		float turn = Find ("Showcase").transform.eulerAngles.y;
		// A crash between the two menu cars turns off both AI controllers and lowers the minimum
		// engine pitch.
		Then ("hit MenuCar1 MenuCar2 10");
		Assert.False (Get<RCC_AICarController> ("MenuCar1").enabled || Get<RCC_AICarController> ("MenuCar2").enabled);
		Assert.Equal (0.35f, Get<RCC_CarControllerV3> ("MenuCar1").minEngineSoundPitch);
		Then ("wait 3");
		Assert.Equal ("Showcase", camera.target [0].name);
		// The showcase should have turned by 20 × 3.05, or 61 degrees, give or take 1 degree.
		Assert.Equal (turn + 20 * 3.05f, Find ("Showcase").transform.eulerAngles.y, 1.0);
	}
}
