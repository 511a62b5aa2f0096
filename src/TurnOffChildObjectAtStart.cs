/*
 * Deactivates the assigned childToTurnOff object once, when this component starts.
 */
using UnityEngine;

public class TurnOffChildObjectAtStart : MonoBehaviour
{
    public GameObject childToTurnOff;
    void Start()
    {
        childToTurnOff.SetActive(false);
    }
}
