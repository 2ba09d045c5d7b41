/*
 * Splash creates the objects made once at start: the splash video, game state, sound manager and
 * store. Each of the store's eight SKU constants becomes an item ID of the form Package_Name, a
 * dot, then the SKU. MainMenu builds the menu with eight selectable trucks, whose prices and stats
 * are listed by index. It adds three episode panels from Episode and two MenuCar showcase cars
 * that the menu camera follows.
 */
using System.Linq;
using Stores;
using UnityEngine;
using UnityEngine.UI;
using static Game;

// The splash and main-menu scenes, built as Unity's scene files would hold them. Art is blank:
// clips, materials and movies are named placeholders.
public static partial class Scenes
{
	public static void Splash ()
	{
		Make<SplashVideo> ("Splash").vitalSplash = true;
		Make<GameState> ("GameState");
		var sound = Make<SoundManager> ("SoundManager", tag: "Sound");
		Fill (sound);
		var store = Make<GSSInAppPurchases> ("InAppPurchases");
		// For example, a SKU "x" under package "p" gives the ID "p.x".
		store.SKUS = new[] { Constant.RemoveAds, Constant.Unlocklevels, Constant.UnlockCars, Constant.UnlockEverything,
			Constant.unlimitedhealth, Constant.Coins5000, Constant.Coins6000, Constant.Coins10000 }
			.Select (id => new InAppItem { ID = Constant.Package_Name + "." + id }).ToArray ();
	}

	public static void MainMenu ()
	{
		var menu = Make<MainMenuScript> ("MainMenu", tag: "Menu");
		Make<Animator> ("MenuAnimator", menu).enabled = false;

		var cars = Make<CarSelectionScript> ("VehicleSelection", menu, false);
		menu.VehicleSelection = cars.gameObject;
		cars.MMS = menu;
		cars.CarContainer = Make ("CarContainer", cars);
		for (int i = 0; i < 8; i++)
			Make ("Truck" + i, cars.CarContainer.transform);
		// Prices go by truck index, so truck 0 costs nothing and truck 7 costs 10000.
		cars.VehiclePrices = new[] { 0, 1500, 2500, 3500, 5000, 6500, 8000, 10000 };
		// Stats rise with the index: truck 0 has 0.3, 0.4 and 0.35, and truck 7 has 1.0, 0.96 and
		// 0.98.
		cars.vehicleStat = Enumerable.Range (0, 8).Select (i => new CarSelectionScript.VehicleStats {
			acceraltion = 0.3f + i * 0.1f, health = 0.4f + i * 0.08f, topSpeed = 0.35f + i * 0.09f }).ToArray ();
		cars.EarnedCoins = Make ("EarnedCoins", cars);
		Make<Text> ("EarnedCoinsText", cars.EarnedCoins.transform);
		cars.Prices = Make ("Prices", cars);
		Make<Text> ("Price", cars.Prices.transform);
		Fill (cars);
		Hide (cars.LessCash, cars.unlockdialog, cars.UnlockThisCarButton, cars.loadingScreenObject, cars.CarSelectionCamera);

		menu.Episode = Make ("Episode", menu, false);
		menu.EpisodeLevel1 = Episode (menu, 1);
		menu.EpisodeLevel2 = Episode (menu, 2);
		menu.EpisodeLevel3 = Episode (menu, 3);
		// The levelContainer goes on the first episode panel.
		menu.AllLevels = menu.EpisodeLevel1.AddComponent<levelContainer> ();
		Fill (menu, "SoundManager");
		Add<Button> (menu.RemoveAds, menu.StoreRemoveAds, menu.StoreUnlockAllCars, menu.StoreUnlockAllLevels,
			menu.StoreUnlockEveryting, menu.unlimitedhealth_btn);
		menu.MenuMusic.AddComponent<AudioSource> ().clip = new AudioClip { name = "MenuMusic" };
		Hide (menu.InAppsScreen, menu.UnlockDialog, menu.LevelupDialog, menu.rateUs, menu.SettingBG, menu.SettingDown,
			menu.Setting, menu.SoundOff, menu.MusicOFF, menu.unlockEverythingPopup, menu.store, menu.cashAnimation, menu.backButton);

		var car1 = MenuCar ("MenuCar1", new Vector3 (-6, 0, 0));
		var car2 = MenuCar ("MenuCar2", new Vector3 (6, 0, 0));
		// Each car refers to the other, so both must exist before either link is set.
		car1.AnotherCar = car2.gameObject;
		car2.AnotherCar = car1.gameObject;
		var camera = Make<SmoothFollowMainMenu> ("MenuCamera", tag: "MainCamera");
		camera.gameObject.AddComponent<Camera> ();
		camera.target = new[] { car1.transform, car2.transform };
		camera.extraTarget = Make<SimpleRotate> ("Showcase").transform;
	}

	// An episode's panel of up to ten of the game's 13 level buttons, each under a lock overlay of its level.
	static GameObject Episode (MainMenuScript menu, int episode)
	{
		var panel = Make ("EpisodeLevel" + episode, menu, false);
		// Episode 1 covers levels 1-10 and episode 2 covers 11-13. Episode 3 would start at 21,
		// past the cap of 13, so its panel gets no buttons.
		for (int level = episode * 10 - 9; level <= System.Math.Min (episode * 10, 13); level++) {
			var button = Make<LevelButtonController> ("Level" + level, panel.transform);
			button.gameObject.AddComponent<Button> ();
			button.IsSmallLevel = true;
			// The button's level and LevelNumber always hold the same value.
			button.level = button.LevelNumber = level;
			button.menu = menu;
			// The lock overlay is a child of its button and carries the same level and menu.
			var overlay = Make<LockedButtonController> ("Lock" + level, button);
			overlay.IsSmallLevel = true;
			overlay.level = level;
			overlay.menu = menu;
		}
		return panel;
	}

	static MainMenu3D MenuCar (string name, Vector3 position)
	{
		var car = Make<MainMenu3D> (name);
		car.transform.position = position;
		car.gameObject.AddComponent<RCC_CarControllerV3> ();
		car.gameObject.AddComponent<RCC_AICarController> ();
		car.gameObject.AddComponent<Rigidbody> ();
		return car;
	}
}
