/*
 * Aims a cylinder at one hand, chosen by leftOrRight (true is left), using the shared waiting
 * flags. While that side is not waiting, the cylinder is shown and faces the hand every frame.
 * While it waits, the cylinder is hidden and is turned toward the waiting point only once, on the
 * first waiting frame.
 */
using UnityEngine;

public class PointCylinderAtHand : MonoBehaviour
{
    public GameObject thisHand;
    public GameObject pointHereWhenWaiting;
    public Renderer thisRenderer;
    public GameObject cylinder;
    public bool leftOrRight;
    public bool firstFrameWaiting = true;
    private void Start()
    {
        firstFrameWaiting = true;
        thisRenderer = cylinder.GetComponent<Renderer>();
    }
    void Update()
    {
        if((!NewBehaviourScript.leftIsWaiting && leftOrRight) ||
            (!NewBehaviourScript.rightIsWaiting && !leftOrRight))
        {
            thisRenderer.enabled = true;
            transform.LookAt(thisHand.transform);
            firstFrameWaiting = true;
        }
        if ((NewBehaviourScript.leftIsWaiting && leftOrRight) ||
            (NewBehaviourScript.rightIsWaiting && !leftOrRight))
        {
            thisRenderer.enabled = false;
            // Set true again whenever the side stops waiting, so every new wait re-aims the
            // cylinder exactly once.
            if(firstFrameWaiting)
            {
                transform.LookAt(pointHereWhenWaiting.transform);
            }
            firstFrameWaiting = false;
        }
    }
}
