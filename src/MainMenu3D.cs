/*
 * Ends the main-menu AI car demo. On the first collision it stops the AI driver, lowers the engine
 * pitch, and three seconds later switches the camera target. If Constant.Isnext is set at Start,
 * the camera switches at once, the other car is hidden and the menu animator is enabled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenu3D : MonoBehaviour
{

    public GameObject AnotherCar;
    private GameObject Menu;
    private bool isCollison;
    private void Start()
    {
        Menu = GameObject.FindGameObjectWithTag("Menu");
        if (Constant.Isnext)
        {
            this.gameObject.GetComponent<RCC_AICarController>().enabled = false;
            this.gameObject.GetComponent<RCC_CarControllerV3>().minEngineSoundPitch = 0.35f;
            Camera.main.GetComponent<SmoothFollowMainMenu>().switchTarget();
            AnotherCar.SetActive(false);
            Menu.GetComponentInChildren<Animator>().enabled = true;
        }
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (!isCollison)
        {
            // Set before starting the coroutine so later collisions do not start another camera
            // switch.
            isCollison = true;
            this.gameObject.GetComponent<RCC_AICarController>().enabled = false;
            this.gameObject.GetComponent<RCC_CarControllerV3>().minEngineSoundPitch = 0.35f;
            StartCoroutine(StartCamraRotation());
        }
    }
    IEnumerator StartCamraRotation()
    {
        yield return new WaitForSeconds(3);
        Camera.main.GetComponent<SmoothFollowMainMenu>().switchTarget();
    }
}
