/*
 * Component with no behavior of its own beyond an empty constructor.
 */
using UnityEngine;



public class EnergyAccelerator : MonoBehaviour
{
    public EnergyAccelerator()
    {

    }
}
