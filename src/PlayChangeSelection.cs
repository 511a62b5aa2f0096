/*
 * Each enable sets LaunchMethodUI's left switch flag and plays the selection sound.
 */
using UnityEngine;

public class PlayChangeSelection : MonoBehaviour
{

    public AudioSource changleSelectionSFX;

    private void OnEnable()
    {
        LaunchMethodUI.momentOfSwitchInChangerAnimationLeft = true;
        changleSelectionSFX.Play();
    }
}
