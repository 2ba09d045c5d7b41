/*
 * Hides or shows this lock overlay from the shared progress values in Constant. When pressed, it
 * asks the menu to offer unlocking the next level. Start copies the inspector level into
 * LevelNumber and then calls refreshLevel. The three tier flags are checked one after another, so
 * if more than one is set, the last check decides.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LockedButtonController : MonoBehaviour
{
	public int level = 1;
	/// <summary>
	/// Holds the starting level, so the 10 or 20 offset in OnLockedPressed is applied only while
	/// level still equals it, which means once.
	/// </summary>
	public int LevelNumber;
	public bool IsSmallLevel;
	public bool IsMediumLevel;
	public bool IsHighLevel;
	public MainMenuScript menu;

	public System.Action LevelUnlock;
	// Start is called before the first frame update
	void Start()
    {
		LevelNumber = level;


		refreshLevel();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
	public void refreshLevel()
	{
		if (IsSmallLevel)
		{
			if (Constant.currentLevel >= level)
			{
				this.gameObject.SetActive(false);

			}
			else
			{
				this.gameObject.SetActive(true);

			}
		}
		if(IsMediumLevel)
		{
			// Below 20, the medium tier compares against NumberOfLeveUnlock instead of
			// currentLevel, so level 12 with NumberOfLeveUnlock 12 hides the lock.
			if(Constant.currentLevel<20)
			{
				if(Constant.NumberOfLeveUnlock>=level)
				{
					this.gameObject.SetActive(false);

				}
				else
				{
					this.gameObject.SetActive(true);

				}
			}
			else
			{
				if (Constant.currentLevel >= level)
				{
					this.gameObject.SetActive(false);

				}
				else
				{
					this.gameObject.SetActive(true);

				}
			}
		}
		if (IsHighLevel)
		{
			if (Constant.currentLevel < 30)
			{
				if (Constant.NumberOfLeveUnlock >= level)
				{
					this.gameObject.SetActive(false);

				}
				else
				{
					this.gameObject.SetActive(true);

				}
			}
			else
			{
				if (Constant.currentLevel >= level)
				{
					this.gameObject.SetActive(false);

				}
				else
				{
					this.gameObject.SetActive(true);

				}
			}
		}
	}

	public void OnLockedPressed()
	{
		if (IsMediumLevel && Constant.currentLevel>10 && LevelNumber==level)
		{
			level = level + 10;
		}
		else if (IsHighLevel && Constant.currentLevel > 20 && LevelNumber == level)
		{
			level = level + 20;
		}
		// Example: a medium button with level 2 and currentLevel 11 becomes level 12, which equals
		// 11+1, so the dialog opens.
		if (Constant.currentLevel+1 == level)
		{
			LevelUnlock = UnlockLevel;
			menu.ShowNextLevelUnlockDialog(LevelUnlock);
		}
	}

	public void UnlockLevel()
	{
		this.gameObject.SetActive(false);

	}
}
