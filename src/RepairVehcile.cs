/*
 * Button handlers: pressing sets the repair flag on the car controller of the object tagged
 * Player, and releasing does nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class RepairVehcile : MonoBehaviour
{
    public GameObject Vehicle;
    public RCC_CarControllerV3 rccControlerScript;



    public void ondownRepair()
    {

        GameObject.FindGameObjectWithTag("Player").GetComponent<RCC_CarControllerV3>().repairNow = true;
    }
    public void OnUpReapiar()
    {

    }
}
