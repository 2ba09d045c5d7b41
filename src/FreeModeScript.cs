/*
 * Runs a repeating chain of enemy waves in free mode, driven by the shared counter
 * Constant.EnemyTaskLevelBase. Update advances to the next wave once that counter falls to zero or
 * below, reloads it and starts Showgarage. Showgarage waits 4 seconds, then swaps to the garage
 * camera and car animation and chains HidegarageAnimation. That coroutine waits 10 more seconds,
 * restores the normal view, spawns two enemy cars and calls UpdateHealth on the player's
 * HealthScript. Both coroutines read the same index.
 */
using UnityEngine;
using System.Collections;

public class FreeModeScript : MonoBehaviour {  
    public GameObject BackCamera;
    public int EnemyWaves;
    public int[] WaveTask;
    
    public GameObject[] EnemyCars;
    private GameObject MainCamera;
    private GameObject canvas;
    public GameObject GarageCamera;
    public GameObject[] CarAnimation;
    public Animation GarageCameraAnimation;
    public GameObject[] carsWave2;
    public GameObject[] carsWave3;
    private GameObject SoundManager;
    private bool isLevelComplete;
    private bool isWave;
  
    private int index;

    bool IsBackcamera;
    public Vector3[] EnemyCarPos;
    int EnemycarIndex;

    GameObject PlayerCar;
    
	void Start () {

        // The first wave's target comes from WaveTask[0]; later waves only use WaveTask[1] to
        // WaveTask[4].
        Constant.EnemyTaskLevelBase = WaveTask[index];
        MainCamera =  GameObject.FindGameObjectWithTag("MainCamera");
        canvas = GameObject.FindGameObjectWithTag("Menu");
        SoundManager = GameObject.FindGameObjectWithTag("Sound");
        PlayerCar=GameObject.FindGameObjectWithTag("Player");
       

	}


    void Update()
    {
       
     
        if (Constant.EnemyTaskLevelBase <= 0 && isLevelComplete == false)
        {
            if (EnemyWaves >1)
            {
              
                // This keeps index in the range 1 to 4. For example, 4 resets to 0 and then
                // becomes 1, so CarAnimation[index - 1] uses entries 0 to 3.
                if (index == 4)
                    index = 0;
                EnemyWaves--;
                index++;

                // The counter is reloaded here so the next frame does not start a second garage
                // sequence.
                Constant.EnemyTaskLevelBase = WaveTask[index];
                StartCoroutine(Showgarage());
             
            
            }
            else
                EnemyWaves = 5;
        }
     
    }

    IEnumerator Showgarage()
    {
        yield return new WaitForSeconds(4.0f);
      
        canvas.SetActive(false);
        // This records whether the back camera was on, so that HidegarageAnimation can restore it.
        if (BackCamera.activeSelf)
        {
            BackCamera.SetActive(false);
            IsBackcamera = true;
        }
       

        MainCamera.SetActive(false);
        GarageCamera.SetActive(true);
        CarAnimation[index - 1].SetActive(true);
        GarageCameraAnimation.Play();

        SoundManager.GetComponent<SoundManager>().PlaySound(43);
        StartCoroutine(HidegarageAnimation());
    }
    IEnumerator HidegarageAnimation()
    {
        yield return new WaitForSeconds(10.0f);
        canvas.SetActive(true);
        if (IsBackcamera)
        {
            BackCamera.SetActive(true);
            IsBackcamera = false;
        }
        MainCamera.SetActive(true);
        GarageCamera.SetActive(false);
        CarAnimation[index-1].SetActive(false);
        GarageCameraAnimation.Stop();

        for (int i = 0; i < 2; i++)
        {
            // EnemycarIndex steps through EnemyCars 0 to 7 and wraps, taking two cars per wave.
            // For example, 6 and 7 are used, and then the next wave uses 0 and 1.
            if (EnemycarIndex == 8)
                EnemycarIndex = 0;

            // Car i spawns at EnemyCarPos[i], so only positions 0 and 1 are used.
            Instantiate(EnemyCars[EnemycarIndex], EnemyCarPos[i], Quaternion.identity);
            EnemycarIndex++;
        }

        PlayerCar.GetComponent<HealthScript>().UpdateHealth();


    }



}
