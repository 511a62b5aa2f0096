/*
 * Keeps the player's rigidbody on a swing arc while one hand's hook is stuck to a mine cart target
 * that moves fast. Each physics step it adds the player's position to a half-second history and
 * measures how fast the cart sphere moved. When the airborne player is more than ten percent past
 * that side's CableLengthUI length and the cart exceeds 20 units per second, the player becomes
 * kinematic and is pulled toward a point along the pivot-to-reference direction. When that ends,
 * the history gives a release velocity that is added to the player, and the lower swing section is
 * made kinematic again. Start must run first, because it creates the queues and finds the
 * controller.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;

public class MakePlayerRBSwing : MonoBehaviour
{
    public bool leftOrRight;
    StickToSurface stickToSurface;
    PlayerBlocker playerBlocker;
    ChainSectionAlign chainSectionAlign;
    private RigidbodyFirstPersonController rbfpc;
    public GameObject playerObject;
    public GameObject mineCartParentObject;
    public GameObject mineCartSphereTarget;

    /// <summary>
    /// These queues are paired: each position has its recording time at the same place in the other
    /// queue, and both keep only the last half second.
    /// </summary>
    Queue<Vector3> playerPositionsOverTime;
    Queue<float> times;
    public int queuelength;
    public bool savedPositions = false;
    public bool addedForceOnRelease =false;

    public Rigidbody playerRB;

    public GameObject pivotPoint;
    public GameObject lowerSwingSection;
    public GameObject bottomPivot;
    public GameObject swingReferenceSphere;
    public GameObject parentProjectile;

    public Vector3 directionFromPivotToSwingCapsule;
    public bool  playerAttachedAndAirbourn;

    public Vector3 currentPlayerRBPosition;
    public Vector3 previousPlayerRBPosition;
    public Vector3 currentLowerSwingRBPosition;
    public Vector3 previousLowerSwingRBPosition;

    public bool previouslyKinematic = false;
    public bool previouslyNotKinematic = false;

    public Vector3 playerRBVelocityOverTime;

    public float playerDistanceFromPivot;
    public float playerCurrentDistanceFromPivot;

    public Vector3 movePlayerToThisPosition;
    public Vector3 pivotVelocity;

    public float velocityOfPivot;

    public Rigidbody lowerSwingRB;

    bool updateAll = false;


    // Start is called before the first frame update
    void Start()
    {
        // Needs an object tagged "Player" with a RigidbodyFirstPersonController; its grounded flag
        // gates the swing below.
        rbfpc = GameObject.FindGameObjectWithTag("Player").GetComponent<RigidbodyFirstPersonController>();
        stickToSurface = parentProjectile.GetComponent<StickToSurface>();
        playerBlocker = GetComponent<PlayerBlocker>();
        playerPositionsOverTime = new Queue<Vector3>();
        times = new Queue<float>();

    }

    void FixedUpdate()
    {


        // Recomputed every step, so the pivot measurements only refresh while this side is stuck
        // to a mine cart target; otherwise the last values stay.
        updateAll = false;

        if(leftOrRight == true && NewBehaviourScript.leftStuckToMineCartTarget == true)
        {
            updateAll = true;
        }

        if(leftOrRight == false && NewBehaviourScript.rightStuckToMineCartTarget == true)
        {
            updateAll = true;
        }





        previousPlayerRBPosition = playerRB.transform.position;

        if(updateAll == true)
        {
            currentLowerSwingRBPosition = mineCartSphereTarget.transform.position;

            // Only the magnitude is used, so the order of subtraction does not matter.
            // Time.deltaTime inside FixedUpdate is the fixed step, so 0.5 units moved in 0.02 s
            // gives 25 units per second.
            pivotVelocity =
            (previousLowerSwingRBPosition - currentLowerSwingRBPosition) / Time.deltaTime;

            velocityOfPivot = pivotVelocity.magnitude;

            previousLowerSwingRBPosition = mineCartSphereTarget.transform.position;

            directionFromPivotToSwingCapsule
         = (swingReferenceSphere.transform.position - pivotPoint.transform.position).normalized;

            playerCurrentDistanceFromPivot = 
            Vector3.Distance(playerObject.transform.position, pivotPoint.transform.position);
        }


        playerPositionsOverTime.Enqueue(previousPlayerRBPosition);
        times.Enqueue(Time.time);

        // The newest entry was just added with the current time, so this loop never empties the
        // queues, and the Peek calls here and at release always find an entry.
        while (times.Peek() < Time.time - 0.5f)
        {
            playerPositionsOverTime.Dequeue();
            times.Dequeue();
        }

        queuelength = times.Count;

        if(leftOrRight == true)
        {
            if(NewBehaviourScript.leftStuckToMineCartTarget == true && rbfpc.m_IsGrounded == false)
            {
                playerAttachedAndAirbourn = true;

            }
            else
            {
                playerAttachedAndAirbourn = false;
            }

            // Example: a cable length of 10 gives a limit of 11, so the player must be more than
            // 11 units from the pivot while the cart moves faster than 20 units per second.
            if(playerAttachedAndAirbourn == true && 
                playerCurrentDistanceFromPivot > (CableLengthUI.leftCurrentLengthStatic + 
                (CableLengthUI.leftCurrentLengthStatic*0.1f))
            && velocityOfPivot > 20)
            {
                addedForceOnRelease = false;
                playerRB.isKinematic = true;
                previouslyNotKinematic = true;
            }
            else
            {
                // Any step that fails the test turns kinematic off, which starts the release
                // branch below.
                playerRB.isKinematic = false;
            }
        }

        if(leftOrRight == false)
        {
            if(NewBehaviourScript.rightStuckToMineCartTarget == true && rbfpc.m_IsGrounded == false)
            {
                playerAttachedAndAirbourn = true;
            }
            else 
            {
                playerAttachedAndAirbourn = false;
            }

            if(playerAttachedAndAirbourn == true && (playerCurrentDistanceFromPivot > 
            (CableLengthUI.rightCurrentLengthStatic + 
            (CableLengthUI.rightCurrentLengthStatic*0.1f)))
            && velocityOfPivot > 20)
            {
                addedForceOnRelease = false;
                playerRB.isKinematic = true;
                previouslyNotKinematic = true;
            }
            else
            {
                playerRB.isKinematic = false;
            }
        }



        if(playerRB.isKinematic == true)
        {

            // The chain section component is fetched only on the first kinematic step; later steps
            // reuse the stored reference.
            if(previouslyNotKinematic == true)
            {     
                lowerSwingSection.GetComponent<Rigidbody>().isKinematic = false;

                chainSectionAlign = lowerSwingSection.GetComponent<ChainSectionAlign>();
            }

            if(leftOrRight == true)
            {
                playerDistanceFromPivot = 
                CableLengthUI.leftCurrentLengthStatic + 
                (CableLengthUI.leftCurrentLengthStatic*0.1f);
            }

            if(leftOrRight == false)
            {
                playerDistanceFromPivot = 
                CableLengthUI.rightCurrentLengthStatic + 
                (CableLengthUI.rightCurrentLengthStatic*0.1f);
            }

            // Passes the held radius to the chain section so both use the same length.
            chainSectionAlign.playerDistanceFromPivot = playerDistanceFromPivot;


            movePlayerToThisPosition = 
            pivotPoint.transform.position + 
            (directionFromPivotToSwingCapsule * playerDistanceFromPivot);

            // The lerp factor is step time times 20, about 0.4 at 0.02 s, so the player closes
            // roughly 40 percent of the remaining gap each step instead of snapping to the point.
            playerRB.transform.position = Vector3.Lerp(playerRB.transform.position, 
            movePlayerToThisPosition, 
            Time.deltaTime*20f);

            previouslyKinematic = true;
            previouslyNotKinematic = false;

            
        }

        if(playerRB.isKinematic == false)
        {
            if(previouslyKinematic == true)
            {
                // Average velocity over the stored history: 3 units covered since the oldest entry
                // 0.5 s ago gives 6 units per second, applied as an instant velocity change that
                // ignores mass.
                playerRBVelocityOverTime = 
                    (playerRB.transform.position - playerPositionsOverTime.Peek()) / (Time.time - times.Peek());
                playerRB.AddForce(playerRBVelocityOverTime, ForceMode.VelocityChange);
                addedForceOnRelease = true;
                previouslyKinematic = false;


                // Runs once per release, because previouslyKinematic was cleared just above.
                lowerSwingSection.GetComponent<Rigidbody>().isKinematic = true;
            }

           
        }
    }

    
}
