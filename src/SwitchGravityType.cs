/*
 * Sets a static gravity-mode flag, shared by all instances, from two keys, and copies it each
 * frame into an instance field.
 */
using UnityEngine;

public class SwitchGravityType : MonoBehaviour
{
    public static bool normalGravity = true;
    public bool normalGravityDisplay = true;

    void Start()
    {

    }

    void Update()
    {
        if (Input.GetKeyDown(KeyboardInputs.switchGravity))
        {
            normalGravity = false;
        }
        // This is checked second, so pressing both keys in one frame leaves normal gravity on.
        if (Input.GetKeyDown(KeyboardInputs.switchGravityBack))
        {
            normalGravity = true;
        }
        normalGravityDisplay = normalGravity;
    }
}
