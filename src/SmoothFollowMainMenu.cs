using UnityEngine;

public class SmoothFollowMainMenu : MonoBehaviour
{

    // The target we are following
    public Transform[] target;
    // The distance in the x-z plane to the target
    public float distance = 20.0f;
    // the height we want the camera to be above the target
    public float height = 12.0f;
    public int minFactor = 10;
    public float heightDamping = 2.0f;
    public float rotationDamping = 3.0f;
    int lerpSpeed = 8;


    public float localHeight;
    int targetIndex = 0;
    public float Speed = 5;
    public float targetSwitchTime = 5;

    float switchTime = 0;

    public Transform extraTarget;

    // Use this for initialization
    void Start()
    {
        localHeight = height;
    }

    // Update is called once per frame
    void Update()
    {
        switchTime += Time.deltaTime;
        if (switchTime >= targetSwitchTime)
        {
            switchTime = 0;
            targetIndex++;
            targetIndex = targetIndex % target.Length;
        }
    }
    void LateUpdate()
    {
        // Early out if we don't have a target
        if (!target[targetIndex])
            return;

        Vector3 targetEulerAngels = target[targetIndex].eulerAngles;
        float wantedHeight = target[targetIndex].position.y + height;

        float currentRotationAngle = transform.eulerAngles.y;
        float currentHeight = transform.position.y;

        currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, targetEulerAngels.y, rotationDamping * Time.deltaTime);
        currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);

        var currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);

        transform.position = target[targetIndex].position;
        transform.position -= currentRotation * Vector3.forward * distance;

        transform.position = new Vector3(transform.position.x, currentHeight, transform.position.z);
        transform.LookAt(target[targetIndex]);
    }

    public void switchTarget()
    {
        target[0] = extraTarget;
    }
}
