/*
 * Drives the vehicle selection screen: it steps through the children of a container one at a time,
 * shows stat bars for the car on screen, and shows either a price with unlock controls or a go
 * button, depending on per-car lock flags in PlayerPrefs. Body_no and currentCar track the car on
 * screen, and the navigation, unlock and load paths write the chosen index to the
 * Constant.SelectedCar key before the main menu script loads gameplay. Coins live under the
 * "Coins" key, which falls back to Constant.defaultPlayerCoins when absent, and are shown in
 * labels refreshed after each change. Lock state lives in keys CarLock1 to CarLock7; car 0 has no
 * key and is treated as always unlocked. setUpCarSelection runs on every enable and resets the
 * screen to car 0.
 */
using System.Collections;
using ConsoliDLL;
using UnityEngine;
using UnityEngine.UI;
using Stores;

/// <summary>
/// Acts as the listener for rewarded video and in-app purchase callbacks, so those results arrive
/// through RewardedVideoComplete and the Purchase methods below.
/// </summary>
public class CarSelectionScript : MonoBehaviour, RewardedVideoListenrer, IGSSInAppPurchases
{
	/// <summary>
	/// Static, so the index on screen is shared by every instance and survives this object being
	/// disabled; setUpCarSelection sets it back to 0 on each enable.
	/// </summary>
	public static int Body_no = 0;
	public GameObject CarContainer;
	public GameObject CarSelectionStuff;
	public GameObject CarSelectionCanvas;

	public GameObject mainMenuCamera;
	public GameObject CarSelectionCamera;

	public GameObject LevelSelectionStuff;
	public GameObject LevelSelectionCanvas;

	public GameObject left_button;

	private Animator anim;
	public GameObject rightbutton;
	public GameObject goButton;

	public GameObject unlockdialog;
	public GameObject UnlockThisCarButton;

	public GameObject loadingScreenObject;

	/// <summary>
	/// Indexed by car position in CarContainer; the shown code reads entries 1 to 7 for prices, and
	/// Start copies the whole array into Constant._vehiclePrices.
	/// </summary>
	public int[] VehiclePrices;
	public GameObject Prices;
	public GameObject EarnedCoins;
	public GameObject UnlockAllTrucks;
	public GameObject UnlockButton;
	public GameObject Stats;

	/// <summary>
	/// Set alongside Body_no in each navigation branch; UnlockThisTruck and NowLoadLevel act on
	/// this value rather than on Body_no.
	/// </summary>
	public int currentCar;

	public GameObject LessCash;
	public Image acclFiller;
	public Image Healthfiller;
	public Image speedFiller;

	[System.Serializable]
	public class VehicleStats
	{
		public float acceraltion;
		public float health;
		public float topSpeed;
	}

	/// <summary>
	/// One entry per car index 0 to 7, read by setStats; the values feed Image.fillAmount, which
	/// Unity clamps to the range 0..1.
	/// </summary>
	public VehicleStats[] vehicleStat;

	public MainMenuScript MMS;

	void OnEnable ()
	{
		// OnEnable fires each time the object is activated, so returning to this screen always
		// starts again at car 0.
		setUpCarSelection();


	}

	void OnDisable ()
	{




	}

	public void ShowRewardedVideoToEarnCoins() {
		// Passes this object as the listener, so a completed video comes back through
		// RewardedVideoComplete.
		AdsUtility.showRewardedVideo (this);
	}

	public void RewardedVideoComplete() {
		// Grants a flat 350 coins: with 150 stored the key becomes 500, and with no key yet the
		// 350 is added to Constant.defaultPlayerCoins.
		PlayerPrefs.SetInt("Coins",PlayerPrefs.GetInt("Coins",Constant.defaultPlayerCoins) + 350);
		// Only this label is refreshed on this path; MMS.CoinsText is not touched here.
		EarnedCoins.transform.GetChild (0).gameObject.GetComponent<Text> ().text = PlayerPrefs.GetInt ("Coins", Constant.defaultPlayerCoins).ToString ();
	}

	void setStats(int input)
	{
		// Mathf.Lerp clamps its t argument to 0..1, so t values of 3, 5 and 6 return the target
		// directly; a bar at 0.2 heading for 0.8 becomes 0.8 at once instead of easing.
		acclFiller.fillAmount = Mathf.Lerp (acclFiller.fillAmount, vehicleStat [input].acceraltion, 3);
		Healthfiller.fillAmount = Mathf.Lerp (Healthfiller.fillAmount, vehicleStat [input].health, 5) ;
		speedFiller.fillAmount = Mathf.Lerp (speedFiller.fillAmount, vehicleStat [input].topSpeed, 6) ;
	}
	void Start()
	{
		// Publishes the prices to a static so other code can read them without a reference to this
		// component; in Unity, Start runs after the first OnEnable, so the first setUpCarSelection
		// happens before this copy.
		Constant._vehiclePrices = new int[VehiclePrices.Length];
		for (int i = 0; i < VehiclePrices.Length; i++) {
			Constant._vehiclePrices [i] = VehiclePrices [i];
		}

		setStats (0);
	}
	public void setUpCarSelection()
	{

		CarSelectionCanvas.SetActive (true);
		mainMenuCamera.SetActive (false);
		CarSelectionCamera.SetActive (true);
		loadingScreenObject.SetActive (false);
		// anim is assigned only when the container has an Animator; otherwise it keeps any earlier
		// value.
		if (CarContainer.GetComponent<Animator> ()) {
			anim = CarContainer.GetComponent<Animator> ();
		}

		Body_no = 0;
		left_button.SetActive (false);

		currentCar = 0;
		// Hides every car, then shows only index Body_no; the GetChild(0) call below needs the
		// container to have at least one child.
		for (int j = 0; j < CarContainer.transform.childCount; j++) {
			CarContainer.transform.GetChild (j).gameObject.SetActive (false);
		}
		CarContainer.transform.GetChild (Body_no).gameObject.SetActive (true);

		rightbutton.SetActive (true);
		left_button.SetActive (false);
		goButton.SetActive (true);
		unlockdialog.SetActive (false);
		UnlockThisCarButton.SetActive (false);


		setStats (0);

		currentCar = 0;

		Prices.SetActive (false);
		left_button.SetActive (false);
		rightbutton.SetActive (true);
		EarnedCoins.transform.GetChild (0).gameObject.GetComponent<Text> ().text = PlayerPrefs.GetInt ("Coins", Constant.defaultPlayerCoins).ToString ();

		// Car 0 needs no unlock, so entering the screen resets the saved choice to it.
		PlayerPrefs.SetInt (Constant.SelectedCar, 0);

		// Derives the stored all-unlocked flag from the seven lock keys, where a missing key
		// counts as locked; once set to 1, this class never clears it.
		if(PlayerPrefs.GetInt ("AllVehicleUnlocked", 0)== 0 && PlayerPrefs.GetInt ("CarLock1", 0) == 1 && PlayerPrefs.GetInt ("CarLock2", 0)==1&& PlayerPrefs.GetInt ("CarLock3", 0)==1&& PlayerPrefs.GetInt ("CarLock4", 0) == 1 && PlayerPrefs.GetInt ("CarLock5", 0) ==1 && PlayerPrefs.GetInt ("CarLock6", 0) == 1 && PlayerPrefs.GetInt ("CarLock7", 0) == 1){
			PlayerPrefs.SetInt ("AllVehicleUnlocked", 1);
		}

		// Also hides the buy-all control when the flag was already set on an earlier visit.
		if(PlayerPrefs.GetInt ("AllVehicleUnlocked", 0)== 1){
			UnlockAllTrucks.SetActive (false);
		}



	}

	/// <summary>
	/// Advances one car. Each branch for indices 1 to 7 either shows the price and unlock controls
	/// when that car's lock key is 0, or shows go and saves the index as selected when the key is
	/// 1; a locked car leaves the saved selection at its previous value.
	/// </summary>
	public void moveRight ()
	{
		// Keeps Body_no within the child count, so at the last child only the right-button check
		// at the end runs.
		if (Body_no < CarContainer.transform.childCount - 1) {
			Body_no += 1;
			for (int i = 0; i < CarContainer.transform.childCount; i++) {
				CarContainer.transform.GetChild (i).gameObject.SetActive (false);
			}
				
			CarContainer.transform.GetChild (Body_no).gameObject.SetActive (true);
			if(Body_no ==0)
			{	
				rightbutton.SetActive (true);
				left_button.SetActive (false);
				goButton.SetActive (true);
				unlockdialog.SetActive (false);
				UnlockThisCarButton.SetActive (false);

				setStats (0);

				currentCar = 0;

				Prices.SetActive (false);
				left_button.SetActive (false);
				rightbutton.SetActive (true);
				PlayerPrefs.SetInt (Constant.SelectedCar, 0);
			}
			else if(Body_no ==1)
			{
				left_button.SetActive (true);
				rightbutton.SetActive (true);

				if (PlayerPrefs.GetInt ("CarLock1", 0) == 0) {
					goButton.SetActive (false);
					unlockdialog.SetActive (true);
					UnlockThisCarButton.SetActive (true);
					Prices.SetActive (true);
					Prices.GetComponentInChildren<Text>().text = VehiclePrices [1].ToString();
				} else {
					goButton.SetActive (true);
					unlockdialog.SetActive (false);
					UnlockThisCarButton.SetActive (false);
					Prices.SetActive (false);
					PlayerPrefs.SetInt (Constant.SelectedCar, Body_no);
				}

				setStats (1);

				currentCar = 1;

			}
			else if(Body_no ==2)
			{
				left_button.SetActive (true);
				rightbutton.SetActive (true);
				if (PlayerPrefs.GetInt ("CarLock2", 0) == 0) {
					goButton.SetActive (false);
					unlockdialog.SetActive (true);
					UnlockThisCarButton.SetActive (true);
					Prices.SetActive (true);
					Prices.GetComponentInChildren<Text>().text = VehiclePrices [2].ToString();
				} else {
					goButton.SetActive (true);
					unlockdialog.SetActive (false);
					UnlockThisCarButton.SetActive (false);
					Prices.SetActive (false);
					PlayerPrefs.SetInt (Constant.SelectedCar, Body_no);
				}

				currentCar = 2;

				setStats (2);

			}
			else if(Body_no ==3)
			{
				left_button.SetActive (true);
				rightbutton.SetActive (true);
				if (PlayerPrefs.GetInt ("CarLock3", 0) == 0) {
					goButton.SetActive (false);
					unlockdialog.SetActive (true);
					UnlockThisCarButton.SetActive (true);
					Prices.SetActive (true);
					Prices.GetComponentInChildren<Text>().text = VehiclePrices [3].ToString();
				} else {
					goButton.SetActive (true);
					unlockdialog.SetActive (false);
					UnlockThisCarButton.SetActive (false);
					Prices.SetActive (false);
					PlayerPrefs.SetInt (Constant.SelectedCar, Body_no);
				}

				currentCar = 3;

				setStats (3);

			}
			else if(Body_no ==4)
			{
				left_button.SetActive (true);
				rightbutton.SetActive (true);
				if (PlayerPrefs.GetInt ("CarLock4", 0) == 0) {
					goButton.SetActive (false);
					unlockdialog.SetActive (true);
					UnlockThisCarButton.SetActive (true);
					Prices.SetActive (true);
					Prices.GetComponentInChildren<Text>().text = VehiclePrices [4].ToString();
				} else {
					goButton.SetActive (true);
					unlockdialog.SetActive (false);
					UnlockThisCarButton.SetActive (false);
					Prices.SetActive (false);
					PlayerPrefs.SetInt (Constant.SelectedCar, Body_no);
				}

				currentCar = 4;

				setStats (4);

			}
			else if(Body_no ==5)
			{
				left_button.SetActive (true);
				rightbutton.SetActive (true);
				if (PlayerPrefs.GetInt ("CarLock5", 0) == 0) {
					goButton.SetActive (false);
					unlockdialog.SetActive (true);
					UnlockThisCarButton.SetActive (true);
					Prices.SetActive (true);
					Prices.GetComponentInChildren<Text>().text = VehiclePrices [5].ToString();
				} else {
					goButton.SetActive (true);
					unlockdialog.SetActive (false);
					UnlockThisCarButton.SetActive (false);
					Prices.SetActive (false);
					PlayerPrefs.SetInt (Constant.SelectedCar, Body_no);
				}

				currentCar = 5;

				setStats (5);

			}
			else if(Body_no ==6)
			{
				left_button.SetActive (true);
				rightbutton.SetActive (true);
				if (PlayerPrefs.GetInt ("CarLock6", 0) == 0) {
					goButton.SetActive (false);
					unlockdialog.SetActive (true);
					UnlockThisCarButton.SetActive (true);
					Prices.SetActive (true);
					Prices.GetComponentInChildren<Text>().text = VehiclePrices [6].ToString();
				} else {
					goButton.SetActive (true);
					unlockdialog.SetActive (false);
					UnlockThisCarButton.SetActive (false);
					Prices.SetActive (false);
					PlayerPrefs.SetInt (Constant.SelectedCar, Body_no);
				}

				currentCar = 6;

				setStats (6);

			}
			else if(Body_no ==7)
			{
				left_button.SetActive (true);
				// Index 7 is treated as the end of the row, so the right button is hidden here
				// regardless of child count.
				rightbutton.SetActive (false);
				if (PlayerPrefs.GetInt ("CarLock7", 0) == 0) {
					goButton.SetActive (false);
					unlockdialog.SetActive (true);
					UnlockThisCarButton.SetActive (true);
					Prices.SetActive (true);
					Prices.GetComponentInChildren<Text>().text = VehiclePrices [7].ToString();
				} else {
					goButton.SetActive (true);
					unlockdialog.SetActive (false);
					UnlockThisCarButton.SetActive (false);
					Prices.SetActive (false);
					PlayerPrefs.SetInt (Constant.SelectedCar, Body_no);
				}

				currentCar = 7;

				setStats (7);

			}

		}
		// Covers the end of the row by child count: with 8 children, moving from 6 to 7 hides the
		// right button both here and in the branch above.
		if (Body_no == CarContainer.transform.childCount - 1) {
			rightbutton.SetActive (false);
		}

	}

	/// <summary>
	/// Mirror of moveRight: steps back one car with the same per-index lock handling; at index 0
	/// the left button is hidden and car 0 is saved as selected without any lock check.
	/// </summary>
	public void moveLeft ()
	{
		// At index 0 the call does nothing, so the index never drops below zero.
		if (Body_no > 0) {
			Body_no -= 1;
			for (int i = 0; i < CarContainer.transform.childCount; i++) {
				CarContainer.transform.GetChild (i).gameObject.SetActive (false);
			}

			CarContainer.transform.GetChild (Body_no).gameObject.SetActive (true);

			if (Body_no == 0) {
				left_button.SetActive (false);
				rightbutton.SetActive (true);
				goButton.SetActive (true);
				unlockdialog.SetActive (false);
				UnlockThisCarButton.SetActive (false);

				Prices.SetActive (false);
				PlayerPrefs.SetInt (Constant.SelectedCar, 0);

				currentCar = 0;

				setStats (0);
			} else if (Body_no == 1) {
				left_button.SetActive (true);
				rightbutton.SetActive (true);
				if (PlayerPrefs.GetInt ("CarLock1", 0) == 0) {
					goButton.SetActive (false);
					unlockdialog.SetActive (true);
					UnlockThisCarButton.SetActive (true);
					Prices.SetActive (true);
					Prices.GetComponentInChildren<Text>().text = VehiclePrices [1].ToString();
				} else {
					goButton.SetActive (true);
					unlockdialog.SetActive (false);
					UnlockThisCarButton.SetActive (false);
					Prices.SetActive (false);
					PlayerPrefs.SetInt (Constant.SelectedCar, Body_no);
				}
				currentCar = 1;

				setStats (1);
			} else if (Body_no == 2) {
				left_button.SetActive (true);
				rightbutton.SetActive (true);
				if (PlayerPrefs.GetInt ("CarLock2", 0) == 0) {
					goButton.SetActive (false);
					unlockdialog.SetActive (true);
					UnlockThisCarButton.SetActive (true);
					Prices.SetActive (true);
					Prices.GetComponentInChildren<Text>().text = VehiclePrices [2].ToString();
				} else {
					goButton.SetActive (true);
					unlockdialog.SetActive (false);
					UnlockThisCarButton.SetActive (false);
					Prices.SetActive (false);
					PlayerPrefs.SetInt (Constant.SelectedCar, Body_no);
				}
				currentCar = 2;

				setStats (2);
			} else if (Body_no == 3) {
				left_button.SetActive (true);
				rightbutton.SetActive (true);
				if (PlayerPrefs.GetInt ("CarLock3", 0) == 0) {
					goButton.SetActive (false);
					unlockdialog.SetActive (true);
					UnlockThisCarButton.SetActive (true);
					Prices.SetActive (true);
					Prices.GetComponentInChildren<Text>().text = VehiclePrices [3].ToString();
				} else {
					goButton.SetActive (true);
					unlockdialog.SetActive (false);
					UnlockThisCarButton.SetActive (false);
					Prices.SetActive (false);
					PlayerPrefs.SetInt (Constant.SelectedCar, Body_no);
				}
				currentCar = 3;
				setStats (3);
			} else if (Body_no == 4) {
				left_button.SetActive (true);
				rightbutton.SetActive (true);
				if (PlayerPrefs.GetInt ("CarLock4", 0) == 0) {
					goButton.SetActive (false);
					unlockdialog.SetActive (true);
					UnlockThisCarButton.SetActive (true);
					Prices.SetActive (true);
					Prices.GetComponentInChildren<Text>().text = VehiclePrices [4].ToString();
				} else {
					goButton.SetActive (true);
					unlockdialog.SetActive (false);
					UnlockThisCarButton.SetActive (false);
					Prices.SetActive (false);
					PlayerPrefs.SetInt (Constant.SelectedCar, Body_no);
				}
				currentCar = 4;

				setStats (4);
			} else if (Body_no == 5) {
				left_button.SetActive (true);
				rightbutton.SetActive (true);
				if (PlayerPrefs.GetInt ("CarLock5", 0) == 0) {
					goButton.SetActive (false);
					unlockdialog.SetActive (true);
					UnlockThisCarButton.SetActive (true);
					Prices.SetActive (true);
					Prices.GetComponentInChildren<Text>().text = VehiclePrices [5].ToString();
				} else {
					goButton.SetActive (true);
					unlockdialog.SetActive (false);
					UnlockThisCarButton.SetActive (false);
					Prices.SetActive (false);
					PlayerPrefs.SetInt (Constant.SelectedCar, Body_no);
				}

				currentCar = 5;

				setStats (5);

			} else if (Body_no == 6) {
				left_button.SetActive (true);
				rightbutton.SetActive (true);
				if (PlayerPrefs.GetInt ("CarLock6", 0) == 0) {
					goButton.SetActive (false);
					unlockdialog.SetActive (true);
					UnlockThisCarButton.SetActive (true);
					Prices.SetActive (true);
					Prices.GetComponentInChildren<Text>().text = VehiclePrices [6].ToString();
				} else {
					goButton.SetActive (true);
					unlockdialog.SetActive (false);
					UnlockThisCarButton.SetActive (false);
					Prices.SetActive (false);
					PlayerPrefs.SetInt (Constant.SelectedCar, Body_no);
				}

				currentCar = 6;

				setStats (6);

			} else if (Body_no == 7) {
				
				left_button.SetActive (true);
				rightbutton.SetActive (false);
				if (PlayerPrefs.GetInt ("CarLock7", 0) == 0) {
					goButton.SetActive (false);
					unlockdialog.SetActive (true);
					UnlockThisCarButton.SetActive (true);
					Prices.SetActive (true);
					Prices.GetComponentInChildren<Text>().text = VehiclePrices [7].ToString();
				} else {
					goButton.SetActive (true);
					unlockdialog.SetActive (false);
					UnlockThisCarButton.SetActive (false);
					Prices.SetActive (false);
					PlayerPrefs.SetInt (Constant.SelectedCar, Body_no);
				}

				currentCar = 7;

				setStats (7);

			}
		}
	}

	/// <summary>
	/// Buys the car at currentCar with coins. If the stored balance covers that index's price, it
	/// sets the car's lock key to 1, subtracts the price, refreshes both coin labels and swaps the
	/// unlock controls for the go button; otherwise it only shows LessCash. A currentCar of 0
	/// matches no branch.
	/// </summary>
	public void UnlockThisTruck()
	{
		if (currentCar == 1) {
			// Example: 1000 coins against a price of 600 passes and stores 400, while 500 coins
			// fails and writes nothing; a balance equal to the price passes.
			if ((PlayerPrefs.GetInt ("Coins", Constant.defaultPlayerCoins) >= VehiclePrices [1])) {

				PlayerPrefs.SetInt ("CarLock1", 1);
				int temp = PlayerPrefs.GetInt("Coins", Constant.defaultPlayerCoins);
				print ("Temp before modification"+temp);
				temp = temp-VehiclePrices [1];

				print ("Temp after modification"+temp);
				PlayerPrefs.SetInt ("Coins", temp);
				EarnedCoins.transform.GetChild (0).gameObject.GetComponent<Text> ().text = PlayerPrefs.GetInt ("Coins", Constant.defaultPlayerCoins).ToString ();

				MMS.CoinsText.text = PlayerPrefs.GetInt ("Coins", Constant.defaultPlayerCoins).ToString ();
				goButton.SetActive (true);
				unlockdialog.transform.gameObject.SetActive (false);
				UnlockThisCarButton.transform.gameObject.SetActive (false);
				Prices.SetActive (false);
			} else {
				LessCash.transform.gameObject.SetActive (true);
			}
		} else if (currentCar == 2) {
			if ((PlayerPrefs.GetInt ("Coins", Constant.defaultPlayerCoins) >= VehiclePrices [2])) {

				PlayerPrefs.SetInt ("CarLock2", 1);
				int temp = PlayerPrefs.GetInt("Coins", Constant.defaultPlayerCoins);
				print ("Temp before modification"+temp);
				temp = temp-VehiclePrices [2];

				print ("Temp after modification"+temp);
				PlayerPrefs.SetInt ("Coins", temp);
				EarnedCoins.transform.GetChild (0).gameObject.GetComponent<Text> ().text = PlayerPrefs.GetInt ("Coins", Constant.defaultPlayerCoins).ToString ();

				MMS.CoinsText.text = PlayerPrefs.GetInt ("Coins", Constant.defaultPlayerCoins).ToString ();
				goButton.SetActive (true);
				unlockdialog.transform.gameObject.SetActive (false);
				UnlockThisCarButton.transform.gameObject.SetActive (false);
				Prices.SetActive (false);
			} else {
				LessCash.transform.gameObject.SetActive (true);
			}
		} else if (currentCar == 3) {
			if ((PlayerPrefs.GetInt ("Coins", Constant.defaultPlayerCoins) >= VehiclePrices [3])) {

				PlayerPrefs.SetInt ("CarLock3", 1);
				int temp = PlayerPrefs.GetInt("Coins", Constant.defaultPlayerCoins);
				print ("Temp before modification"+temp);
				temp = temp-VehiclePrices [3];

				print ("Temp after modification"+temp);
				PlayerPrefs.SetInt ("Coins", temp);
				EarnedCoins.transform.GetChild (0).gameObject.GetComponent<Text> ().text = PlayerPrefs.GetInt ("Coins", Constant.defaultPlayerCoins).ToString ();

				MMS.CoinsText.text = PlayerPrefs.GetInt ("Coins", Constant.defaultPlayerCoins).ToString ();
				goButton.SetActive (true);
				unlockdialog.transform.gameObject.SetActive (false);
				UnlockThisCarButton.transform.gameObject.SetActive (false);
				Prices.SetActive (false);
			} else {
				LessCash.transform.gameObject.SetActive (true);
			}
		} else if (currentCar == 4) {
			if ((PlayerPrefs.GetInt ("Coins", Constant.defaultPlayerCoins) >= VehiclePrices [4])) {

				PlayerPrefs.SetInt ("CarLock4", 1);
				int temp = PlayerPrefs.GetInt("Coins", Constant.defaultPlayerCoins);
				print ("Temp before modification"+temp);
				temp = temp-VehiclePrices [4];

				print ("Temp after modification"+temp);
				PlayerPrefs.SetInt ("Coins", temp);
				EarnedCoins.transform.GetChild (0).gameObject.GetComponent<Text> ().text = PlayerPrefs.GetInt ("Coins", Constant.defaultPlayerCoins).ToString ();

				MMS.CoinsText.text = PlayerPrefs.GetInt ("Coins", Constant.defaultPlayerCoins).ToString ();
				goButton.SetActive (true);
				unlockdialog.transform.gameObject.SetActive (false);
				UnlockThisCarButton.transform.gameObject.SetActive (false);
				Prices.SetActive (false);
			} else {
				LessCash.transform.gameObject.SetActive (true);
			}
		} else if (currentCar == 5) {
			if ((PlayerPrefs.GetInt ("Coins", Constant.defaultPlayerCoins) >= VehiclePrices [5])) {

				PlayerPrefs.SetInt ("CarLock5", 1);
				int temp = PlayerPrefs.GetInt("Coins", Constant.defaultPlayerCoins);
				print ("Temp before modification"+temp);
				temp = temp-VehiclePrices [5];

				print ("Temp after modification"+temp);
				PlayerPrefs.SetInt ("Coins", temp);
				EarnedCoins.transform.GetChild (0).gameObject.GetComponent<Text> ().text = PlayerPrefs.GetInt ("Coins", Constant.defaultPlayerCoins).ToString ();

				MMS.CoinsText.text = PlayerPrefs.GetInt ("Coins", Constant.defaultPlayerCoins).ToString ();
				goButton.SetActive (true);
				unlockdialog.transform.gameObject.SetActive (false);
				UnlockThisCarButton.transform.gameObject.SetActive (false);
				Prices.SetActive (false);
			} else {
				LessCash.transform.gameObject.SetActive (true);
			}
		} else if (currentCar == 6) {
			if ((PlayerPrefs.GetInt ("Coins", Constant.defaultPlayerCoins) >= VehiclePrices [6])) {

				PlayerPrefs.SetInt ("CarLock6", 1);
				int temp = PlayerPrefs.GetInt("Coins", Constant.defaultPlayerCoins);
				print ("Temp before modification"+temp);
				temp = temp-VehiclePrices [6];

				print ("Temp after modification"+temp);
				PlayerPrefs.SetInt ("Coins", temp);
				EarnedCoins.transform.GetChild (0).gameObject.GetComponent<Text> ().text = PlayerPrefs.GetInt ("Coins", Constant.defaultPlayerCoins).ToString ();

				MMS.CoinsText.text = PlayerPrefs.GetInt ("Coins", Constant.defaultPlayerCoins).ToString ();
				goButton.SetActive (true);
				unlockdialog.transform.gameObject.SetActive (false);
				UnlockThisCarButton.transform.gameObject.SetActive (false);
				Prices.SetActive (false);
			} else {
				LessCash.transform.gameObject.SetActive (true);
			}
		} else if (currentCar == 7) {
			if ((PlayerPrefs.GetInt ("Coins", Constant.defaultPlayerCoins) >= VehiclePrices [7])) {

				PlayerPrefs.SetInt ("CarLock7", 1);
				PlayerPrefs.SetInt ("Coins", PlayerPrefs.GetInt ("Coins", Constant.defaultPlayerCoins) - VehiclePrices [7]);
				EarnedCoins.transform.GetChild (0).gameObject.GetComponent<Text> ().text = PlayerPrefs.GetInt ("Coins", Constant.defaultPlayerCoins).ToString();

				MMS.CoinsText.text = PlayerPrefs.GetInt ("Coins", Constant.defaultPlayerCoins).ToString ();
				goButton.SetActive (true);
				unlockdialog.transform.gameObject.SetActive (false);
				UnlockThisCarButton.transform.gameObject.SetActive (false);
				Prices.SetActive (false);
			} else {
				LessCash.transform.gameObject.SetActive (true);
			}
		}
		// goButton is active only when the current car is unlocked, either already or by the
		// purchase above, so a failed purchase leaves the saved choice unchanged.
		if (goButton.activeSelf) {
			PlayerPrefs.SetInt (Constant.SelectedCar, currentCar);
		}
		// Runs after every attempt, so buying the last locked car hides the buy-all control right
		// away.
		checkAllTruckUnlocked ();
	}

	//NowLoadLevel
	public void NowLoadLevel ()
	{
		// Hides the banner ad before the loading screen appears.
		ConsoliAds.Instance.HideBanner ();
		loadingScreenObject.SetActive (true);
		// Writes currentCar without checking its lock key; the lock checks are in moveRight,
		// moveLeft and UnlockThisTruck.
		PlayerPrefs.SetInt (Constant.SelectedCar, currentCar);
		// Scene loading is left to MainMenuScript; this method only prepares the saved choice and
		// the loading screen.
		MMS.loadGameplayScene ();

	}

	public void Home ()
	{
		// Loads the home scene asynchronously through the coroutine below, which shows the loading
		// screen first.
		StartCoroutine (LoadScene (Constant.HomeScreen));
	}
	public void BackButton()
	{
		// Refreshes the coin label before leaving, so it matches the balance when the screen is
		// next shown.
		EarnedCoins.transform.GetChild (0).gameObject.GetComponent<Text> ().text = PlayerPrefs.GetInt ("Coins", Constant.defaultPlayerCoins).ToString ();

		// Swaps back to the main menu camera and shows the level selection canvas and MMS
		// background; setUpCarSelection reverses the camera change on the next enable.
		CarSelectionCamera.SetActive (false);
		mainMenuCamera.SetActive (true);
		CarSelectionCanvas.SetActive (false);
		LevelSelectionCanvas.SetActive (true);
		CarSelectionStuff.SetActive (false);
		MMS.mainBackground.SetActive (true);


	}

	/// <summary>
	/// Shows the loading screen, then yields on the async load, so the log line runs only once the
	/// new scene has loaded.
	/// </summary>
	IEnumerator LoadScene (string SceneName)
	{

		loadingScreenObject.SetActive (true);
		AsyncOperation async = Application.LoadLevelAsync (SceneName);
		yield return async;
		Debug.Log ("Loading complete" + SceneName);

	}
	public void unlockAllTrucks()
	{
		// Entry 2 of the SKU list is the buy-all item; PurchaseSuccessful and PurchaseFailed
		// compare against the same entry.
		HandlerIAPItem (GSSInAppPurchases.instance.SKUS [2].ID);
	}

	public void HandlerIAPItem(string id){
		// Passes this object as the listener, so the store result comes back through
		// PurchaseSuccessful, PurchaseFailed or PurchaseCanceled.
		GSSInAppPurchases.PurchaseItem (id, this);
	}

	/// <summary>
	/// Hides the buy-all control when all seven lock keys read 1; unlike setUpCarSelection, it does
	/// not write the AllVehicleUnlocked flag, which is set on the next enable.
	/// </summary>
	private void checkAllTruckUnlocked() {
		if (PlayerPrefs.GetInt ("CarLock1", 0) == 1 && PlayerPrefs.GetInt ("CarLock2", 0) == 1 
			&& PlayerPrefs.GetInt ("CarLock3", 0) == 1 && PlayerPrefs.GetInt ("CarLock4", 0) == 1 && PlayerPrefs.GetInt ("CarLock5", 0) == 1
			&& PlayerPrefs.GetInt ("CarLock6", 0) == 1 && PlayerPrefs.GetInt ("CarLock7", 0) == 1) {

			UnlockAllTrucks.SetActive (false);
		}

	}
	/// <summary>
	/// Grants the buy-all item by setting every lock key to 1, then hides the unlock controls for
	/// the car on screen and shows go. The saved selection is not written here, and
	/// AllVehicleUnlocked is left for setUpCarSelection to set on the next enable, since all seven
	/// keys now read 1.
	/// </summary>
	public void PurchaseSuccessful(string id)
	{
		
		if(GSSInAppPurchases.instance.SKUS[2].ID.Equals(id))
		{
			PlayerPrefs.SetInt ("CarLock1", 1);
			PlayerPrefs.SetInt ("CarLock2", 1);
			PlayerPrefs.SetInt ("CarLock3", 1);
			PlayerPrefs.SetInt ("CarLock4", 1);
			PlayerPrefs.SetInt ("CarLock5", 1);
			PlayerPrefs.SetInt ("CarLock6", 1);
			PlayerPrefs.SetInt ("CarLock7", 1);

			goButton.SetActive (true);
			unlockdialog.transform.gameObject.SetActive (false);
			UnlockThisCarButton.transform.gameObject.SetActive (false);
			Prices.SetActive (false);
			UnlockAllTrucks.SetActive (false);
		}
	}

	public void PurchaseFailed(string id)
	{
		if(GSSInAppPurchases.instance.SKUS[2].ID.Equals(id))
		{
		}
	}

	public void PurchaseCanceled (string sku)
	{
	}


	void OnApplicationQuit(){
	}

}
