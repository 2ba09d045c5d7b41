using UnityEngine;
using System.Collections;

public class GameState : MonoBehaviour
{
	

	public bool Cleardata;

	// Use this for initialization
	void Awake ()
	{

		// PlayerPrefs.GetInt returns 0 for a missing key, so 0 means no saved progress, and the
		// save is seeded with level 1.
		Constant.currentLevel = PlayerPrefs.GetInt (Constant.level);
		if (Constant.currentLevel == 0) {
			PlayerPrefs.SetInt (Constant.level, 1);
			Constant.currentLevel = PlayerPrefs.GetInt (Constant.level);
		}

		// the medium and high level buttons read this as the levels open in their episode: 0 at 10 and 20 keeps the next episode locked
		Constant.NumberOfLeveUnlock = PlayerPrefs.GetInt (Constant.level) % Constant.totalEpisodeLevel;

	}
		
	// Use this for initialization
	void Start ()
	{
		// This object survives scene loads. Awake, and with it the progress read, runs once per
		// instance.
		DontDestroyOnLoad (gameObject);
	}
	IEnumerator LoadMenuScene()
	{
		yield return new WaitForSeconds (0.1f);
		Application.LoadLevel("MainMenu");
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	void OnApplicationQuit()
	{
	
	}



}
