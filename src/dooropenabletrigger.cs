/*
 * When the player enters the trigger, sets the linked ProximityDoorOpener's openable flag to the
 * value of openagain. When the player leaves, clears the opener's openablecheck flag.
 */
using UnityEngine;

public class dooropenabletrigger : MonoBehaviour
{
    public ProximityDoorOpener ProximityDoorOpener;
    public bool openagain;

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            if (openagain == false)
            {
                // With openagain false, entry clears openable and returns before it could be set.
                ProximityDoorOpener.openable = false;
                return;
            }

            ProximityDoorOpener.openable = true;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            ProximityDoorOpener.openablecheck = false;
        }
    }
}
