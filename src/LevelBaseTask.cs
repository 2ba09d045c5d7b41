/*
 * Runs a level's enemy waves. Constant.EnemyTaskLevelBase holds the enemies left in the current
 * wave: it is seeded from WaveTask[index] and decremented by HealthScript on each kill. Update
 * polls it. With waves left, it moves to the next wave's target and plays a garage cutscene that
 * then releases that wave's cars. On the last wave it asks the HUD for the level-complete dialog
 * once.
 */
using UnityEngine;
using System.Collections;

public class LevelBaseTask : MonoBehaviour {



	public GameObject BackCamera;
	/// <summary>
	/// Counts the waves still to play, including the current one.
	/// </summary>
	public int EnemyWaves;
	public int[] WaveTask;
	public GameObject MainCamera;
	private GameObject canvas;
	public GameObject GarageCamera;
	public GameObject[] CarAnimation;
	public Animator GarageDoorAnimation;
	public GameObject[] carsWave2;
	public GameObject[] carsWave3;

	GameObject SoundManager;
	bool isLevelComplete;
	bool isWave;
	public int index;
	bool IsBackcamera;
	public GameObject[] EnemyObject;
	public GameObject _player;
	void Start () 
	{

		Constant.EnemyTaskLevelBase = WaveTask[index];
		MainCamera = GameObject.FindGameObjectWithTag ("MainCamera");
		canvas = GameObject.FindGameObjectWithTag ("Menu");
		SoundManager = GameObject.FindGameObjectWithTag ("Sound");
		StartCoroutine (AssignPlayer ());
	}

	IEnumerator AssignPlayer (){
		yield return new WaitForSeconds (2);
		_player = GameObject.FindGameObjectWithTag ("Player");
	}

	public void EnableAllInitailEnemies()
	{
		for (int a = 0; a < EnemyObject.Length; a++) 
		{
			EnemyObject [a].SetActive (true);
		}
	}
	void Update()
	{
		if (Constant.EnemyTaskLevelBase <= 0 && !isLevelComplete) 
		{
			// With EnemyWaves 3 and WaveTask {4,3,5}, four kills bring EnemyWaves to 2, index to 1
			// and the target to 3.
			if (EnemyWaves > 1)
			{
				EnemyWaves -= 1;
				index++;
				Constant.EnemyTaskLevelBase = WaveTask [index];
				StartCoroutine (Showgarage());

			}
			else
			{

				GameObject.FindGameObjectWithTag ("Menu").GetComponent<GamePlayHud> ().ShowLevelCompleteDialog ();
				isLevelComplete = true;
			}
		}

	}
	IEnumerator Showgarage()
	{
		yield return new WaitForSeconds (1);
		if (_player) {
			BackCamera = _player.GetComponent<HealthScript> ().BackCameraObject;
			// Heals the player by 25% of starting health, written straight into currentHealth.
			_player.GetComponent<HealthScript> ().currentHealth += _player.GetComponent<HealthScript> ().startingHealth * 0.25f;
		}
		canvas.SetActive (false);
		// Remembers whether the rear camera was on, so HidegarageAnimation can turn it back on.
		if (BackCamera.activeSelf) 
		{
			BackCamera.SetActive (false);
			IsBackcamera = true;
		}
		MainCamera.SetActive (false);
		GarageCamera.SetActive (true);
		// index has already been advanced, so the second wave plays CarAnimation[0].
		CarAnimation [index-1].SetActive(true);
		yield return new WaitForSeconds (3);
		GarageDoorAnimation.enabled = true;
		yield return new WaitForSeconds (2);
		StartCoroutine (HidegarageAnimation ());
	}

	IEnumerator HidegarageAnimation()
	{
		yield return new WaitForSeconds (1);
		canvas.SetActive (true);
		if (IsBackcamera)
		{
			BackCamera.SetActive (true);
			IsBackcamera = false;
		}
		MainCamera.SetActive (true);
		GarageCamera.SetActive (false);
		// The first child of the animated car becomes a live enemy, and the second child is
		// hidden.
		CarAnimation [index-1].transform.GetChild (0).gameObject.GetComponent<HealthScript> ().enabled = true;
		CarAnimation [index-1].transform.GetChild (0).gameObject.GetComponent<EnemyDamage> ().enabled = true;
		CarAnimation [index-1].transform.GetChild (1).gameObject.SetActive(false);
		GarageDoorAnimation.enabled = true;
		// Levels 5 and below activate carsWave2 at every transition, skipping empty slots. Higher
		// levels choose the set from the remaining count: 2 activates carsWave2, 1 activates
		// carsWave3.
		if (Constant.Selected_Level <= 5)
		{
			for (int a = 0; a < carsWave2.Length; a++)
			{
				if (carsWave2 [a]) {
					carsWave2 [a].SetActive (true);
				}		
			}
		} 
		else if(Constant.Selected_Level>5)
		{
			if (EnemyWaves ==2) {
				for (int a = 0; a < carsWave2.Length; a++)
				{
					carsWave2 [a].SetActive (true);
				}

			}
			print ("EnemyWaves " + EnemyWaves);
			if (EnemyWaves == 1) {
				for (int a = 0; a < carsWave3.Length; a++)
				{
					carsWave3 [a].SetActive (true);
				}

			}
		}
	}
} //end class
