/*
 * Turns on the assigned next room when an object tagged Player enters this object's trigger
 * collider.
 */
using UnityEngine;
using UnityEngine.UI;

public class ActivateNextRoom : MonoBehaviour
{
    public GameObject nextRoom;
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            nextRoom.SetActive(true);
        }
    }
}
