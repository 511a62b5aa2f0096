/*
 * Enabling this component sets LaunchMethodUI's left end-change animation flag when leftOrRight is
 * true, otherwise the right one.
 */
using UnityEngine;

public class EndSwitchAnimationLeft : MonoBehaviour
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
