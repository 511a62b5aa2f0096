/*
 * Enabling this component sets LaunchMethodUI.endChangerAnimationLeft when leftOrRight is true,
 * otherwise LaunchMethodUI.endChangerAnimationRight.
 */
using UnityEngine;

public class EndSwitchAnimationRight : MonoBehaviour
{

    public bool leftOrRight;
    

    void OnEnable()
    {
        if (leftOrRight)
        {
            LaunchMethodUI.endChangerAnimationLeft = true;
        }
        else
        {
            LaunchMethodUI.endChangerAnimationRight = true;
        }

        
    }
}
