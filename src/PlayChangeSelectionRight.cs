/*
 * Each enable sets LaunchMethodUI's right switch flag and plays the selection sound.
 */
using UnityEngine;

public class PlayChangeSelectionRight : MonoBehaviour
{

    public AudioSource changleSelectionSFX;

    private void OnEnable()
    {
        LaunchMethodUI.momentOfSwitchInChangerAnimationRight = true;
        changleSelectionSFX.Play();
    }
}
