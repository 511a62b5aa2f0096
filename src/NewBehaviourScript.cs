/*
 * Drives the player's hook state and wall moves. Static flags for each hand (waiting, shooting,
 * sticking, kind of stuck target, tight) are shared with other scripts. Update decides whether
 * both cables may be tight at once. FixedUpdate runs ground, wall and ledge probes in that order,
 * then uses their results for swing damping, pinning waiting projectiles to the hands, a
 * key-driven ledge climb, a push back off a wall, and a kinematic vault onto a block.
 */
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;
using System;
using UnityStandardAssets.Utility;
using UnityEngine.Audio;
using Random = UnityEngine.Random;

public class NewBehaviourScript : MonoBehaviour
{

    public FirstPersonController FPC;

    public Camera cam;

    public float speedOfProjectile = 10f;
    public float projectilestopperspeed = 2f;

    public RaycastHit hit;
    public RaycastHit hit2;
    public RaycastHit hit3;


    public GameObject playerHitBox;

    /// <summary>
    /// Of the left-hand flags only waiting starts true, so the hook begins held in the hand; the
    /// right hand mirrors this.
    /// </summary>
    public static bool leftIsWaiting = true;
    public static bool leftIsShooting = false;
    public static bool leftIsSticking = false;
    public static bool leftIsReturning = false;
    public static bool leftStuckToAnimatedTarget = false;
    public static bool leftStuckToMineCartTarget = false;
    public static bool leftStuckToRigidBodyTarget = false;
    public static float leftRigidTargetOffSet;
    public static bool leftIsTight = false;

    public Rigidbody playerRB;
    public GameObject leftHand;
    public GameObject leftProjectileStopper;
    public GameObject leftProjectile;
    public GameObject leftPlayerStopper;
    public GameObject leftPlayerBlockerPane;

    public static bool rightIsWaiting = true;
    public static bool rightIsShooting = false;
    public static bool rightIsSticking = false;
    public static bool rightIsReturning = false;
    public static bool rightStuckToAnimatedTarget = false;
    public static bool rightStuckToMineCartTarget = false;
    public static bool rightStuckToRigidBodyTarget = false;
    public static float rightRigidTargetOffSet; 
    public static bool rightIsTight = false;

    public GameObject rightHand;
    public GameObject rightProjectileStopper;
    public GameObject rightProjectile;
    public GameObject rightPlayerStopper;
    public GameObject rightPlayerBlockerPane;

    /// <summary>
    /// Static and recomputed every frame in Update; FixedUpdate reads it to decide on bounce
    /// damping.
    /// </summary>
    public static bool okayToTightenBoth = true;

    public GameObject downRayCastSphere;

    public AudioSource backSwingPushSFX;
    public AudioSource climbOnBlockSFX;


    
    public CapsuleCollider m_Capsule;     
    private bool m_Jump;                  
    private bool m_PreviouslyGrounded;    
    private bool m_Jumping;               
    public static bool IsGrounded;
    private bool m_IsGrounded;
    public static bool swingControl;
    private bool m_swingControl;

    private bool blockInFront;
    private float groundCheckDistance = 0.01f;
    private float shellOffset;
    private int groundCheckLayer;
    private float backSwingValue = 3f;
    private float blockCheckHeight = 0.1f;
    private bool readyToBackSwing;
    private Vector3 blockCheckVector;
    private Vector3 blockCheckPosition;
    public float timeOfLastBackSwing;
    public bool recentlyBackSwung;
    /// <summary>
    /// A wall hit counts as a block only within 0.6 units.
    /// </summary>
    private float minimumDistanceToBlockForHop = 0.6f;
    private float distanceToBlock;
    private float vaultHeadCheckHeight = 1f;
    private Vector3 vaultHeadCheckVector;
    private Vector3 vaultHeadCheckPosition;
    private float distanceDownToBlock;
    private float vaultUpwardsForce = 200f;
    private float vaultForwardsForce = 10f;
    /// <summary>
    /// 3 is the speed above which bounce damping starts and the climb speed cap; 2 is the speed the
    /// bounce damping cuts back toward.
    /// </summary>
    private float maximumVaultUpVelocity = 3f;
    private float maximumBounceUpVelocity = 2f;
    public float targetHeightOfVault;
    public Vector3 positionOfVaultHeightTarget;
    public Vector3 targetFromStartOfVault;
    public bool readyToVault;
    public bool startVaulting;
    private bool spaceInFrontOfHead;
    private bool blockToClimbOn;
    private bool slowEnoughToVault;
    public float playerRBVelocity;
    private bool initiatedVaultCheck;
    public bool currentlyVaulting;
    public float currentYVelocity;

    public static bool pushingBackFromWall;

    // This is an anti tightening system for when the player misses a wall 
    // with one hook and then hooks the other wall and for whatever reason they are both tight. 

    public float antiTighteningBufferDistance;

    public float distanceBetweenProjectilesCheck;
    public bool okayToTightenBothcheck = true;
    public float distanceBetweenPlayerAndLeftProjectile;
    public float distanceBetweenPlayerAndRightProjectile;
    public static float howCloseToAntiTighteningBuffer;


    public Vector3 lastPos;
    public bool swingingUp;

    private GameObject prefab;
    

    // Start is called before the first frame update
    void Start()
    {
        // Locks the cursor to the window centre.
        UnityEngine.Cursor.lockState = CursorLockMode.Locked;

        lastPos = transform.position;
    }

    // Update is called once per frame
    void Update()
    {

        // Applies only with both hooks stuck. The two player-to-hook distances always sum to at
        // least the hook-to-hook distance, so the buffer sets how near the straight line between
        // the hooks the player may be. Example: hooks 10 apart, buffer 0.5, player distances 5.1
        // and 5.2 sum to 10.3, which is below 10.5, so tightening both is refused.
        if(leftIsSticking && rightIsSticking)
        {
            distanceBetweenProjectilesCheck = 
            Vector3.Distance(leftProjectile.transform.position, 
            rightProjectile.transform.position);

            distanceBetweenPlayerAndLeftProjectile = 
            Vector3.Distance(leftProjectile.transform.position, 
            playerHitBox.transform.position);

            distanceBetweenPlayerAndRightProjectile = 
            Vector3.Distance(rightProjectile.transform.position, 
            playerHitBox.transform.position);

            // Positive outside the buffer and negative inside it; in the example above it is 10.3
            // minus 10.5, or -0.2.
            howCloseToAntiTighteningBuffer = distanceBetweenPlayerAndLeftProjectile + 
            distanceBetweenPlayerAndRightProjectile - 
            (distanceBetweenProjectilesCheck + antiTighteningBufferDistance); 

            if((distanceBetweenPlayerAndLeftProjectile + 
            distanceBetweenPlayerAndRightProjectile) >= 
            (distanceBetweenProjectilesCheck + antiTighteningBufferDistance))
            {
                okayToTightenBoth = true;
            }
            else
            {
                okayToTightenBoth = false;
            }

            // These overrides come after the distance test, so a rigidbody target, or either cable
            // not being tight, always allows tightening.
            if(leftStuckToRigidBodyTarget == true || rightStuckToRigidBodyTarget == true)
            {
                okayToTightenBoth = true;
            }

            if(leftIsTight == false || rightIsTight == false)
            {
                okayToTightenBoth = true;
            }
        }
        else
        {
            okayToTightenBoth = true;
        }
        okayToTightenBothcheck = okayToTightenBoth;
    }

    void FixedUpdate()
    {

        okayToTightenBothcheck = okayToTightenBoth;

        // The order matters: these probes set the grounded, wall, head-space and ledge values that
        // every branch below reads in the same step.
        GroundCheck();

        BlockInFrontCheck();

        VaultBlockDownTestw();

        // Set true every step, so the speed condition in the vault tests never blocks.
        slowEnoughToVault = true;

        pushingBackFromWall = false;



        // Magnitude of the whole velocity, not only its vertical part.
        currentYVelocity = Vector3.Magnitude(playerRB.velocity);

        if(m_IsGrounded == true)
        {
                IsGrounded = true;
                swingControl = false;
                m_swingControl = false;

        }
        else
        {
                IsGrounded = false;
                swingControl = true;
                m_swingControl = true;

                // Bounce damping runs only when the player is airborne and the cables may not both
                // be tight.
                if(okayToTightenBoth == false)
                {
                    // lastPos is updated only inside this branch, so after a pause the first dir
                    // covers every step since the branch last ran.
                    Vector3 dir = transform.position - lastPos;
                    lastPos = transform.position;

                    if(dir.y > 0.1f)
                    {
                        swingingUp = true;
                    }

                    if(dir.y < -0.1f)
                    {
                        swingingUp = false;
                    }

                    // Example: speed 5 while rising gives a cut of 5 - 2 = 3, so a force of 90 is
                    // applied against the motion; at speeds of 3 or less nothing is applied.
                    if(currentYVelocity > maximumVaultUpVelocity && swingingUp == true)
                    {

                        float cutYVelocity = currentYVelocity - maximumBounceUpVelocity;

                        Vector3 reduceVelocity = ((playerRB.velocity.normalized * cutYVelocity));

                        playerRB.AddForce(-reduceVelocity * 30);   
                    }
                }
                
                
        
        }


        // A waiting projectile follows its hand every physics step.
        if(leftIsWaiting == true)
        {
            leftProjectile.transform.position = leftHand.transform.position;
        }

        if(rightIsWaiting == true)
        {
            rightProjectile.transform.position = rightHand.transform.position;
        }

        // Releasing w cancels any climb started through the "+" path.
        if(Input.GetKeyUp("w"))
        {
            initiatedVaultCheck = false;
            currentlyVaulting = false;
        }

        if(Input.GetKey(KeyboardInputs.pushBackOffWall) || Input.GetKey("w"))
        {
            // The climb path also needs "+" held; without it the else branch resets its state.
            if(Input.GetKey("+"))
            {
                if(blockInFront == true && blockToClimbOn == true && 
                    spaceInFrontOfHead == true && slowEnoughToVault == true)
                {

                    
                    readyToVault = true;
                    
                    if(initiatedVaultCheck == false)
                    {

                        initiatedVaultCheck = true;
                        
                        // Replaces the whole velocity with one unit per second along the player's
                        // up, once at the start of each climb.
                        Vector3 nullifyDownwardsForce = 
                        (1*transform.up);

                        playerRB.velocity = nullifyDownwardsForce;
                        currentlyVaulting = true;
                        if(climbOnBlockSFX.isPlaying == false)
                        {
                            climbOnBlockSFX.Play();
                        }
                    }
                

                }

            
                if(initiatedVaultCheck == true && currentlyVaulting == true)
                {
                    // Climb phase: while the ledge surface is within 1.4 units below the probe,
                    // the player is pushed up with a force of 200, and any speed above 3 is braked
                    // by ten times the excess.
                    if(distanceDownToBlock <= 1.4f)
                    {
                        Vector3 verticalForce = 
                        vaultUpwardsForce*transform.up;

                        playerRB.AddForce(verticalForce, ForceMode.Force);


                        if(currentYVelocity > maximumVaultUpVelocity)
                        {
                            float cutYVelocity = currentYVelocity - maximumVaultUpVelocity;

                            Vector3 reduceVelocity = ((playerRB.velocity.normalized * cutYVelocity));

                            playerRB.AddForce(-reduceVelocity * 10);
                        }

                    }
                    else
                    {
                        // Once the ledge is more than 1.4 units down the climb ends: upward speed
                        // above 3 gets an impulse opposite the velocity, then a forward impulse of
                        // 10 moves the player onto the block.
                        initiatedVaultCheck = false;
                        
                        if(playerRB.velocity.y > 3f)
                        {
                            Vector3 nullifyDownwardsForce = 
                        -playerRB.velocity;

                            playerRB.AddForce(nullifyDownwardsForce, ForceMode.Impulse);
                        }

                        Vector3 horizontalForce = 
                        vaultForwardsForce*transform.forward;

                        playerRB.AddForce(horizontalForce, ForceMode.Impulse);
                    }
                    
                }

            }
            else
            {
                initiatedVaultCheck = false;
                currentlyVaulting = false;
            }



           if(Input.GetKey(KeyboardInputs.pushBackOffWall))
            {
                if(blockInFront == true && IsGrounded == false)
                {
                    readyToBackSwing = true;


                    Vector3 existingVelocity = playerRB.velocity;
                
                    // blockCheckVector is the flattened camera forward, so this pushes away from
                    // the wall with a scale of 3; the flattened vector is shorter when looking up
                    // or down, which gives a weaker push.
                    Vector3 backVelocity = 
                    (-blockCheckVector);


                    // Applied every physics step while the key is held and a wall is in front, so
                    // the push builds up over those steps.
                    playerRB.velocity = backVelocity*backSwingValue + existingVelocity;


                    if(backSwingPushSFX.isPlaying == false)
                    {
                        backSwingPushSFX.Play();
                    }
                    timeOfLastBackSwing = Time.time;

                    pushingBackFromWall = true;
                }
                else
                {
                    readyToBackSwing = false;
                }

            }
        }

        // True for one second after the last push.
        if(timeOfLastBackSwing > Time.time - 1)
        {
            recentlyBackSwung = true;
        }
        else
        {
            recentlyBackSwung = false;
        }



        if(Input.GetKey("w"))
        {
            if(blockInFront == true && blockToClimbOn == true &&
            spaceInFrontOfHead == true && slowEnoughToVault == true &&
            IsGrounded == false)
            {
                // The target is captured only on the first step of a vault, so it stays fixed
                // while the player rises. With a capsule height of 2 and a ledge point at y 1, the
                // finish height is 1 + 1 + 0.1 = 2.1.
                if(readyToVault == false)
                {
                    targetFromStartOfVault = positionOfVaultHeightTarget;
                    targetHeightOfVault = positionOfVaultHeightTarget.y + (m_Capsule.height/2) + 0.1f;

                    if(climbOnBlockSFX.isPlaying == false)
                    {
                        climbOnBlockSFX.Play();
                    }
                }

                readyToVault = true;
                // Kinematic, so VaultAnimate can place the body directly without physics acting on
                // it.
                playerRB.isKinematic = true;

                
            }
        }
        else
        {
            readyToVault = false;
            
        }

        if(readyToVault == true)
        {
            VaultAnimate();
        }
        else
        {
            // Any step without a vault in progress turns physics back on, including when w is
            // released mid-vault.
            playerRB.isKinematic = false;
        }










    }

    /// <summary>
    /// Moves the kinematic body toward a point 0.6 above standing height on the ledge, using a
    /// factor of 3 times the step time, about 0.06 at 0.02 s. In the example above the goal is 2.6,
    /// so the body crosses the 2.1 finish height before reaching it, which ends the vault with a
    /// forward impulse.
    /// </summary>
    void VaultAnimate()
    {
        


        playerRB.transform.position = 
        Vector3.Lerp(playerRB.transform.position, 
        new Vector3(playerRB.transform.position.x, targetFromStartOfVault.y + (m_Capsule.height/2) + 0.6f, playerRB.transform.position.z)
        , Time.deltaTime*3f);

        if(playerRB.transform.position.y > targetHeightOfVault)
        {
            readyToVault = false;
            playerRB.isKinematic = false;



            Vector3 horizontalForce = 
            vaultForwardsForce*transform.forward;

            playerRB.AddForce(horizontalForce, ForceMode.Impulse);
           
        }
    }





















    /// <summary>
    /// Sphere-casts straight down from the player's position, ignoring triggers and layer 14. The
    /// cast reaches from the centre to the capsule bottom plus 0.01: a height of 2 and a radius of
    /// 0.5 give a length of 0.51.
    /// </summary>
    private void GroundCheck()
    {

            m_PreviouslyGrounded = m_IsGrounded;
            RaycastHit hitInfo;
            if (Physics.SphereCast(transform.position, m_Capsule.radius * (1.0f - shellOffset), 
            UnityEngine.Vector3.down, out hitInfo,
            ((m_Capsule.height/2f) - m_Capsule.radius) + 
            groundCheckDistance, 
            ~(1 << 14), UnityEngine.QueryTriggerInteraction.Ignore))
            {
                
                m_IsGrounded = true;

                GameObject objectGrounded = (hitInfo.transform.gameObject);

                int itsLayer = hitInfo.transform.gameObject.layer;

                groundCheckLayer = itsLayer;

                if(objectGrounded.layer == 14)
                {
                    m_IsGrounded = false;
                }



                
                
                
            }

            else
            {
                m_IsGrounded = false;
            }

            if (!m_PreviouslyGrounded && m_IsGrounded && m_Jumping)
            {
                m_Jumping = false;
            }
    }


    /// <summary>
    /// Casts a ray one unit along the flattened camera direction from 0.1 above the player's
    /// position; only a hit on layer 0, the Default layer, within 0.6 units counts as a block.
    /// </summary>
    private void BlockInFrontCheck()
    {
        blockCheckVector = cam.transform.forward;
        blockCheckVector.y = 0;

        blockCheckPosition = transform.position;
        blockCheckPosition.y = blockCheckPosition.y + blockCheckHeight;

        if(Physics.Raycast(blockCheckPosition, blockCheckVector, out hit, 1f) )
        {

            GameObject objectFront = (hit.transform.gameObject);

            int itsLayer = hit.transform.gameObject.layer;

            if(objectFront.layer == 0)
            {

                

                if(hit.distance <= minimumDistanceToBlockForHop)
                {
                    blockInFront = true;

                    distanceToBlock = hit.distance;
                }
                else
                {
                blockInFront = false;
                }
                
            }
            else
            {
                blockInFront = false;
            }

            
        }
        else
        {
            blockInFront = false;
        }
    }


    /// <summary>
    /// Ledge probe: a forward ray at head height, 1 unit up, must be clear. Then a 20-unit downward
    /// ray from downRayCastSphere must hit a Default-layer surface within 1.6 units; that hit gives
    /// the vault target point and the distance the climb code watches.
    /// </summary>
    void VaultBlockDownTestw()
    {
        vaultHeadCheckVector = cam.transform.forward;
        vaultHeadCheckVector.y = 0;

        vaultHeadCheckPosition = transform.position;
        vaultHeadCheckPosition.y = vaultHeadCheckPosition.y + vaultHeadCheckHeight;

        if(Physics.Raycast(vaultHeadCheckPosition, vaultHeadCheckVector, out hit2, 1f) )
        {
            spaceInFrontOfHead = false;
            blockToClimbOn = false;
        }
        else
        {
            spaceInFrontOfHead = true;
            blockToClimbOn = false;
            
            if(Physics.Raycast(downRayCastSphere.transform.position, Vector3.down, out hit3, 20f) )
            {

                GameObject objectBelow = (hit3.transform.gameObject);

                int itsLayer = objectBelow.layer;

                if(objectBelow.layer == 0)
                {

                    distanceDownToBlock = hit3.distance;

                    

                    if(distanceDownToBlock <= 1.6f)
                    {
                        blockToClimbOn = true;

                        positionOfVaultHeightTarget = hit3.point;
                    }
                

                
                
                }
                else
                {               
                    blockToClimbOn = false;
                }
            }
        }
    }
}
