/*
 * Drives the hand animator's startAnimation bool from the number keys: 1 sets it true and 2 sets
 * it false.
 */
using UnityEngine;

public class TempTriggerHandAnimation : MonoBehaviour
{
    public Animator handLifter;
    void Start()
    {
        
    }
    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown("1"))
        { 
            handLifter.SetBool("startAnimation", true);
        }
        if (Input.GetKeyDown("2"))
        {
            handLifter.SetBool("startAnimation", false);
        }
    }
}
