/*
 * Holds game-wide settings and shared runtime state as static fields, along with string keys for
 * PlayerPrefs, store product ids and on-screen texts. The static fields live only in memory and
 * are shared by every script that reads or writes them, so their values reset to these
 * initializers on each launch. Only the three Set/Get pairs at the bottom write to disk: each
 * setter stores 1 or 0 under its key, and each getter reads that key back as a bool.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using Stores;

public static class Constant
{
    /// <summary>
    /// Values are assigned explicitly and are not consecutive, so casting to int gives 0, 2, 11 or
    /// 37 rather than a running index; a new member without a value would take the previous
    /// member's value plus one.
    /// </summary>
    public enum SoundPosition { BUTTONPRESS = 0, LEVELFAILED = 2, MENUCLOSE = 11, MENUPAUSESOUND = 37 }
    /// <summary>
    /// Starts at 1, matching the 1-based numbering of the ObjectiveLvl fields below.
    /// </summary>
    public static int currentLevel = 1;
    /// <summary>
    /// Equals the number of numbered objective texts, ObjectiveLvl1 to ObjectiveLvl30.
    /// </summary>
    public static int totalLevel = 30;
    public static int totalEpisodeLevel=10;
    public static int NumberOfLeveUnlock = 1;
    public static bool IsPuppyHave = false;
    public static int Selected_Level = 1;
    /// <summary>
    /// Both health values start at 0 until a script assigns them.
    /// </summary>
    public static float Currenthealth;
    public static float maxHealth;
    public static int EnemyTaskLevelBase;
    ///for getting the name of current levels
    public static string CurrentScene;
    /// <summary>
    /// Nothing in this class reads level or Episode.
    /// </summary>
    public static string level = "Level";
    public static string Episode = "Episode";
    /// <summary>
    /// Marked readonly, unlike most keys here, so it cannot be reassigned at runtime.
    /// </summary>
    public readonly static string PlayerCoins = "PlayerCoins";
    /// <summary>
    /// Null until assigned elsewhere, so reading its Length before then throws a
    /// NullReferenceException.
    /// </summary>
    public static int[] _vehiclePrices;
    public static int defaultPlayerCoins = 4000;

    // -------------------------------------for the sound and Music Constants---------------------

 
    public static string MenuMusic = "MenuMusic";
    public static string GamePlayMusic = "GamePlayMusic";
    public static string Sound = "Sound";


    /// <summary>
    /// These flags are plain statics and are not saved, so every launch starts from these defaults.
    /// </summary>
    public static bool Isnext = false;
    public static bool IsAdDisplayed = false;
    public static bool IsNeXtLevelUnlock = false;
    public static bool IsFirstTimeEnergyDeduct=false;
    public static bool IsWaterDrank = false;
    /// <summary>
    /// for RAte us
    /// </summary>
    public static string RateUs = "RateUs";
    /// <summary>
    /// Constasnt for title screens all Scenes
    /// </summary>
    public static string HomeScreen = "MainMenu";
    public static string GameplayScreen = "GamePlay";
    public static string LoadingScreen = "Loading";

    /// <summary>
    /// Three tip texts are kept as separate fields, so picking one at random means choosing among
    /// the three names rather than indexing.
    /// </summary>
    public static string Tip1 = "Tip: Hunt if needed to get food. Find water and fullfil your thirst.";
    public static string Tip2 = "Tip: Keep collecting your food and drink water when required.";
    public static string Tip3 = "Tip: Maintain your energy & thirst as this is the key to survive.";
     
    /// <summary>
    /// Each level's objective is its own field rather than an array element, so a level number
    /// cannot index them directly and must be mapped to a field name.
    /// </summary>
    public static string ObjectiveLvl1 = "Get ready for the real car wars! Eliminate your opponents";
    public static string ObjectiveLvl2 = "Destroy opponent Trucks and smash them";
    public static string ObjectiveLvl3 = "Demolish other trucks in the arena and smash them";
    public static string ObjectiveLvl4 = "Begin wars and Destroy every other Truck!!!";
    public static string ObjectiveLvl5 = "Destroy opponent Trucks and smash them";
    public static string ObjectiveLvl6 = "Get ready for the real Truck wars! Eliminate your opponents";
    public static string ObjectiveLvl7 = "Demolish other Trucks in the arena !!!!!";
    public static string ObjectiveLvl8 = "Get ready for the real Truck wars! Eliminate your opponents";
    public static string ObjectiveLvl9 = "Begin Truck wars and Destroy every other car";
    public static string ObjectiveLvl10 = "Destroy opponent Trucks and smash them";
    public static string ObjectiveLvl11 = "Begin your Demolition Derby Survival Challenge. Destroy opponent Trucks.";
    public static string ObjectiveLvl12 = "Fight & kill 2 Crocodile, 1 Hen and 1 Sheep for survival or be killed!";
    public static string ObjectiveLvl13 = "Fight & kill 2 Bear, 1 Zebra and 1 Stag for survival or be killed!";
    public static string ObjectiveLvl14 = "Fight & kill 2 Bull, 1 Fox and 1 Sheep for survival or be killed!";
    public static string ObjectiveLvl15 = "It’s getting difficult to survive inside the jungle now! Find another COMPANION TIGER and Kill 2 Wolf, 2 Crocodile and 1 Stag!";
    public static string ObjectiveLvl16 = "Fight & kill 2 Bear, 2 Bull and 1 Zebra for survival or be killed!";
    public static string ObjectiveLvl17 = "Fight & kill 2 Rhino, 2 Fox and 1 Hen for survival or be killed!";
    public static string ObjectiveLvl18 = "Fight & kill 1 Panther, 2 Wolf and 1 Rabbit for survival or be killed!";
    public static string ObjectiveLvl19 = "Time to fight for your survival in the jungle. Kill 1 Panther, 2 Crocodile and 1 Sheep!";
    public static string ObjectiveLvl20 = "Time to fight for your survival in the jungle. Kill 2 Bear, 2 Bull and 2 Fox!";
    public static string ObjectiveLvl21 = "You need to raise your family now! The time has come to meet your female partner. Find your female Partner and Kill 1 Elephant!";
    public static string ObjectiveLvl22 = "Start your hunt and let’s fight. Kill 1 Elephant and 2 Rhino or be killed!";
    public static string ObjectiveLvl23 = "Raising your little Cubs isn’t a easy task! Protect them against other wild animals.Fight and Kill 2 Panther and 2 Rhino!";
    public static string ObjectiveLvl24 = "Time to show your love for family! Protecting your little Cubs is your first priority now! Fight and Kill 2 Panther and 1 Elephant!";
    public static string ObjectiveLvl25 = "Raising your little Cubs isn’t a easy task! Protect them against other wild animals. Fight and Kill 2 Elephant, 2 Wolf and 2 Crocodile!";
    public static string ObjectiveLvl26 = "Now you have raised your family well to fight against other wild animals. Fight and Kill 1 Lion";
    public static string ObjectiveLvl27 = "Now attack and kill with more power!  Fight and Kill 1 Lion and 1 Elephant";
    public static string ObjectiveLvl28 = "With your family and frineds now it’s easy to hunt, fight and survive in the jungle. Fight and Kill 1 Elelephant , 2 Panther and 2 Lion ";
    public static string ObjectiveLvl29 = "Now attack and kill with more power! Your little ones are grown up now. Fight and Kill 3 Lion and 2 Rhino";
    public static string ObjectiveLvl30 = "Now attack and kill with more power! Fight and Kill 2 Elelephant , 4 Lion and 3 Panther";
    /// <summary>
    /// Alternate texts exist only for levels 11, 15, 21, 23, 24 and 25.
    /// </summary>
    public static string ObjectiveLvl11Repeat = "You already have your companion Tiger with you so begin hunting and Fight & kill 2 Rhino 1 Rabbit and 1 Stag for survival ";
    public static string ObjectiveLvl15Repeat = "You already have your companion Tiger with you so begin hunting and Fight & kill 2 Wolf, 2 Crocodile for survival ";
    public static string ObjectiveLvl21Repeat = "You already have your female partner with you so Let's complete your further tasks and Fight & kill 1 Panther and 2 Bear";
    public static string ObjectiveLvl23Repeat = "Now you have raised your family well to fight against other wild animals and Fight & kill 2 Panther and 2 Rhino";
    public static string ObjectiveLvl24Repeat = "Now you have raised your family well to fight against other wild animals and Fight & kill 2 Panther and 1 Elephant";
    public static string ObjectiveLvl25Repeat = "Now you have raised your family well to fight against other wild animals and Fight & kill 2 Elephant, 2 Wolf and 2 Crocodile";
    /// <summary>
    /// Texts shown once the companion or the partner has been found.
    /// </summary>
    public static string ObjectiveMeetFrined = "You have successfully found your companion. Now let's begin your hunting ";
    public static string ObjectiveMeetWife = "You have successfully found your female partner. Now let's begin your hunting ";
    /// <summary>
    /// Constant for selected car
    /// </summary>
    public readonly static string SelectedCar = "SelectedCar";

    /// <summary>
    /// The player starts unable to attack but able to move.
    /// </summary>
    public static bool isPlayerAttack=false;
    public static bool IsPlayerCanMove = true;
    public static string Package_Name = "com.example.bus.derby.destruction.battleground";
    public static string More_App_URL = "https://play.google.com/store/apps/dev?id=0000000000000000000";

    public static bool IsDialogShow = false;
   


   /// <summary>
   /// enemy cars which is required to be destroyed
   /// </summary>
    public static int TotalEnemyToKIll;

    /// <summary>
    /// ..........................................IAP Constant ALL...................................................
    /// </summary> 
    [Header("..........ALL INAPPS.........")]
    public static string Coins5000 = "coins5000";
    /// <summary>
    /// Product ids sent to the store as plain strings; each must match the id configured for that
    /// product in the store.
    /// </summary>
    public static string Coins6000 = "coins6000";
    public static string Coins10000 = "coins10000";
    public static string DoubleTime = "coins6000";
    public static string Unlocklevels = "unlocklevels";
    public static string UnlockCars = "unlockallcars";
    public static string UnlockEverything = "unlockeverything";
    public static string unlimitedhealth = "unlimitedhealth";
    public static string RemoveAds = "removeads";



    /// <summary>
    /// Stores 1 for on and 0 for off under the MenuMusic key; PlayerPrefs keeps the change in
    /// memory until it is saved, which Unity does on a normal quit.
    /// </summary>
    public static void SetMusicStatus(bool state)
    {
        PlayerPrefs.SetInt(MenuMusic,state?1:0);
    }
    /// <summary>
    /// Returns true only when the stored value is exactly 1. A missing key reads as 0, so music
    /// reports off until SetMusicStatus(true) has been called, and a stored 2 would also read as
    /// off.
    /// </summary>
    public static bool GetMusicStatus()
    {
        if (PlayerPrefs.GetInt(MenuMusic) == 1)
        { 
            return true;
        }
        else
            return false;
    }
    /// <summary>
    /// Same pattern as SetMusicStatus, but under the Sound key.
    /// </summary>
    public static void SetSoundStatus(bool state)
    {
        PlayerPrefs.SetInt(Sound, state ? 1 : 0);
    }
    /// <summary>
    /// True only for a stored 1; an unset key reads as false.
    /// </summary>
    public static bool GetSoundStatus()
    {
        if (PlayerPrefs.GetInt(Sound) == 1)
            return true;
        else
            return false;
    }
    /// <summary>
    /// Saves the rate-us flag as 1 or 0 under the RateUs key.
    /// </summary>
    public static void SetRateUsStatus(bool state)
    {
        PlayerPrefs.SetInt(RateUs, state ? 1 : 0);
    }
    /// <summary>
    /// False until SetRateUsStatus(true) has been called, because an unset key reads as 0.
    /// </summary>
    public static bool GetRateUsStatus()
    {
        if (PlayerPrefs.GetInt(RateUs) == 1)
            return true;
        else
            return false;

    }
   

}
