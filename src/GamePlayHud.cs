/*
 * Runs the in-level HUD. It shows the level's objective and skybox. It relays health from
 * HealthScript to a fill bar and shows the complete and fail dialogs after a short delay. It
 * pauses and resumes through Time.timeScale, handles back-camera toggling, rewarded-video revives
 * and the unlimited-health purchase, and sends the player back through the loading screen. Awake
 * shows the objective before Start finds the Sound and Player objects. Closing the objective
 * enables LevelBaseTask's first enemies and makes Escape work. LevelBaseTask and HealthScript call
 * back into ShowLevelCompleteDialog, ShowFailedDialog and UpdateHeealth.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GamePlayHud : MonoBehaviour, RewardedVideoListenrer,IGSSInAppPurchases
{
	public GameObject HighestScore;
	public GameObject CurrentScore;
	public Text HighScore;
	public Text CUrrentScore;
	/// <summary>
	/// Copy of Constant.Selected_Level taken in Awake. Restart writes it back to Constant, and the
	/// level-complete step compares it with Constant.currentLevel to decide whether to unlock the
	/// next level.
	/// </summary>
	private int SelectedLevel;
	public GameObject WatchVideoButton;
	public GameObject BackMirrorButton;
	public GameObject BackMirrorButtonTransparent;
	/// <summary>
	/// Mirrors the on/off state of HealthScript.OnBackCamera. Both start false, so they stay in
	/// step as long as the toggle only goes through OnBackCameraPressed.
	/// </summary>
	private bool isBackMirror;

	public GameObject HealthBar;
	public GameObject PauseDialog;
	public GameObject LevelComplete;
	public GameObject LevelFail;
	public GameObject rateUs;
	public Text totalCash;
	public GameObject MainCamera;
	public GameObject AnimCamera;
	public GameObject Objectivedialog;
	public Text Objective;
	public GameObject LevelupDialog;
	public Text PlayerLevel;

	private bool isLevelComplete = false;
	GameObject SoundManager;
	public GameObject GameplayMusic;
	public GameObject Crod1Sound;
	public GameObject Crod2Sound;
	public GameObject Crod3Sound;
	public GameObject Crod4Sound;
	public GameObject Unlimitedhealth;


	public Material DaySkyBox;
	public Material NightSkyBox;
	private GameObject Player;
	/// <summary>
	/// Becomes true once the objective dialog is closed. Update ignores Escape until then.
	/// </summary>
	public bool isCloseObjective;
	/// <summary>
	/// True while the pause dialog is open, so Escape alternates between pause and resume.
	/// </summary>
	bool isClosePauseDialog;

	/// <summary>
	/// Static handle to the latest HUD instance, assigned in Awake.
	/// </summary>
	public static 	GamePlayHud gph;
	// Use this for initialization
	void Awake ()
	{
		// Time.timeScale is reset here because a previous scene may have left it at the near-zero
		// pause value.
		gph = this;
		SelectedLevel = Constant.Selected_Level;
		Time.timeScale = 1;
		ShowObjective ();
	}

    void OnEnable()
    {
     	
    }

	void OnDisable()
	{
		// Hides the big banner that the pause, fail and complete dialogs may have left showing.
		AdsUtility.hideBigBanner ();
	}




	int localscore;

	/// <summary>
	/// Builds the store SKU as Package_Name + "." + inappID. PurchaseSuccessful and PurchaseFailed
	/// compare against the same format.
	/// </summary>
	public void buyItem(string inappID)
	{
		if (SoundManager)
		{
			SoundManager.GetComponent<SoundManager> ().PlaySound((int)Constant.SoundPosition.BUTTONPRESS);
		}
		CustomAnalytics.logDesignEvent ("InApp_Selected" + inappID);
		GSSInAppPurchases.PurchaseItem (Constant.Package_Name + "." + inappID,this);

	}
		

	public void PurchaseSuccessful(string sku){
		// A bought unlimited health is stored under the "unlimitedhealth" PlayerPrefs key.
		// HealthScript.Damage reads that key to stop subtracting player damage, and
		// ShowFailedDialog reads it to keep the offer hidden.
		if (sku.Equals (Constant.Package_Name + "." +Constant.unlimitedhealth)) {

			Unlimitedhealth.SetActive(false);
			PlayerPrefs.SetInt ("unlimitedhealth", 1);
			CustomAnalytics.logDesignEvent ("unlimited health inapp purchased successfully");
		}	

	}
	public void PurchaseFailed(string sku)

	{
		if (sku.Equals (Constant.Package_Name + "." +Constant.unlimitedhealth)) {
			CustomAnalytics.logDesignEvent ("InApp_Unlimitedhealth_failed");
		}

	}


	/// <summary>
	/// Levels 1 to 12 use the day skybox and level 13 the night one. Any other level number leaves
	/// the skybox unchanged and the objective dialog hidden.
	/// </summary>
	void ShowObjective ()
	{
		if (Constant.Selected_Level == 1) 
		{
			
			RenderSettings.skybox = DaySkyBox;
			Objectivedialog.SetActive (true);
			Objective.text = Constant.ObjectiveLvl1;
		}
		else if (Constant.Selected_Level == 2) 
		{
			RenderSettings.skybox = DaySkyBox;
			Objectivedialog.SetActive (true);
			Objective.text = Constant.ObjectiveLvl2;
		}
		else if (Constant.Selected_Level == 3) 
		{
			RenderSettings.skybox = DaySkyBox;
			Objectivedialog.SetActive (true);
			Objective.text = Constant.ObjectiveLvl3;
		}
		else if (Constant.Selected_Level == 4) 
		{
			RenderSettings.skybox = DaySkyBox;
			Objectivedialog.SetActive (true);
			Objective.text = Constant.ObjectiveLvl4;
		}
		else if (Constant.Selected_Level == 5) 
		{
			RenderSettings.skybox = DaySkyBox;
			Objectivedialog.SetActive (true);
			Objective.text = Constant.ObjectiveLvl5;
		}
		else if (Constant.Selected_Level == 6) 
		{
			RenderSettings.skybox = DaySkyBox;
			Objectivedialog.SetActive (true);
			Objective.text = Constant.ObjectiveLvl6;
		}

		else if (Constant.Selected_Level == 7) 
		{
			RenderSettings.skybox = DaySkyBox;
			Objectivedialog.SetActive (true);
			Objective.text = Constant.ObjectiveLvl7;
		}
		else if (Constant.Selected_Level == 8) 
		{
			RenderSettings.skybox = DaySkyBox;
			Objectivedialog.SetActive (true);
			Objective.text = Constant.ObjectiveLvl8;
		}
		else if (Constant.Selected_Level == 9) 
		{
			RenderSettings.skybox = DaySkyBox;
			Objectivedialog.SetActive (true);
			Objective.text = Constant.ObjectiveLvl9;
		}
		else if (Constant.Selected_Level == 10) 
		{
			RenderSettings.skybox = DaySkyBox;
			Objectivedialog.SetActive (true);
			Objective.text = Constant.ObjectiveLvl10;
		}
		else if (Constant.Selected_Level == 11) 
		{
			RenderSettings.skybox = DaySkyBox;
			Objectivedialog.SetActive (true);
			Objective.text = Constant.ObjectiveLvl10;
		}
		else if (Constant.Selected_Level == 12) 
		{
			RenderSettings.skybox = DaySkyBox;
			Objectivedialog.SetActive (true);
			Objective.text = Constant.ObjectiveLvl10;
		}
		else if (Constant.Selected_Level == 13) 
		{
			RenderSettings.skybox = NightSkyBox;
			Objectivedialog.SetActive (true);
			Objective.text = Constant.ObjectiveLvl11;
		}
	}


	public void CloseObjectiveDialog()
	{
		// Setting this first lets Escape open the pause dialog from now on.
		isCloseObjective = true;
		if (SoundManager)
		{
			SoundManager.GetComponent<SoundManager> ().PlaySound((int)Constant.SoundPosition.MENUCLOSE);
			SoundManager.GetComponent<SoundManager> ().PlaySound ((int)(Constant.SoundPosition.BUTTONPRESS));
		}

		Time.timeScale = 1;
		Objectivedialog.SetActive (false);
		// Enemies placed in the scene stay inactive until the player dismisses the objective.
		FindObjectOfType<LevelBaseTask> ().EnableAllInitailEnemies ();
	}
	void Start ()
	{
		PlayerPrefs.SetInt ("ChartBoastPart", 1);
		SoundManager = GameObject.FindGameObjectWithTag ("Sound");
		Player = GameObject.FindGameObjectWithTag ("Player");
		if (!Constant.GetMusicStatus ()) 
		{
			GameplayMusic.GetComponent<AudioSource> ().Play ();
			Crod1Sound.GetComponent<AudioSource> ().Play ();
			Crod2Sound.GetComponent<AudioSource> ().Play ();
			Crod3Sound.GetComponent<AudioSource> ().Play ();
			Crod4Sound.GetComponent<AudioSource> ().Play ();
		} 
		else 
		{
			GameplayMusic.GetComponent<AudioSource> ().Stop ();
			Crod1Sound.GetComponent<AudioSource> ().Stop ();
			Crod2Sound.GetComponent<AudioSource> ().Stop ();
			Crod3Sound.GetComponent<AudioSource> ().Stop ();
			Crod4Sound.GetComponent<AudioSource> ().Stop ();
		}
		// Only level 13 shows the highest and current score panels, starting the current score at
		// 0.
		if (Constant.Selected_Level == 13) {
			HighestScore.SetActive (true);
			CurrentScore.SetActive (true);
			CUrrentScore.text = 0.ToString ();
		}
	}



	void Update ()
	{
		// Escape does nothing while the objective dialog is still open.
		if (Input.GetKeyDown (KeyCode.Escape) && isCloseObjective) 
		{
			if (!isClosePauseDialog) {
				OnPausePressed ();
			} else {
				OnResumePressed ();
			}


		}

	}

	/// <summary>
	/// The value must be a 0–1 ratio. HealthScript passes currentHealth / startingHealth, so 50 of
	/// 200 fills a quarter of the bar.
	/// </summary>
	public void UpdateHeealth(float health)
	{
		HealthBar.gameObject.GetComponent<Image> ().fillAmount = health;
	}
	public void CloseLevelUpDialog()
	{
		// Calls the sound manager without the null check used elsewhere, so an object tagged
		// "Sound" must exist.
		SoundManager.GetComponent<SoundManager> ().PlaySound ((int)Constant.SoundPosition.BUTTONPRESS);
		LevelupDialog.SetActive (false);
	}
	public void ShowLevelCompleteDialog()
	{
		StartCoroutine (ShowLevelComplete ());
	}

	IEnumerator ShowLevelComplete()
	{
		// The 3 s wait runs in scaled time, so it lets the final kill play out first.
		yield return new WaitForSeconds (3);
		FindObjectOfType<RadarSystem> ().GetComponent<RadarSystem> ().enabled = false;
		CustomAnalytics.logDesignEvent ("Level_Completed"+Constant.Selected_Level);
		AdsUtility.showBigBanner (BigBannerPosition.Right);
		showAdsOnSomeEvent(2);
		// The rate prompt appears only on finishing level 3, and only if the player has not yet
		// answered it.
		if(SelectedLevel==3&&!Constant.GetRateUsStatus())
		{
			rateUs.SetActive (true);
		}
		LevelComplete.SetActive (true);
		// Unlocks only when the level just won is the highest one unlocked. With
		// Constant.currentLevel 4, winning level 4 saves 5, while replaying level 2 saves nothing.
		// Constant.currentLevel itself is not changed here.
		if(Constant.currentLevel==SelectedLevel)
		{
			
			PlayerPrefs.SetInt (Constant.level, Constant.currentLevel+1);

		}
		// Every win adds 1000 coins to the stored total, then the new total is typed out on the
		// result screen.
		int temp=PlayerPrefs.GetInt("Coins",Constant.defaultPlayerCoins);
		print("Temp"+temp);
		temp+=1000;
		PlayerPrefs.SetInt("Coins",temp);
		startPrinting(temp.ToString());
	}

	public void startPrinting(string str){
		StartCoroutine(StartTextAnimation(str));
	}

	/// <summary>
	/// Clears the text, waits 1 s, then adds one digit every 0.16 s with a sound per digit. "2500"
	/// takes about 1 + 4 × 0.16 = 1.64 s.
	/// </summary>
	IEnumerator StartTextAnimation(string str){
		totalCash.text= string.Empty;
		yield return new WaitForSeconds (1);
		for (int i = 0; i < str.Length; i++) {
			totalCash.text += str [i];
			if (SoundManager) {
				SoundManager.GetComponent<SoundManager> ().PlaySound (44);
			}
			yield return new WaitForSeconds (0.16f);
		}
					
	}



	public void ShowFailedDialog()
	{
		StartCoroutine(ShowDialog());
		// The radar is turned off at once, while the dialog itself appears after ShowDialog's 2 s
		// wait.
		FindObjectOfType<RadarSystem> ().GetComponent<RadarSystem> ().enabled = false;
		// Hides the unlimited-health offer if it was already bought.
		if (PlayerPrefs.GetInt ("unlimitedhealth", 0) == 1) {

			Unlimitedhealth.SetActive (false);
		}
	}
	IEnumerator ShowDialog()
	{
		yield return new WaitForSeconds (2);
		CustomAnalytics.logDesignEvent ("Level_Failed"+Constant.Selected_Level);

		AdsUtility.showBigBanner (BigBannerPosition.Right);
		showAdsOnSomeEvent(2);

		LevelFail.SetActive (true);
		SoundManager.GetComponent<SoundManager>().PlaySound((int)Constant.SoundPosition.MENUCLOSE);
		SoundManager.GetComponent<SoundManager>().PlaySound((int)(Constant.SoundPosition.LEVELFAILED));

	}



	public void OnRestartPressed()
	{
		CustomAnalytics.logDesignEvent ("Level_ReStart"+Constant.Selected_Level);
		SoundManager.GetComponent<SoundManager>().PlaySound((int)Constant.SoundPosition.MENUPAUSESOUND);
		SoundManager.GetComponent<SoundManager>().PlaySound((int)Constant.SoundPosition.MENUCLOSE);
		SoundManager.GetComponent<SoundManager>().PlaySound((int)Constant.SoundPosition.BUTTONPRESS);
		Time.timeScale = 1;
		PauseDialog.SetActive (false);
		// Puts the cached level back into Constant and names the gameplay scene as the target
		// before the loading screen loads.
		Constant.Selected_Level=SelectedLevel;
		Constant.CurrentScene = Constant.GameplayScreen;
		Application.LoadLevel (Constant.LoadingScreen);

	}

	public void OnHomePressed()
	{
		CustomAnalytics.logDesignEvent ("Back_To_MainMenu");
		if (SoundManager) {
			SoundManager.GetComponent<SoundManager>().PlaySound((int)Constant.SoundPosition.MENUCLOSE);
			SoundManager.GetComponent<SoundManager>().PlaySound((int)Constant.SoundPosition.MENUPAUSESOUND);
			SoundManager.GetComponent<SoundManager>().PlaySound((int)Constant.SoundPosition.BUTTONPRESS);
		}
		Time.timeScale = 1;
		PauseDialog.SetActive (false);
		// Time.timeScale is set back to 1 before leaving, because the pause value would otherwise
		// carry into the next scene.
		Constant.CurrentScene=Constant.HomeScreen;
		Application.LoadLevel (Constant.LoadingScreen);
	}
	public void OnNextPressed()
	{
		CustomAnalytics.logDesignEvent ("Next_Lvl"+(Constant.Selected_Level+1));
		if (SoundManager) {
			SoundManager.GetComponent<SoundManager>().PlaySound((int)Constant.SoundPosition.MENUCLOSE);
			SoundManager.GetComponent<SoundManager>().PlaySound((int)Constant.SoundPosition.MENUPAUSESOUND);
			SoundManager.GetComponent<SoundManager>().PlaySound((int)Constant.SoundPosition.BUTTONPRESS);
		}
		// Goes to the home screen with Constant.Isnext raised, rather than loading the next level
		// directly.
		Constant.Isnext=true;
		Constant.CurrentScene=Constant.HomeScreen;
		Application.LoadLevel (Constant.LoadingScreen);
	}

	public void OnPausePressed()
	{
		CustomAnalytics.logDesignEvent ("Pause_GamPlay");
		FindObjectOfType<RadarSystem> ().GetComponent<RadarSystem> ().enabled = false;
		AdsUtility.showBigBanner (BigBannerPosition.Right);
		showAdsOnSomeEvent(3);
		if (SoundManager) {
			SoundManager.GetComponent<SoundManager>().PlaySound((int)Constant.SoundPosition.MENUCLOSE);
			SoundManager.GetComponent<SoundManager>().PlaySound((int)Constant.SoundPosition.MENUPAUSESOUND);
			SoundManager.GetComponent<SoundManager>().PlaySound((int)Constant.SoundPosition.BUTTONPRESS);
		}
		// Uses a near-zero scale rather than 0. Scaled waits such as the ones in this class
		// stretch out accordingly while paused.
		Time.timeScale = 0.0001f;
		PauseDialog.SetActive (true);
		isClosePauseDialog = true;



	}

	public void OnResumePressed()
	{
		CustomAnalytics.logDesignEvent ("Resume_GamPlay");
		// Undoes each step of OnPausePressed: radar back on, normal time, banner and dialog
		// hidden, flag cleared.
		FindObjectOfType<RadarSystem> ().GetComponent<RadarSystem> ().enabled = true;
		if (SoundManager) {
			SoundManager.GetComponent<SoundManager>().PlaySound((int)Constant.SoundPosition.MENUCLOSE);
			SoundManager.GetComponent<SoundManager>().PlaySound((int)Constant.SoundPosition.MENUPAUSESOUND);
			SoundManager.GetComponent<SoundManager>().PlaySound((int)Constant.SoundPosition.BUTTONPRESS);
		}
		Time.timeScale = 1;
		AdsUtility.hideBigBanner ();
		PauseDialog.SetActive (false);
		isClosePauseDialog = false;
	}

	public void OnBackPressed()
	{
	}
	public void OnBackCameraPressed()
	{
		// Needs the Player found in Start. Without one, neither the camera nor the buttons change.
		if (Player) {
			Player.GetComponent<HealthScript> ().OnBackCamera ();

			if (!isBackMirror) {

				// The solid and transparent buttons swap visibility to show whether the rear view
				// is on.
				BackMirrorButton.SetActive (false);
				BackMirrorButtonTransparent.SetActive (true);
				isBackMirror = true;
			} else {
				BackMirrorButton.SetActive (true);
				BackMirrorButtonTransparent.SetActive (false);
				isBackMirror = false;
			}
		}
	}

	public void RateUs()
	{
		CustomAnalytics.logDesignEvent ("RateUs_GamPlay_Yes");
		SoundManager.GetComponent<SoundManager>().PlaySound((int)Constant.SoundPosition.MENUCLOSE);
		SoundManager.GetComponent<SoundManager>().PlaySound((int)Constant.SoundPosition.MENUPAUSESOUND);
		SoundManager.GetComponent<SoundManager>().PlaySound((int)Constant.SoundPosition.BUTTONPRESS);
		rateUs.SetActive (false);
		Constant.SetRateUsStatus (true);
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.derbygame");
	}
	public void RateUsLater()
	{
		CustomAnalytics.logDesignEvent ("RateUs_GamPlay_No");
		SoundManager.GetComponent<SoundManager>().PlaySound((int)Constant.SoundPosition.MENUCLOSE);
		SoundManager.GetComponent<SoundManager>().PlaySound((int)Constant.SoundPosition.MENUPAUSESOUND);
		SoundManager.GetComponent<SoundManager>().PlaySound((int)Constant.SoundPosition.BUTTONPRESS);
		rateUs.SetActive (false);
		Constant.SetRateUsStatus (true);
	}

	void showAdsOnSomeEvent(int adID)
	{

		// Ads are requested only in a built player. In the editor it just prints a note.
		if (!Application.isEditor) {
			AdsUtility.showAd (false);
		} else {
			print("Ads will be shown in device");
		}
	}



	public void WatchVideoPressed()
	{
		Debug.Log ("Going to call Rewarded Video ");
		// Passes this HUD as the listener, so a finished video comes back through
		// onRewardedVideoCompleted or RewardedVideoComplete.
		AdsUtility.showRewardedVideo (this);
		Debug.Log ("called Rewarded Video");
	}

	/// <summary>
	/// Revives the player at half health via HealthScript.reSpawnPlayerCar, makes the watch-video
	/// button clickable again, and closes the fail dialog after 1 s.
	/// </summary>
	public void onRewardedVideoCompleted()
	{
		Debug.Log (" Event received : Rewarded Video Complete");
		WatchVideoButton.GetComponent<Button> ().interactable = true;
		Player.GetComponent<HealthScript> ().reSpawnPlayerCar ();
		StartCoroutine (hideLevelfailDialog ());
	}	

	/// <summary>
	/// Does the same as onRewardedVideoCompleted.
	/// </summary>
	public void RewardedVideoComplete()
	{
		Debug.Log (" Event received : Rewarded Video Complete");
		WatchVideoButton.GetComponent<Button> ().interactable = true;
		Player.GetComponent<HealthScript> ().reSpawnPlayerCar ();
		StartCoroutine (hideLevelfailDialog ());
	}	

	IEnumerator hideLevelfailDialog()
	{
		yield return new WaitForSeconds (1);
		LevelFail.SetActive (false);

	}

}
