/*
 * Sets a level-select button's interactable state from the progress values in Constant. On press
 * it plays a click sound, stores the chosen level for small-level buttons and asks the menu to
 * load gameplay.
 */
using UnityEngine;
using UnityEngine.UI;
public class LevelButtonController : MonoBehaviour
{

	public int LevelNumber;
	public Text LevelText;
	public int level = 1;
	public bool IsSmallLevel;
	public bool IsMediumLevel;
	public bool IsHighLevel;
	public MainMenuScript menu;

	// Use this for initialization
	void Start ()
	{
		refreshLevel ();
	}

	/// <summary>
	/// A small-level button unlocks once currentLevel reaches its level, so level 5 stays locked at
	/// currentLevel 4. Buttons with neither IsSmallLevel nor IsHighLevel set are left unchanged.
	/// </summary>
	public void refreshLevel()
	{
		if (IsSmallLevel) {
			
			if (Constant.currentLevel>= level) {
				GetComponent<Button> ().interactable = true;
			} else {				
				GetComponent<Button> ().interactable = false;	
			}
		
		}
		if (IsHighLevel) {

			// Below level 30, high-level buttons follow NumberOfLeveUnlock instead, and they hide
			// their text while locked.
			if (Constant.currentLevel <30)
			{
				if (Constant.NumberOfLeveUnlock >= level)
				{
					GetComponent<Button> ().interactable = true;
					LevelText.gameObject.SetActive (true);
				} else
				{				
					GetComponent<Button> ().interactable = false;	
					LevelText.gameObject.SetActive (false);
				}

			}
			else
			{
				if (Constant.currentLevel >= level) {
					GetComponent<Button> ().interactable = true;
					LevelText.gameObject.SetActive (true);
				} else {				
					GetComponent<Button> ().interactable = false;	
					LevelText.gameObject.SetActive (false);
				}
			}

		}

	}



	public void OnPlayPressed ()
	{
		if(GameObject.FindGameObjectWithTag ("Sound"))
		{
			GameObject.FindGameObjectWithTag ("Sound").GetComponent<SoundManager> ().PlaySound ((int)Constant.SoundPosition.BUTTONPRESS);
		}

		if (IsSmallLevel) {
			Constant.Selected_Level = level;
		}
		LoadGamePlay ();
	}
	public void LoadGamePlay()
	{
		menu.loadGameplayScene ();
	}
}
