/*
 * Each frame, copies whether this object's renderer is seen by any camera into the static flags on
 * WhatIsVisibleUpDownLeftRight, one flag for each ticked direction. Several instances can share
 * one flag, and each writes it every frame, so whichever instance runs last in a frame decides its
 * value.
 */
using UnityEngine;

public class AreYouLookingAtMe : MonoBehaviour
{
    public bool up;
    public bool down;
    public bool left;
    public bool right;
    //You attach this script to your GameObject
    //Create a Renderer to get the object’s visibility
    public Renderer thisRenderer;
   
    //Use this for initialization
    void Start()
    {
        // Replaces any renderer set in the Inspector with the one on this object, so the object
        // needs its own Renderer.
        thisRenderer = GetComponent<Renderer>();
    }

    //Update is called once per frame
    void Update()
    {
        // Each direction is checked on its own, so an object with several ticked sets each of
        // those flags to the same value.
        if (up)
        {
            if (thisRenderer.isVisible)
            {
                WhatIsVisibleUpDownLeftRight.upIsVisible = true;
            }
            else
            {
                WhatIsVisibleUpDownLeftRight.upIsVisible = false;
            }
        }

        if (down)
        {
            if (thisRenderer.isVisible)
            {
                WhatIsVisibleUpDownLeftRight.downIsVisible = true;
            }
            else
            {
                WhatIsVisibleUpDownLeftRight.downIsVisible = false;
            }
        }

        if (left)
        {
            if (thisRenderer.isVisible)
            {
                WhatIsVisibleUpDownLeftRight.leftIsVisible = true;
            }
            else
            {
                WhatIsVisibleUpDownLeftRight.leftIsVisible = false;
            }
        }

        if (right)
        {
            if (thisRenderer.isVisible)
            {
                WhatIsVisibleUpDownLeftRight.rightIsVisible = true;
            }
            else
            {
                WhatIsVisibleUpDownLeftRight.rightIsVisible = false;
            }
        }
    }
}
