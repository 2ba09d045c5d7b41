/*
 * Shows the shadow object only while the car's front-left wheel touches the ground.
 */
using UnityEngine;

public class ShadowControler : MonoBehaviour
{
    public RCC_CarControllerV3 playerCarRcc;
    public GameObject shadowPlaner;
    // Use this for initialization
    void Start()
    {
        // Replaces any Inspector value with the controller on this same object.
        playerCarRcc = gameObject.GetComponent<RCC_CarControllerV3>();
    }

    // Update is called once per frame
    void Update()
    {

        // Checking every fourth frame can lag the change by up to three frames.
        if (Time.frameCount % 4 == 0)
        {
            if (playerCarRcc.FrontLeftWheelCollider.isGrounded)
            {
                shadowPlaner.SetActive(true);
            }
            else
            {
                shadowPlaner.SetActive(false);
            }
        }
    }
}
