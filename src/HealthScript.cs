/*
 * Tracks health for both player and enemy cars. For enemies, Damage scales a health bar on its z
 * axis. At zero it disables driving, AI and further damage, and decrements
 * Constant.EnemyTaskLevelBase, which LevelBaseTask polls to end a wave. For the player, Damage
 * sends the health ratio to GamePlayHud and opens the fail dialog once at zero. HideCar swaps the
 * intact model for the wrecked one and later destroys enemies. The HUD can revive the player with
 * reSpawnPlayerCar.
 */
using UnityEngine;
using System.Collections;

public class HealthScript : MonoBehaviour
{
    public float startingHealth;            
    public float currentHealth;      
    public GameObject destroyedObjects;	
	public GameObject NotDestroyedObjects;	
	public GameObject HealthBar;
	public GameObject SmokeParticle;
	public GameObject Wheel;

	/// <summary>
	/// Found only in the gameplay scene. Calls that use it are guarded by the same scene check,
	/// except reSpawnPlayerCar and UpdateHealth.
	/// </summary>
	private GamePlayHud Menu;
	public GameObject BackCameraObject;
	private bool isBackCameraOn;
	Vector3 scale;
	bool show_fail_once = false;

	// Use this for initialization
	void Start ()
    {
        currentHealth = startingHealth;
		if (Application.loadedLevelName == Constant.GameplayScreen)
		{
			Menu = FindObjectOfType<GamePlayHud> ().GetComponent<GamePlayHud> ();
		}
    }

    public void Damage(float damage)
    {
		// A player with the unlimited-health purchase keeps full health. The HUD update and smoke
		// checks below still run.
		if (!(gameObject.tag == "Player" && PlayerPrefs.GetInt ("unlimitedhealth", 0) == 1)) 
		{
			currentHealth -= damage;
		}
		if(gameObject.tag == "Enemy")
		{
			scale=HealthBar.transform.localScale;
			scale.z = currentHealth / startingHealth ;
			HealthBar.transform.localScale = scale;
			// The enabled check makes the death branch run only once. This component is disabled
			// inside it, so later hits cannot decrement the wave counter again.
			if (currentHealth <= 0 && gameObject.GetComponent<HealthScript> ().enabled) 
			{
				Constant.EnemyTaskLevelBase--;
				HealthBar.SetActive (false);
				gameObject.GetComponent<RCC_CarControllerV3> ().enabled = false;
				gameObject.GetComponent<RCC_AICarController> ().enabled = false;
				if(gameObject.GetComponent<EnemyDamage>())
				{
					gameObject.GetComponent<EnemyDamage> ().enabled = false;
				}
				if(gameObject.GetComponent<HealthScript>())
				{
					gameObject.GetComponent<HealthScript> ().enabled = false;
				}
				if(gameObject.CompareTag("Player"))
				{
					Wheel.SetActive (false);
				}
				StartCoroutine (HideCar ());
			} 
			else if (currentHealth / startingHealth <= 0.5f) 
			{
				SmokeParticle.SetActive (true);	
			}
		}
		if (gameObject.tag == "Player") 
		{
			if (Application.loadedLevelName == Constant.GameplayScreen)
			{
				Menu.UpdateHeealth (currentHealth / startingHealth);
			}

			if (currentHealth <= 0) 
			{ 
				if (Application.loadedLevelName == Constant.GameplayScreen && !show_fail_once) 
				{
					// The flag stops repeated hits at zero health from reopening the fail dialog.
					show_fail_once = true;
					Menu.ShowFailedDialog ();
				}

				StartCoroutine (HideCar ());
			} 
			else if(currentHealth / startingHealth <= 0.4f)
			{
				SmokeParticle.SetActive (true);
			}
		}

    }

	IEnumerator HideCar()
	{
		// Clamps health to 0 and hides the intact model, then shows the wrecked one 0.3 s later.
		if (currentHealth <= 0) {
			currentHealth = 0;
			NotDestroyedObjects.SetActive (false);
			yield return new WaitForSeconds (0.3f);
			destroyedObjects.SetActive (true);
		}
		yield return new WaitForSeconds (3);
		// After 3 s, enemies and cars in the home screen are destroyed. A player in gameplay stays
		// so that it can be respawned.
		if (Application.loadedLevelName == Constant.HomeScreen || gameObject.CompareTag ("Enemy")) 
		{
			Destroy (gameObject);
			Resources.UnloadUnusedAssets ();
		}
	}	
	public void OnBackCamera()
	{
		if (!isBackCameraOn) 
		{
			BackCameraObject.SetActive (true);
			gameObject.GetComponent<RadarSystem>().enabled = false;
			isBackCameraOn = true;
		} 
		else 
		{
			BackCameraObject.SetActive (false);
			gameObject.GetComponent<RadarSystem>().enabled = true;
			isBackCameraOn = false;
		}

	}

	public void reSpawnPlayerCar()
	{
		// Revives at half health: with a start of 200, health becomes 100 and the bar shows 0.5.
		// The car is then set upright and lifted 3 units.
		currentHealth = startingHealth / 2;
		Menu.UpdateHeealth (currentHealth / startingHealth);
		NotDestroyedObjects.SetActive (true);
		destroyedObjects.SetActive (false);
		SmokeParticle.SetActive (false);
		transform.rotation = Quaternion.identity;
		transform.position = new Vector3 (transform.position.x, transform.position.y + 3, transform.position.z);
	}

	public void UpdateHealth()
	{
		// Adds 30% of the starting health, capped at full. With a start of 100, 80 becomes 110 and
		// is clamped to 100.
		currentHealth += startingHealth * 0.3f;
		if (currentHealth >= startingHealth)
		{
			currentHealth = startingHealth;
		}

		Menu.UpdateHeealth (currentHealth / startingHealth);
	}
}
