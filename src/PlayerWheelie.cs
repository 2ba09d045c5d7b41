/*
 * Raises a rotate flag on request and lowers it two seconds later through a coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerWheelie : MonoBehaviour
{
	public bool rotate;
	
    // Update is called once per frame
    void Update()
    {

        if(rotate)
        {
           
        }

    }

    public void RotateOnAxis()
    {
        rotate = true;
        // Each call starts its own timer, so an earlier timer can clear the flag early.
        StartCoroutine(ResetRotate());
    }

    IEnumerator ResetRotate()
    {
        yield return new WaitForSeconds(2f);
        rotate = false;
    }
}
