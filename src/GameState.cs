using UnityEngine;
using System.Collections;

public class GameState : MonoBehaviour
{
	

	public bool Cleardata;

	// Use this for initialization
	void Awake ()
	{

		Constant.currentLevel = PlayerPrefs.GetInt (Constant.level);
		if (Constant.currentLevel == 0) {
			PlayerPrefs.SetInt (Constant.level, 1);
			Constant.currentLevel = PlayerPrefs.GetInt (Constant.level);
		}

		Constant.NumberOfLeveUnlock = PlayerPrefs.GetInt (Constant.level) % 10;

	}
		
	// Use this for initialization
	void Start ()
	{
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
