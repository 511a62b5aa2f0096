/*
 * Activates the assigned wallsAndCeiling object once, when this component starts.
 */
using UnityEngine;

public class TurnOnWalls : MonoBehaviour
{
    public GameObject wallsAndCeiling;
    void Start()
    {
        wallsAndCeiling.SetActive(true);
    }
}
