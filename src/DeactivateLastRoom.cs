/*
 * Hides a door object whenever enabled, then, when a Player-tagged collider enters the trigger,
 * deactivates the previous room and shows that door.
 */
using UnityEngine;

public class DeactivateLastRoom : MonoBehaviour
{
    //Deactivates last room when new door is entered

    public GameObject lastRoom;
    public GameObject doorObject;


    private void OnEnable()
    {

        // Runs on every enable, so re-enabling this object hides the door again.
        doorObject.SetActive(false);
    }
    

    private void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Player")
        {
            lastRoom.SetActive(false);
            doorObject.SetActive(true);
        }


    }
}
