/*
 * Once per frame after Update, tracks the player's recent heading and stores what each side's
 * cable looked like when a mouse release happened. A 0.1 second queue of positions gives a
 * normalized direction of travel. When both projectiles are stuck, the code checks how taut the
 * two cables are and nudges both blocker panes outward if they are. Left and right clicks record
 * release data only when the previous frame's snapshots show that side sticking, winding up and
 * tight. A click while a side is waiting clears that side's data. The snapshots are refreshed at
 * the end, so each click test sees last frame's state.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using UnityEngine.UI;
using System;
using TMPro;
using Random = UnityEngine.Random;

public class ReleaseImpulse : MonoBehaviour
{
    public Transform leftProjectile;
    public Transform rightProjectile;
    public Vector3 directionOfTravel;
    /// <summary>
    /// Shared copy of the travel direction so other scripts can read it without a reference.
    /// </summary>
    public static Vector3 directionOfTravelStatic;
    /// <summary>
    /// Subtracted from release distances so they are measured from the player's collider surface.
    /// </summary>
    public static float playerSphereColliderRadius;

    public Transform playerRB;
    public Vector3 positionThisFrame;
    public Vector3 positionLastFrame;

    public float distanceOnReleaseLeft;
    public float distanceOnReleaseRight;

    public static bool leftWindingUp;
    public static bool rightWindingUp;

    public static float previousWindUpValueBeforeReleaseLeft;
    public static float previousWindUpValueBeforeReleaseRight;

    public static bool leftWindingUpLastFrame;
    public static bool rightWindingUpLastFrame;

    public static Vector3 directionOfReleaseForceLeft;
    public static Vector3 directionOfReleaseForceRight;

    public Vector3 directionOfReleaseForceLeftCheck;
    public Vector3 directionOfReleaseForceRightCheck;

    public float timeOfLastLeftImpulse;
    public float timeOfLastRightImpulse;

    public float previousWindUpValueBeforeReleaseLeftCheck;
    public float previousWindUpValueBeforeReleaseRightCheck;

    public bool leftClick;
    public bool rightClick;

    public bool leftWasStickingCheck;
    public bool rightWasStickingCheck;

    public bool leftWasWindingUpLastFrameCheck;
    public bool rightWasWindingUpLastFrameCheck;

    public bool leftWasSticking;
    public bool rightWasSticking;

    public bool leftWasTight;
    public bool rightWasTight;

    /// <summary>
    /// Paired queues, kept the same length, holding the player's positions and their timestamps for
    /// the last 0.1 seconds.
    /// </summary>
    Queue<Vector3> playerPositionsOverTime;
    Queue<float> times;
    public int queuelength;

    public bool leftWindingUpLastFrameCheck;
    public bool rightWindingUpLastFrameCheck;
    public bool okayToTightenBoth;
    public float antiTighteningBufferDistance;

    public float distanceBetweenProjectilesCheck;
    public float distanceBetweenPlayerAndLeftProjectile;
    public float distanceBetweenPlayerAndRightProjectile;

    public float howCloseToAntiTighteningBuffer;

    public Vector3 targetLocalPositionLeft;
    public Vector3 targetLocalPositionRight;

    public float blockerZPositionLeft;
    public float blockerZPositionRight;
    public GameObject blockerPaneLeft;
    public GameObject blockerPaneRight;

    private void Start()
    {
        playerPositionsOverTime = new Queue<Vector3>();
        times = new Queue<float>();
        // Overrides any Inspector value on start; this is the slack allowed before the cables
        // count as taut.
        antiTighteningBufferDistance = 0.6f;
    }

    private void LateUpdate()
    {

        positionThisFrame = playerRB.position;
        blockerZPositionLeft = blockerPaneLeft.transform.localPosition.z;
        blockerZPositionRight = blockerPaneRight.transform.localPosition.z;


        playerPositionsOverTime.Enqueue(positionThisFrame);
        times.Enqueue(Time.time);

        // The sample enqueued this frame is never older than 0.1 seconds, so the loop always stops
        // before the queues empty and Peek stays valid.
        while (times.Peek() < Time.time - 0.1f)
        {
            playerPositionsOverTime.Dequeue();
            times.Dequeue();
        }

        queuelength = times.Count;
        // Last frame's position minus the oldest position in the window. For example, moving from
        // (0,0,0) to (0,0,2) gives (0,0,1) after normalizing. If the player is still, the result
        // is the zero vector.
        directionOfTravelStatic = positionLastFrame - playerPositionsOverTime.Peek();
        directionOfTravelStatic = directionOfTravelStatic.normalized;
        directionOfTravel = directionOfTravelStatic;
        // Stored after the direction is computed, so the next frame uses this frame's position.
        positionLastFrame = playerRB.position;
        if (NewBehaviourScript.leftIsSticking && NewBehaviourScript.rightIsSticking)
        {
            distanceBetweenProjectilesCheck = Vector3.Distance(leftProjectile.transform.position, rightProjectile.transform.position);
            distanceBetweenPlayerAndLeftProjectile = Vector3.Distance(leftProjectile.transform.position, playerRB.position);
            distanceBetweenPlayerAndRightProjectile = Vector3.Distance(rightProjectile.transform.position, playerRB.position);
            // Half of how far the two cable lengths fall short of the projectile gap plus the
            // buffer. With distances of 3 and 3.5 and a gap of 6, the result is (6.5 - 6.6) / 2 =
            // -0.05.
            howCloseToAntiTighteningBuffer = ((distanceBetweenPlayerAndLeftProjectile + distanceBetweenPlayerAndRightProjectile) - (distanceBetweenProjectilesCheck + antiTighteningBufferDistance))/2;
            // With distances of 3 and 4 and a gap of 6, the sum 7 is at least 6.6, so the cables
            // have slack and the blockers are left alone.
            if ((distanceBetweenPlayerAndLeftProjectile + distanceBetweenPlayerAndRightProjectile) >= (distanceBetweenProjectilesCheck + antiTighteningBufferDistance)) //the player is not keeping the cables taught when both are stuck
            {
                okayToTightenBoth = true;
                howCloseToAntiTighteningBuffer = 0f;
            }
            else
            {
                okayToTightenBoth = false; //the player is keeping the cables taught with both are stuck, tighten all!
                if(howCloseToAntiTighteningBuffer < 0.02f)
                {
                    // The shortfall is negative here, so subtracting five times it pushes the pane
                    // farther out. For a shortfall of -0.05, the target is the current z plus
                    // 0.25.
                    targetLocalPositionLeft = new Vector3(0f, 0f, blockerZPositionLeft - (howCloseToAntiTighteningBuffer * 5f));
                    targetLocalPositionRight = new Vector3(0f, 0f, blockerZPositionRight - (howCloseToAntiTighteningBuffer * 5f));

                    // A Lerp factor of 20 times deltaTime, about 0.33 at 60 fps, eases the pane
                    // toward the target instead of snapping it there.
                    blockerPaneLeft.transform.localPosition = Vector3.Lerp(blockerPaneLeft.transform.localPosition, targetLocalPositionLeft, 20f * Time.deltaTime);
                    blockerPaneRight.transform.localPosition = Vector3.Lerp(blockerPaneRight.transform.localPosition, targetLocalPositionRight, 20f * Time.deltaTime);
                }
            }
        }

        // All three conditions use the snapshots taken at the end of the previous LateUpdate. This
        // records the cable state from before the click.
        if (Input.GetMouseButtonDown(0) && leftWasSticking && leftWindingUpLastFrameCheck && leftWasTight)
        {
            distanceOnReleaseLeft = Vector3.Distance(playerRB.position, leftProjectile.position) - playerSphereColliderRadius;

            leftClick = true;
            // Copies the static values into instance fields, so later changes to the statics do
            // not alter the recorded release.
            previousWindUpValueBeforeReleaseLeftCheck = previousWindUpValueBeforeReleaseLeft; // a modifier
            leftWasStickingCheck = leftWasSticking;

            leftWasWindingUpLastFrameCheck = true;

            timeOfLastLeftImpulse = Time.time;
            
            directionOfReleaseForceLeftCheck = directionOfReleaseForceLeft;

        }

        if (Input.GetMouseButtonDown(1) && rightWasSticking && rightWindingUpLastFrameCheck && rightWasTight)
        {
            distanceOnReleaseRight = Vector3.Distance(playerRB.position, rightProjectile.position) - playerSphereColliderRadius;
            
            rightClick = true;
            previousWindUpValueBeforeReleaseRightCheck = previousWindUpValueBeforeReleaseRight;
            rightWasStickingCheck = rightWasSticking;
            rightWasWindingUpLastFrameCheck = true;

            timeOfLastRightImpulse = Time.time;
            
            directionOfReleaseForceRightCheck = directionOfReleaseForceRight;
        }

        // Clicking while the left side is waiting clears every recorded value for that side. If
        // the release block above also ran this frame, this runs after it and its reset takes
        // effect.
        if (Input.GetMouseButtonDown(0) && NewBehaviourScript.leftIsWaiting)
        {
            leftClick = false;
            previousWindUpValueBeforeReleaseLeftCheck = 0f; // a modifier
            leftWasStickingCheck = false;
            leftWasWindingUpLastFrameCheck = false;

            timeOfLastLeftImpulse = 0f;
            
            directionOfReleaseForceLeft = Vector3.zero;
            
            distanceOnReleaseLeft = 0f;
        }

        if (Input.GetMouseButtonDown(1) && NewBehaviourScript.rightIsWaiting)
        {
            rightClick = false;
            previousWindUpValueBeforeReleaseRightCheck = 0f; // a modifier
            rightWasStickingCheck = false;
            rightWasWindingUpLastFrameCheck = false;

            timeOfLastRightImpulse = 0f;
            
            directionOfReleaseForceRight = Vector3.zero;

            distanceOnReleaseRight = 0f;
        }
        // Snapshots for the next frame's click tests. They must stay after the click checks, or a
        // click would be tested against this frame's state.
        leftWindingUpLastFrameCheck = leftWindingUpLastFrame;
        rightWindingUpLastFrameCheck = rightWindingUpLastFrame;
        leftWasSticking = NewBehaviourScript.leftIsSticking;
        rightWasSticking = NewBehaviourScript.rightIsSticking;
        leftWasTight = NewBehaviourScript.leftIsTight;
        rightWasTight = NewBehaviourScript.rightIsTight;
    }

}
