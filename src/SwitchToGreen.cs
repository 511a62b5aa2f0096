/*
 * When a Player-tagged collider enters, writes greenIsTrue into the linked RedOrGreen's greenOrRed
 * and raises its switchCheck flag. Other colliders are ignored.
 */
using UnityEngine;

public class SwitchToGreen : MonoBehaviour
{
    public RedOrGreen redOrGreen;
    public bool greenIsTrue = false;

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            if (greenIsTrue)
            {
                redOrGreen.greenOrRed = true;
                redOrGreen.switchCheck = true;

            }
            else
            {
                redOrGreen.greenOrRed = false;
                redOrGreen.switchCheck = true;
            }
        }
    }
}
