/*
 * A component with two private flags and no behaviour.
 */
using UnityEngine;

public class RotateObject : MonoBehaviour
{
    private bool coRoutineOnce;
    private bool RotateLeft;
}
