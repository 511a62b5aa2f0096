/*
 * Keeps a blocker pane on the line from the projectile (the hook, below) to the player and treats
 * the pane's local Z as this cable's usable length; leftOrRight picks which side's shared state an
 * instance reads and writes. Each Update moves onto the hook, turns toward the player, then
 * branches on whether this side's hook is stuck. Stuck frames snap, let out, wind in and clamp the
 * pane, set tight and locked state, friction and layers, and push or pull the player's rigidbody.
 * Unstuck frames reset the pane to full length and, after a release during wind-up, record an
 * unhook impulse in AddUnhookImpulse. Static fields let the left and right instances combine a
 * release made by both within delayAllowance, and results go out to CableLengthUI and
 * ReleaseImpulse statics.
 */
using UnityEngine;

public class PlayerBlocker : MonoBehaviour
{
    MakePlayerRBSwing makePlayerRBSwing;

    public bool firstUpdateOfSticking;

    public float unhookReleaseImpulseForce;
    public float combinedWindUpValueBeforeReleasecheck;

    /// <summary>
    /// Seconds added to Time.time when both cables were winding up at release. AddUnhookImpulse
    /// waits until that moment passes, which gives the other hook 0.3 s to let go as well.
    /// </summary>
    float delayAllowance = 0.3f;

    /// <summary>
    /// Static fields are shared by every PlayerBlocker instance. This is how the left and right
    /// cables see each other's wind-up state, release steps and directions.
    /// </summary>
    static bool leftWindingUpThisFrame;
    static bool rightWindingUpThisFrame;
    static bool doubleUnhookImpulseStatic;
    public bool lastImpulseDouble;
    public bool bothWindingLastUpdate;
    public bool doubleUnhookImpulse;

    public bool unhookedLastUpdate;
    static bool unhookedThisUpdateStatic;

    /// <summary>
    /// Time.time before which a queued unhook impulse is held back. A value of 0 lets it fire on
    /// the next check.
    /// </summary>
    static float lastTimeToBothImpulse;
    public float timeOfLastUnhookImpules;
    public bool waitingForUnHookImpulse;
    public bool bothWindingUpThisUpdate;
    public bool addedImpulseLastFrame;

    public float differenceBetweenBlockerAndFrictionPanes;
    public float previousDifferenceBetweenBlockerAndFrictionPanes;
    public float previousDifferenceDiff;

    /// <summary>
    /// Copied each Update from this side's CableLengthUI flag. singleUseAndUsed is set when the
    /// rope goes tight in the air and cleared by the CableLengthUI events.
    /// </summary>
    public bool singleUse;
    public bool singleUseAndUsed;
    public bool previouslySingleUseAndUsed;

    Vector3 lastUpdatePostion;
    Vector3 thisUpdatePostion;
    Vector3 directionOfMovement;
    Vector3 playerRBVelocity;
    public bool antiSwingTimerRunning;
    /// <summary>
    /// Seconds the wound-in gap must stay at 2 or more before the anti-swing impulse starts.
    /// </summary>
    float antiSwingTimerMax = 4;
    float antiSwingTimer;
    public float antiSwingForce;

    /// <summary>
    /// While stuck, thisRopeLocked is only ever set to true. Only the unstuck branch of Update
    /// clears it, so a lock lasts for the rest of the stick.
    /// </summary>
    public bool thisRopeLocked;
    public bool thisRopeTight;

    public bool needsRelengtheningDown;
    public bool needsRelengtheningUp;

    public bool endOfCable;

    /// <summary>
    /// Each flag records which rule raised the friction, so only that rule drops it back to
    /// minimumFriction.
    /// </summary>
    public bool changedFrictionByDistance;
    public bool changedFrictionByPlayer;

    public float currentFriction;
    /// <summary>
    /// Friction range written to the blocker cube's collider material; minimumFriction is also the
    /// reset value whenever the hook is not stuck.
    /// </summary>
    float minimumFriction = 0.0001f;
    float maximumFriction = 0.075f;
    float maximumFrictionByDistance = 0.15f;

    /// <summary>
    /// The stop-swinging key only raises friction when the player is within this distance of the
    /// hook. At or below minimumDistanceToAddFriction it uses maximumFriction.
    /// </summary>
    float furthestDistanceToAddFriction = 4f;
    float minimumDistanceToAddFriction = 2f;

    /// <summary>
    /// Hold time before the wind-down step reaches maxwinddownvalue. The ramp is linear, so after 1
    /// s the pane moves out 1.5 per frame.
    /// </summary>
    float accelerateMaxTimeToMaxDown = 2f;
    public float accelerationPercentageDown;
    public float currentWindDownValue;
    /// <summary>
    /// Seconds of tight-rope wind-up before the wind-up step reaches maxwindupvalue.
    /// </summary>
    float accelerateMaxTimeToMax = 1f;
    public float accelerationPercentage;
    public float elapsed;
    public float elapsedWindDown;
    float winddownvalue = 0.5f;
    float maxwinddownvalue = 3f;
    float minwinddownvalue = 0.1f;
    /// <summary>
    /// Step used in place of the ramp when the rope is slack, so slack is taken in quickly.
    /// </summary>
    float reelInValue = 3f;
    float unHookImpulseMulitplier = 2.5f;
    /// <summary>
    /// Scale on the combined value used when both hooks are released together.
    /// </summary>
    float doubleUnHookImpulseMultiplier = 1.25f;
    float maxwindupvalue = 0.5f;
    float minwindupvalue = 0.15f;
    public float currentWindUpValue;
    public float previousWindUpValueBeforeRelease;
    static float previousWindUpValueBeforeReleaseLeft;
    static float previousWindUpValueBeforeReleaseRight;
    static float combinedWindUpValueBeforeRelease;
    public Vector3 directionOfReleaseForce;
    public Vector3 thisDirectionOfReleaseForce;
    static Vector3 directionOfReleaseForceLeft;
    static Vector3 combinedDirectionOfReleaseForce;
    public Vector3 combinedDirectionOfReleaseForceCheck;
    static Vector3 directionOfReleaseForceRight;
    public Vector3 directionOfPlayerMovementOnFirstRelease;
    bool releasedLastFrame;
    bool stuckLastFrame;
    public bool windingUpLastFrame;

    UnityStandardAssets.Characters.FirstPerson.RigidbodyFirstPersonController rbfpc;

    float lerpSpeed = 20f;
    float resizespeedvalue = 5f;
    float resizespeedvaluemax = 10f;
    float resizespeedvaluemin = 0.2f;
    float resizespeedmaxcutoff = 10f;
    float resizespeedmincutoff = 0.4f;
    /// <summary>
    /// How far short of the pane the rope already counts as tight. With the pane at 6.52, a
    /// distance plus offset of 6.42 or more is tight.
    /// </summary>
    public float ropeTightBuffer = 0.1f;
    /// <summary>
    /// Fraction of currentRopeLockedLength allowed as stretch before the grounded pulling force is
    /// strengthened.
    /// </summary>
    public float ropeStretchFactor = 0.1f;
    public float ropeStretchStrengthingMultiplier = 4f;
    float blockerSpeed = 1f;
    float projectilestopperspeed = 2f;

    public bool m_IsTouchingPaneDown;

    public AudioSource windUpStartSFX;
    public AudioSource windUpMiddleSFX;
    public AudioSource windUpEndSFX;
    public AudioSource tightInAir;
    public AudioSource ratchetDown;
    public AudioSource ratchetTwoClicks;
    public AudioSource windInSlackWhenUnlocked;
    public AudioSource windInSlackWhenUnlockedStart;
    public AudioSource windInSlackWhenUnlockedEnd;
    public float tightCableWindPitch;

    public bool leftOrRight;

    public GameObject targetHand;
    public GameObject projectile;
    public GameObject playerCharacter;
    public GameObject blockerPane;
    public GameObject blockerCube;
    public GameObject frictionObject;
    public GameObject frictionPane;
    public GameObject playerSphere;
    public float playerSphereRenderRadius;
    public float playerSphereColliderRadius;

    public float maximumRopeLength;

    /// <summary>
    /// Lower limit for the pane's local Z while winding in. Start sets it to the sphere offset plus
    /// 1.
    /// </summary>
    private float shortestCableLength;

    /// <summary>
    /// Speed added along the hook direction on each yank frame.
    /// </summary>
    float ropeYankJumpValue = 0.6f;

    public float distancedifference;
    public bool previouslyTight;
    public float currentRopeLockedLength;
    public float targetRopeLockedLength;
    public float stretchInRope;
    public float blockerZPosition;
    public float blockerZPositionFrictionPane;
    public float distancePaneToProjectile;
    public float distanceFromBlockerToProjectile;
    public float distanceFromBlockerToPlayer;
    public float distanceFromPlayerToProjectile;
    public float previousDistanceFromPlayerToProjectile;
    public float playerVelocity;
    public Rigidbody playerRB;
    bool stuckToSurface;

    public bool jumpAllowance = true;
    /// <summary>
    /// Length of a yank press window; jumpCooldownTime is counted from the start of the press, not
    /// from its end.
    /// </summary>
    float maxJumpTime = 0.2f;
    float jumpPressStartTime;
    float jumpPressCurrentTime;
    float jumpPressCutoffTime;
    float jumpCooldownTime = 1.5f;
    float jumpCooldownTimer;
    public bool currentlyJumping;

    public bool lockAfterThis;
    public bool windUpThisUpdate;
    public float targetLocalZPosition;
    private float targetLocalZPositionresized;
    private Vector3 targetLocalPosition;

    /// <summary>
    /// Set in Start from the player sphere collider's bounds and added to every
    /// distance-against-pane test. This keeps the pane that far beyond the player's centre.
    /// </summary>
    public float checkIfThroughPlayerSphere;
    public float skipbackBlockerBehindPlayer;

    /// <summary>
    /// True once the pane has been snapped to the player's distance for this stick, and the snap is
    /// skipped while it holds. A wind-up can only start when it is true.
    /// </summary>
    public bool resizedalready;
    public bool resizedThisFrame;

    public CapsuleCollider m_Capsule;
    private bool m_Jump;
    private bool m_PreviouslyGrounded;
    private bool m_Jumping;
    public float shellOffset;
    float boostuprope = 0.5f;
    public int groundCheckLayer;
    float groundCheckDistance = 0.01f;

    bool oldcode;

    // Start is called before the first frame update
    void Start()
    {
        makePlayerRBSwing = GetComponent<MakePlayerRBSwing>();

        // Finds the controller on the object tagged Player. Update reads its Grounded flag and
        // sets its jump fields.
        rbfpc = GameObject.FindGameObjectWithTag("Player").GetComponent<UnityStandardAssets.Characters.FirstPerson.RigidbodyFirstPersonController>();

        playerSphereRenderRadius = playerSphere.GetComponent<Renderer>().bounds.extents.magnitude;
        playerSphereColliderRadius = playerSphere.GetComponent<SphereCollider>().bounds.extents.magnitude;
        checkIfThroughPlayerSphere = playerSphereColliderRadius;
        ReleaseImpulse.playerSphereColliderRadius = playerSphereColliderRadius;

        // Maximum length is this side's CableLengthUI limit plus the sphere offset: a limit of 10
        // and an offset of 0.5 give 10.5. It is read once here, while the clamps in Update read
        // the static each frame.
        if (leftOrRight)
        {
            maximumRopeLength = CableLengthUI.leftCableMaxLengthStatic + checkIfThroughPlayerSphere;
        }
        else
        {
            maximumRopeLength = CableLengthUI.rightCableMaxLengthStatic + checkIfThroughPlayerSphere;
        }
        tightCableWindPitch = 0.5f;
        // With an offset of 0.5, the pane can be wound in no closer than 1.5 from the hook.
        shortestCableLength = checkIfThroughPlayerSphere + 1f;
    }

    // Update is called once per frame
    void Update()
    {
        // Moving this object onto the hook and then turning it in updatePlayerBlocker keeps the
        // pane's local Z measured from the hook toward the player.
        transform.position = projectile.transform.position;

        TouchingBlockerCheck();

        unhookedThisUpdateStatic = false;

        // A new shot from the left clears pending double-release state. Every instance checks the
        // left flag.
        if (NewBehaviourScript.leftIsShooting)
        {
            doubleUnhookImpulse = false;
            doubleUnhookImpulseStatic = false;
        }

        // Per-side state is copied from the shared statics before any later step reads it.
        if (leftOrRight)
        {
            stuckToSurface = NewBehaviourScript.leftIsSticking;
            singleUse = CableLengthUI.leftSingleUse;
        }
        else
        {
            stuckToSurface = NewBehaviourScript.rightIsSticking;
            singleUse = CableLengthUI.rightSingleUse;
        }

        updatePlayerBlocker();
        // blockerZPosition starts as the pane's current local Z. Snaps and moves below may replace
        // it, and windMeDownFunction and windMeUpFunction step from whatever value it holds when
        // they run.
        blockerZPosition = blockerPane.transform.localPosition.z;

        distanceFromBlockerToPlayer = Vector3.Distance(playerCharacter.transform.position, blockerPane.transform.position);
        distancePaneToProjectile = Vector3.Distance(projectile.transform.position, blockerPane.transform.position);
        playerVelocity = Vector3.Magnitude(playerRB.velocity);

        // The previous distance is kept so the snap re-arm test can tell whether the player is
        // moving away.
        previousDistanceFromPlayerToProjectile = distanceFromPlayerToProjectile;
        distanceFromPlayerToProjectile = Vector3.Distance(playerCharacter.transform.position, projectile.transform.position);
        distanceFromBlockerToProjectile = Vector3.Distance(blockerPane.transform.position, projectile.transform.position);

        // While this side is waiting, the wind-up sounds are stopped whether or not the hook is
        // stuck.
        if (leftOrRight)
        {
            if(NewBehaviourScript.leftIsWaiting)
            {
                windUpStartSFX.Stop();
                windUpEndSFX.Stop();
                windUpMiddleSFX.Stop();
            }
        }
        else
        {
            if (NewBehaviourScript.rightIsWaiting)
            {
                windUpStartSFX.Stop();
                windUpEndSFX.Stop();
                windUpMiddleSFX.Stop();
            }
        }

        // Unstuck branch: puts the pane back at full length and clears per-stick state. If the
        // hook let go during a wind-up, it also arms the unhook impulse.
        if (stuckToSurface == false)
        {
            if (leftOrRight)
            {
                leftWindingUpThisFrame = false;
            }
            else
            {
                rightWindingUpThisFrame = false;
            }

            // Direction and double flags from the impulse recorded by AddUnhookImpulse are cleared
            // on the next unstuck Update. This leaves them readable in between.
            if (unhookedLastUpdate)
            {
                if (leftOrRight)
                {
                    directionOfReleaseForceLeft = Vector3.zero;
                }
                else
                {
                    directionOfReleaseForceRight = Vector3.zero;
                }
                doubleUnhookImpulseStatic = false;
                doubleUnhookImpulse = false;
                unhookedLastUpdate = false;
            }

                blockerPane.transform.localPosition = new Vector3(0, 0, maximumRopeLength);
            resizedalready = false;
            jumpAllowance = true;
            MoveToLayer(blockerPane.transform, 14);
            rbfpc.tightRopeJump = false;
            windUpThisUpdate = false;
            bothWindingUpThisUpdate = false;
            elapsed = 0;
            elapsedWindDown = 0;
            endOfCable = false;
            thisRopeTight = false;
            thisRopeLocked = false;

            ratchetDown.Stop();
            if (windInSlackWhenUnlockedStart.isPlaying || windInSlackWhenUnlocked.isPlaying)
            {
                windInSlackWhenUnlockedStart.Stop();
                windInSlackWhenUnlocked.Stop();
                windInSlackWhenUnlockedEnd.Play();
            }
            changedFrictionByPlayer = false;
            changedFrictionByDistance = false;
            currentFriction = minimumFriction;

            // Only a release made while winding up queues an impulse. If both cables were winding
            // up, the impulse waits delayAllowance seconds and is marked double only when neither
            // hook is still stuck. Otherwise the gate is set to 0.
            if (stuckLastFrame && windingUpLastFrame)
            {
                waitingForUnHookImpulse = true;
                doubleUnhookImpulseStatic = false;

                if (bothWindingLastUpdate)
                {
                    lastTimeToBothImpulse = Time.time + delayAllowance;

                    if (NewBehaviourScript.leftIsSticking == false && NewBehaviourScript.rightIsSticking == false)
                    {
                        doubleUnhookImpulseStatic = true;
                    }
                }
                else
                {
                    lastTimeToBothImpulse = 0;
                }
            }
            

            releasedLastFrame = false;
            stuckLastFrame = false;
            windingUpLastFrame = false;

            if (leftOrRight)
            {
                ReleaseImpulse.leftWindingUpLastFrame = false;
            }
            else
            {
                ReleaseImpulse.rightWindingUpLastFrame = false;
            }

            // Once queued, the impulse is retried on every unstuck frame until the time gate in
            // AddUnhookImpulse opens.
            if(waitingForUnHookImpulse)
            {
                AddUnhookImpulse();
            }
        }
        else
        {
            addedImpulseLastFrame = false;
            stuckLastFrame = true;

            // Unit vector from the player to the hook, stored per side so both sides can be
            // combined below.
            directionOfReleaseForce = (projectile.transform.position - playerCharacter.transform.position).normalized;
            if(leftOrRight)
            {
                directionOfReleaseForceLeft = directionOfReleaseForce;
            }
            else
            {
                directionOfReleaseForceRight = directionOfReleaseForce;
            }
                
            // Adding the two unit vectors and normalizing gives their bisector. Hooks straight
            // ahead and straight up give a direction 45 degrees between them.
            if (bothWindingLastUpdate)
            {
                combinedDirectionOfReleaseForce = directionOfReleaseForceLeft.normalized + directionOfReleaseForceRight.normalized;
                combinedDirectionOfReleaseForce = combinedDirectionOfReleaseForce.normalized;
            }

            // A wind-up released while tight on the previous frame is paid out here as a velocity
            // change toward the hook: a last step of 0.5 gives 0.5 × 75 = 37.5. The stored step is
            // then zeroed so it is paid out once.
            if (releasedLastFrame)
            {
                if (NewBehaviourScript.okayToTightenBoth == true)
                {
                    playerRB.AddForce(directionOfReleaseForce * previousWindUpValueBeforeRelease * 75, ForceMode.VelocityChange);
                }
                previousWindUpValueBeforeRelease = 0; ;
                releasedLastFrame = false;
            }

            // Leaving the ground locks the rope for the rest of this stick.
            if (rbfpc.Grounded == false)
            {
                thisRopeLocked = true;
            }

            // Locked panes and panes at the end of the cable go to layer 13, all others to layer
            // 14.
            if (thisRopeLocked)
            {
                MoveToLayer(blockerPane.transform, 13);

            }
            else
            {
                if (endOfCable == false)
                {
                    MoveToLayer(blockerPane.transform, 14);
                }
                else
                {
                    MoveToLayer(blockerPane.transform, 13);
                }
            }

            previousDifferenceBetweenBlockerAndFrictionPanes = frictionPane.transform.localPosition.z - blockerPane.transform.localPosition.z;

            // Re-arms the snap when the player is more than 0.8 farther from the hook than the
            // pane is and is still moving away.
            if (distanceFromPlayerToProjectile > distanceFromBlockerToProjectile + 0.8f && previousDistanceFromPlayerToProjectile < distanceFromPlayerToProjectile)
            {
                resizedalready = false;
            }

            resizedThisFrame = false;

            // Snap: the pane and the friction pane both go to the player's distance plus the
            // offset plus 0.02, for example 6 + 0.5 + 0.02 = 6.52. The friction pane is placed
            // only here, so it marks where the last snap put the pane. Panes already below local Z
            // 1 are not snapped.
            if (resizedalready == false && blockerPane.transform.localPosition.z >= 1)
            {
                blockerZPosition = distanceFromPlayerToProjectile + checkIfThroughPlayerSphere + 0.02f;
                blockerPane.transform.localPosition = new Vector3(0, 0, blockerZPosition);
                frictionPane.transform.localPosition = new Vector3(0, 0, blockerZPosition);
                resizedalready = true;
                resizedThisFrame = true;
            }

            // Tight test against the pane as it stands before this frame's let-out and wind moves.
            if ((distanceFromPlayerToProjectile + checkIfThroughPlayerSphere) >= blockerPane.transform.localPosition.z - ropeTightBuffer)
            {
                thisRopeTight = true;
                if(leftOrRight)
                {
                    NewBehaviourScript.leftIsTight = true;
                }
                else
                {
                    NewBehaviourScript.rightIsTight = true;
                }

                // The sound plays when, on the ground, a locked rope goes from slack to tight.
                if(rbfpc.Grounded == true && previouslyTight == false && tightInAir.isPlaying == false && thisRopeLocked == true)
                {
                    tightInAir.Play();
                }

                // Going tight while in the air uses up a single-use cable, both here and in this
                // side's CableLengthUI flag.
                if(rbfpc.Grounded == false)
                {
                    if(singleUse == true)
                    {
                        singleUseAndUsed = true;
                        previouslySingleUseAndUsed = true;
                    }
                        
                    if(leftOrRight == true && singleUseAndUsed == true && singleUse == true)
                    {
                        CableLengthUI.leftSingleUseAndUsed = true;
                    }

                    if (leftOrRight == false && singleUseAndUsed == true && singleUse == true)
                    {
                        CableLengthUI.rightSingleUseAndUsed = true;
                    }
                }

                // On the ground, with this side's hook stuck to an animated target and the rope
                // locked and tight, a jump of force 10 is requested unless one is already pending.
                if (rbfpc.Grounded == true)
                {
                    if (NewBehaviourScript.leftStuckToAnimatedTarget == true && leftOrRight == true && thisRopeLocked == true)
                    {
                        if(thisRopeTight == true && rbfpc.m_Jump == false)
                        {
                            rbfpc.jumpForceThisTime = 10;
                            rbfpc.m_Jump = true;
                        }
                        else
                        {
                            rbfpc.tightRopeJump = false;
                        }
                    }
                    
                    if(NewBehaviourScript.rightStuckToAnimatedTarget == true && leftOrRight == false && thisRopeLocked == true)
                    {
                        if (thisRopeTight == true && rbfpc.m_Jump == false)
                        {
                            rbfpc.jumpForceThisTime = 10;
                            rbfpc.m_Jump = true;
                        }
                        else
                        {
                            rbfpc.tightRopeJump = false;
                        }
                    }
                }
                // A tight cable plays the wind sounds at tightCableWindPitch, and a slack one at
                // normal pitch.
                windUpStartSFX.pitch = tightCableWindPitch;
                windUpMiddleSFX.pitch = tightCableWindPitch;
                windUpEndSFX.pitch = tightCableWindPitch;

                previouslyTight = true;
            }
            else
            {
                previouslyTight = false;

                thisRopeTight = false;

                if (leftOrRight)
                {
                    NewBehaviourScript.leftIsTight = false;
                }
                else
                {
                    NewBehaviourScript.rightIsTight = false;
                }

                windUpStartSFX.pitch = 1;
                windUpMiddleSFX.pitch = 1;
                windUpEndSFX.pitch = 1;
            }

            // Unlocked case: the jump is requested when the player is within 0.3 of this side's
            // maximum length, counting the offset.
            if (NewBehaviourScript.leftStuckToAnimatedTarget == true && leftOrRight == true && thisRopeLocked == false)
            {
                if (CableLengthUI.leftCableMaxLengthStatic - 0.3f < distanceFromPlayerToProjectile + checkIfThroughPlayerSphere)
                {
                    if (thisRopeTight == true && rbfpc.m_Jump == false)
                    {
                        rbfpc.jumpForceThisTime = 10;
                        rbfpc.m_Jump = true;
                    }
                    else
                    {
                        rbfpc.tightRopeJump = false;
                    }
                }
            }

            if (NewBehaviourScript.rightStuckToAnimatedTarget == true && leftOrRight == false && thisRopeLocked == false)
            {
                if (CableLengthUI.rightCableMaxLengthStatic - 0.3f < distanceFromPlayerToProjectile + checkIfThroughPlayerSphere)
                {
                    if (thisRopeTight == true && rbfpc.m_Jump == false)
                    {
                        rbfpc.jumpForceThisTime = 10;
                        rbfpc.m_Jump = true;
                    }
                    else
                    {
                        rbfpc.tightRopeJump = false;
                    }
                }
            }

            // An unlocked rope follows the player like a ratchet. The pane is drawn in when the
            // player comes closer and let out when the player moves away, up to the maximum
            // length.
            if (thisRopeLocked == false)
            {
                // When the player is closer than the pane by at least 0.03, the pane is drawn in
                // to 0.1 beyond the player. Distance 5 with offset 0.5 and the pane at 6.52 gives
                // 5.6. The loop sound starts 0.062 s after the start sound.
                if ((distanceFromPlayerToProjectile + checkIfThroughPlayerSphere + 0.03f) <= blockerPane.transform.localPosition.z)
                {
                    blockerZPosition = distanceFromPlayerToProjectile + checkIfThroughPlayerSphere + 0.1f;
                    blockerPane.transform.localPosition = new Vector3(0, 0, blockerZPosition);

                    if (!windInSlackWhenUnlocked.isPlaying && !windInSlackWhenUnlockedEnd.isPlaying && !windInSlackWhenUnlockedStart.isPlaying)
                    {
                        windInSlackWhenUnlockedStart.Play();
                        windInSlackWhenUnlocked.PlayDelayed(0.062f);
                    }
                }
                else
                {
                    // Once the pane stops being drawn in, a playing wind-in sound is swapped for
                    // its end sound.
                    if(windInSlackWhenUnlocked.isPlaying || windInSlackWhenUnlockedStart.isPlaying)
                    {
                        windInSlackWhenUnlockedStart.Stop();
                        windInSlackWhenUnlocked.Stop();
                        windInSlackWhenUnlockedEnd.Play();
                    }
                }

                // When the player is at or past the pane, the pane is let out to 0.02 beyond the
                // player, capped at this side's maximum plus the offset. The ratchet clicks unless
                // the cable end was reached.
                if ((distanceFromPlayerToProjectile + checkIfThroughPlayerSphere) >= blockerPane.transform.localPosition.z)
                {
                    blockerZPosition = distanceFromPlayerToProjectile + checkIfThroughPlayerSphere + 0.02f;

                    if (leftOrRight)
                    {
                        targetLocalZPosition = CableLengthUI.leftCableMaxLengthStatic + checkIfThroughPlayerSphere;
                    }
                    else
                    {
                        targetLocalZPosition = CableLengthUI.rightCableMaxLengthStatic + checkIfThroughPlayerSphere;
                    }

                    if (blockerZPosition > targetLocalZPosition)
                    {
                        blockerZPosition = targetLocalZPosition;
                    }

                    if (ratchetTwoClicks.isPlaying == false && endOfCable == false)
                    {
                        ratchetTwoClicks.Play();
                    }

                    blockerPane.transform.localPosition = new Vector3(0, 0, blockerZPosition);
                }



                // This uses world distance from pane to hook. Past maximum length the pane is
                // clamped, marked as end of cable, and the ratchet sounds stop. Not on a snap
                // frame, because the distance was measured before the snap.
                if (leftOrRight)
                {
                    if (resizedThisFrame == false && distancePaneToProjectile > CableLengthUI.leftCableMaxLengthStatic + checkIfThroughPlayerSphere)
                    {
                        targetLocalZPosition = CableLengthUI.leftCableMaxLengthStatic + checkIfThroughPlayerSphere;
                        blockerPane.transform.localPosition = new Vector3(0, 0, targetLocalZPosition);

                        ratchetDown.Stop();
                        endOfCable = true;
                        ratchetTwoClicks.Stop();
                    }
                    else
                    {
                        endOfCable = false;
                    }
                }
                else
                {
                    if (resizedThisFrame == false && distancePaneToProjectile > CableLengthUI.rightCableMaxLengthStatic + checkIfThroughPlayerSphere)
                    {
                        targetLocalZPosition = CableLengthUI.rightCableMaxLengthStatic + checkIfThroughPlayerSphere;
                        blockerPane.transform.localPosition = new Vector3(0, 0, targetLocalZPosition);

                        ratchetDown.Stop();
                        ratchetTwoClicks.Stop();
                        endOfCable = true;
                    }
                    else
                    {
                        endOfCable = false;
                    }
                }


            }
            else
            {
                // A locked rope never draws in slack, so any wind-in sound is ended.
                if (windInSlackWhenUnlocked.isPlaying || windInSlackWhenUnlockedStart.isPlaying)
                {
                    windInSlackWhenUnlockedStart.Stop();
                    windInSlackWhenUnlocked.Stop();
                    windInSlackWhenUnlockedEnd.Play();
                }
            }

            // A second tight test, run only when the first found slack, uses the pane after the
            // moves above. A pane just let out to the player's distance therefore counts as tight
            // this frame.
            if (thisRopeTight == false)
            {
                if ((distanceFromPlayerToProjectile + checkIfThroughPlayerSphere) >= blockerPane.transform.localPosition.z - ropeTightBuffer)
                {
                    thisRopeTight = true;
                    if (leftOrRight)
                    {
                        NewBehaviourScript.leftIsTight = true;
                    }
                    else
                    {
                        NewBehaviourScript.rightIsTight = true;
                    }
                    
                    previouslyTight = true;

                }
                else
                {
                    previouslyTight = false;

                    thisRopeTight = false;

                    if (leftOrRight)
                    {
                        NewBehaviourScript.leftIsTight = false;
                    }
                    else
                    {
                        NewBehaviourScript.rightIsTight = false;
                    }

                }
            }

            // Positive when the pane has been wound in past the point where the last snap put it.
            differenceBetweenBlockerAndFrictionPanes = frictionPane.transform.localPosition.z - blockerPane.transform.localPosition.z;
            // When the player is at least 0.5 past the pane, the pane goes to layer 14 and, if the
            // rope is locked, the player is pulled toward the hook.
            if ((distanceFromPlayerToProjectile + checkIfThroughPlayerSphere) >= blockerPane.transform.localPosition.z + 0.5f)
            {
                MoveToLayer(blockerPane.transform, 14);
            }
            if ((distanceFromPlayerToProjectile + checkIfThroughPlayerSphere) >= blockerPane.transform.localPosition.z + 0.5f)
            {
                Vector3 playerDirection = (projectile.transform.position - playerCharacter.transform.position).normalized;
                distancedifference = (distanceFromPlayerToProjectile + checkIfThroughPlayerSphere) - blockerPane.transform.localPosition.z;
                // Force is the overshoot floored at 5, times 50, scaled by Time.deltaTime: an
                // overshoot of 1 gives 5 × 50 = 250. On the ground, an overshoot beyond
                // stretchInRope is also scaled by 1 + stretchInRope × 4.
                float forceMultiplier = distancedifference;
                if(distancedifference < 5)
                {
                    forceMultiplier = 5;
                }
                stretchInRope = currentRopeLockedLength * ropeStretchFactor;
                if(NewBehaviourScript.IsGrounded == true && distancedifference > stretchInRope)
                {
                    forceMultiplier = forceMultiplier * (1 + (stretchInRope * ropeStretchStrengthingMultiplier));
                }
                forceMultiplier = forceMultiplier * 50;
                float playerDistanceMultiplier = 1;

                // Skipped on a snap frame, because the distances were measured before the pane
                // moved.
                if (thisRopeLocked == true && resizedThisFrame == false)
                {
                    
                    playerRB.AddForce(playerDirection * forceMultiplier * playerDistanceMultiplier * Time.deltaTime, ForceMode.Force);
                }
            }

            // Stop-swinging key: in the air on a tight, locked rope, friction rises when the
            // player is within furthestDistanceToAddFriction of the hook.
            if ((Input.GetKey(KeyboardInputs.leftStopSwingingKey) && leftOrRight) || (Input.GetKey(KeyboardInputs.rightStopSwingingKey) && leftOrRight == false))
            {
                if (NewBehaviourScript.IsGrounded == false && thisRopeTight == true && thisRopeLocked == true)
                {
                    if ((distanceFromPlayerToProjectile) <= furthestDistanceToAddFriction)
                    {
                        changedFrictionByPlayer = true;
                        if ((distanceFromPlayerToProjectile) <= furthestDistanceToAddFriction && (distanceFromPlayerToProjectile) >= minimumDistanceToAddFriction)
                        {
                            currentFriction = minimumFriction + (maximumFriction * ((furthestDistanceToAddFriction - minimumFriction) / (distanceFromPlayerToProjectile)));
                        }
                        // At exactly minimumDistanceToAddFriction both tests pass, and this later
                        // assignment wins.
                        if ((distanceFromPlayerToProjectile) <= minimumDistanceToAddFriction)
                        {
                            currentFriction = maximumFriction;
                        }
                    }
                }

            }
            else
            {
                // Letting go of the key drops friction only if this rule raised it.
                if (changedFrictionByPlayer == true)
                {
                    currentFriction = minimumFriction;
                    changedFrictionByPlayer = false;
                }
            }

            // A short, locked, tight rope in the air uses maximumFrictionByDistance when the pane
            // is within 0.1 of shortestCableLength, for example at or below 1.6 with an offset of
            // 0.5. This runs after the key rule, so it takes precedence while it holds.
            if (NewBehaviourScript.IsGrounded == false && thisRopeTight == true && thisRopeLocked == true && blockerPane.transform.localPosition.z <= shortestCableLength + 0.1f)
            {
                changedFrictionByDistance = true;
                currentFriction = maximumFrictionByDistance;
            }
            else
            {
                if(changedFrictionByDistance == true)
                {
                    currentFriction = minimumFriction;
                    changedFrictionByDistance = false;
                }
            }

            // The chosen value is set as both the dynamic and static friction of the blocker
            // cube's collider material.
            blockerCube.GetComponent<BoxCollider>().material.dynamicFriction = currentFriction;
            blockerCube.GetComponent<BoxCollider>().material.staticFriction = currentFriction;

            thisUpdatePostion = playerRB.transform.position;
            // Anti-swing: after the pane has stayed wound in 2 or more past the last snap for
            // antiSwingTimerMax seconds, an impulse opposes the last frame's movement and grows
            // with time. A gap of 3, a 0.02 s frame and a timer at 4 give 3 × 0.02 × 0.2 = 0.012.
            if (differenceBetweenBlockerAndFrictionPanes >= 2)
            {
                antiSwingTimer += Time.deltaTime;
                // Position change since the previous stuck frame; only its direction is used.
                playerRBVelocity = thisUpdatePostion - lastUpdatePostion;
                directionOfMovement = playerRBVelocity.normalized;
                if(antiSwingTimer >= antiSwingTimerMax)
                {
                    antiSwingForce = differenceBetweenBlockerAndFrictionPanes * Time.deltaTime * (antiSwingTimer - antiSwingTimerMax + 0.2f);
                    playerRB.AddForce(-directionOfMovement * (antiSwingForce), ForceMode.Impulse);
                }

            }
            else
            {
                antiSwingTimerRunning = false;
                antiSwingTimer = 0;
            }

            // Stored on every stuck frame, so the movement direction above always spans one frame.
            lastUpdatePostion = thisUpdatePostion;

            // Holding wind-down locks the rope and lets out cable each frame, unless a wind-up is
            // active.
            if ((Input.GetKey(KeyboardInputs.leftWindDownKey) && leftOrRight) || (Input.GetKey(KeyboardInputs.rightWindDownKey) && leftOrRight == false))
            {
                thisRopeLocked = true;

                distanceFromPlayerToProjectile = Vector3.Distance(playerCharacter.transform.position, projectile.transform.position);

                if ((distanceFromPlayerToProjectile + 1) < maximumRopeLength)
                {
                    MoveToLayer(blockerPane.transform, 14);
                }
                    

                if (windUpThisUpdate == false)
                {
                    // Hold time builds while the key is held and is capped at
                    // accelerateMaxTimeToMaxDown. The press and release handlers below reset it to
                    // 0.
                    elapsedWindDown += Time.deltaTime;
                    if (elapsedWindDown >= accelerateMaxTimeToMaxDown)
                    {
                        elapsedWindDown = accelerateMaxTimeToMaxDown;
                    }
                    windMeDownFunction();
                    if (ratchetDown.isPlaying == false && endOfCable == false)
                    {
                        ratchetDown.Play();
                    }
                }


            }

            if ((Input.GetKeyDown(KeyboardInputs.leftWindDownKey) && leftOrRight) || (Input.GetKeyDown(KeyboardInputs.rightWindDownKey) && leftOrRight == false))
            {
                elapsedWindDown = 0;

                if (ratchetDown.isPlaying == false && windUpThisUpdate == false && endOfCable == false)
                {
                    ratchetDown.Play();
                }
            }

            if ((Input.GetKeyUp(KeyboardInputs.leftWindDownKey) && leftOrRight) || (Input.GetKeyUp(KeyboardInputs.rightWindDownKey) && leftOrRight == false))
            {
                ratchetDown.Stop();

                elapsedWindDown = 0;
            }




            // Holding wind-up always locks the rope and, on a tight rope, requests a jump of force
            // 10 if none is pending.
            if ((Input.GetKey(KeyboardInputs.leftWindUpKey) && leftOrRight) || (Input.GetKey(KeyboardInputs.rightWindUpKey) && leftOrRight == false))
            {
                thisRopeLocked = true;

                if(thisRopeTight == true && rbfpc.m_Jump == false)
                {
                    rbfpc.jumpForceThisTime = 10;
                    rbfpc.m_Jump = true;
                }
                else
                {
                    rbfpc.tightRopeJump = false;
                }
            }


            if ((Input.GetKeyDown(KeyboardInputs.leftWindUpKey) && leftOrRight) || (Input.GetKeyDown(KeyboardInputs.rightWindUpKey) && leftOrRight == false))
            {

                // A wind-up starts only if the pane was already snapped for this stick and the
                // shared okayToTightenBoth flag allows it. It begins at the minimum step.
                if (resizedalready == true && NewBehaviourScript.okayToTightenBoth == true)
                {
                    elapsed = 0;
                    ratchetDown.Stop();

                    windUpEndSFX.Stop();
                    windUpMiddleSFX.Stop();
                    windUpStartSFX.Play();

                    windUpThisUpdate = true;
                    currentWindUpValue = minwindupvalue;
                }
            }

            // Releasing wind-up ends it. If the rope was tight, the release is paid out on the
            // next stuck frame through releasedLastFrame.
            if ((Input.GetKeyUp(KeyboardInputs.leftWindUpKey) && leftOrRight) || (Input.GetKeyUp(KeyboardInputs.rightWindUpKey) && leftOrRight == false))
            {
                elapsed = 0;
                windUpStartSFX.Stop();
                windUpMiddleSFX.Stop();
                windUpEndSFX.Play();
                windUpThisUpdate = false;
                currentWindUpValue = 0;

                if (thisRopeTight == true)
                {
                    releasedLastFrame = true;
                }
            }

            if ((Input.GetKey(KeyboardInputs.leftWindUpKey) && leftOrRight) || (Input.GetKey(KeyboardInputs.rightWindUpKey) && leftOrRight == false))
            {
                if(resizedalready == true && NewBehaviourScript.okayToTightenBoth == true)
                {
                    ratchetDown.Stop();
                    if(windUpStartSFX.isPlaying == false && windUpMiddleSFX.isPlaying == false && windUpEndSFX.isPlaying == false)
                    {
                        windUpMiddleSFX.Play();
                    }

                    // Ramp time grows only while the rope is tight, so winding in slack does not
                    // count toward the faster step.
                    if (thisRopeTight == true)
                    {
                        elapsed += Time.deltaTime;
                    }

                    if (elapsed >= accelerateMaxTimeToMax)
                    {
                        elapsed = accelerateMaxTimeToMax;
                    }
                }
            }



            // Each side writes its own shared flag, then reads the other side's flag as that
            // instance last wrote it. Both being true marks a joint wind-up and captures the
            // player's travel direction from ReleaseImpulse.
            if (leftOrRight)
            {
                if (windUpThisUpdate == true && thisRopeTight == true)
                {
                    leftWindingUpThisFrame = true;
                }
                else
                {
                    leftWindingUpThisFrame = false;
                }
            }

            if (leftOrRight == false)
            {
                if (windUpThisUpdate == true && thisRopeTight == true)
                {
                    rightWindingUpThisFrame = true;
                }
                else
                {
                    rightWindingUpThisFrame = false;
                }
            }

            if(leftWindingUpThisFrame == true && rightWindingUpThisFrame == true)
            {
                bothWindingUpThisUpdate = true;
                bothWindingLastUpdate = true;
                directionOfPlayerMovementOnFirstRelease = ReleaseImpulse.directionOfTravelStatic;
            }
            else
            {
                bothWindingUpThisUpdate = false;
                bothWindingLastUpdate = false;
            }



            // The wind-up step runs only while active and allowed. Otherwise this side's
            // wind-up-last-frame flags are cleared, both here and in ReleaseImpulse.
            if (windUpThisUpdate && NewBehaviourScript.okayToTightenBoth == true)
            {
                windMeUpFunction();
            }
            else
            {
                windingUpLastFrame = false;
                if (leftOrRight)
                {
                    ReleaseImpulse.leftWindingUpLastFrame = false;
                }
                else
                {
                    ReleaseImpulse.rightWindingUpLastFrame = false;
                }
            }


            
                // Yank: while allowed, holding the yank key runs yankMeFunction. Otherwise each
                // frame checks whether the press window and cooldown have run out.
                if (jumpAllowance == true && NewBehaviourScript.okayToTightenBoth == true)
                {
                    if (Input.GetKey(KeyboardInputs.yankKey))
                    {
                        MoveToLayer(blockerPane.transform, 14);
                        yankMeFunction();
                    }
                }
                else
                {
                    timePassUntilJumpAllowanceResetFunction();
                }
            
            
        }

        // While this side is waiting, a used single-use cable is reported to CableLengthUI again.
        if (leftOrRight && NewBehaviourScript.leftIsWaiting && singleUseAndUsed == true && singleUse == true)
        {
            CableLengthUI.leftSingleUseAndUsed = true;
        }

        if (leftOrRight == false && NewBehaviourScript.rightIsWaiting && singleUseAndUsed == true && singleUse == true)
        {
            CableLengthUI.rightSingleUseAndUsed = true;
        }

        // Publishes this side's length, tightness and lock state. Length is the pane-to-hook
        // distance from the top of this Update minus the offset.
        if (leftOrRight)
        {
                CableLengthUI.leftCurrentLengthStatic = distancePaneToProjectile - checkIfThroughPlayerSphere;
                CableLengthUI.leftCableTightStatic = thisRopeTight;
                CableLengthUI.leftCableLockedStatic = thisRopeLocked;
        }
        else
        {
                CableLengthUI.rightCurrentLengthStatic = distancePaneToProjectile - checkIfThroughPlayerSphere;
                CableLengthUI.rightCableTightStatic = thisRopeTight;
                CableLengthUI.rightCableLockedStatic = thisRopeLocked;
        }

        // Recomputed after all this frame's pane moves, so the public value matches the final pane
        // position.
        differenceBetweenBlockerAndFrictionPanes = frictionPane.transform.localPosition.z - blockerPane.transform.localPosition.z;

    }



    private void OnEnable()
    {
        // Both handlers are subscribed on every instance whatever its side, so either event clears
        // singleUseAndUsed here. OnDisable removes the same pair.
        CableLengthUI.leftToUsed += leftSingleUseToUsed;
        CableLengthUI.rightToUsed += rightSingleUseToUsed;
    }

    private void OnDisable()
    {
        CableLengthUI.leftToUsed -= leftSingleUseToUsed;
        CableLengthUI.rightToUsed -= rightSingleUseToUsed;
    }

    private void leftSingleUseToUsed()
    {
        singleUseAndUsed = false;
    }

    private void rightSingleUseToUsed()
    {
        singleUseAndUsed = false;
    }

    private void updatePlayerBlocker()
    {
        // LookRotation points local +Z from the hook toward the player, because this object sits
        // on the hook. The friction object gets the same rotation.
        Quaternion newRot = Quaternion.LookRotation(playerCharacter.transform.position - (projectile.transform.position), Vector3.up);
        transform.rotation = newRot;
        frictionObject.transform.rotation = newRot;
    }

    void windMeDownFunction()
    {
            // Lets cable out with a step that ramps with hold time: 1 s of a 2 s ramp gives 0.5 ×
            // 3 = 1.5 added to blockerZPosition. The pane is set directly, with no easing.
            accelerationPercentageDown = elapsedWindDown / accelerateMaxTimeToMaxDown;
            currentWindDownValue = maxwinddownvalue * accelerationPercentageDown;

            thisRopeLocked = true;
            resizedalready = true;
            targetRopeLockedLength = distanceFromPlayerToProjectile;


            targetLocalZPosition = blockerZPosition + currentWindDownValue;
            blockerPane.transform.localPosition = new Vector3(0, 0, targetLocalZPosition);

            // The clamp compares the pane-to-hook distance measured at the top of Update with the
            // maximum length without the offset. It then sets the pane to the maximum with the
            // offset.
            if (leftOrRight)
            {
                if(distancePaneToProjectile > CableLengthUI.leftCableMaxLengthStatic)
                {
                    targetLocalZPosition = CableLengthUI.leftCableMaxLengthStatic + checkIfThroughPlayerSphere;
                    blockerPane.transform.localPosition = new Vector3(0, 0, targetLocalZPosition);
                    ratchetDown.Stop();
                    endOfCable = true;
                }
            }
            else
            {
                if (distancePaneToProjectile > CableLengthUI.rightCableMaxLengthStatic)
                {
                    targetLocalZPosition = CableLengthUI.rightCableMaxLengthStatic + checkIfThroughPlayerSphere;
                    blockerPane.transform.localPosition = new Vector3(0, 0, targetLocalZPosition);
                    ratchetDown.Stop();
                    endOfCable = true;
                }
            }
    }

    private void windMeUpFunction()
    {
        // Winding in always leaves the end-of-cable state.
        endOfCable = false;

        // No step is taken once the pane is at or inside shortestCableLength. The direction and
        // ReleaseImpulse flags below are still set.
        if (blockerPane.transform.localPosition.z >= shortestCableLength)
        {
            // The step ramps with tight hold time and stays between 0.15 and 0.5. After 0.2 s it
            // is 0.1, raised to 0.15; after 0.6 s it is 0.3.
            accelerationPercentage = elapsed / accelerateMaxTimeToMax;
            currentWindUpValue = maxwindupvalue * accelerationPercentage;
            if (currentWindUpValue >= maxwindupvalue)
            {
                currentWindUpValue = maxwindupvalue;
            }

            if(currentWindUpValue <= minwindupvalue)
            {
                currentWindUpValue = minwindupvalue;
            }

            if (thisRopeTight == false)
            {
                currentWindUpValue = reelInValue;
            }

            // When both hooks are stuck and howCloseToAntiTighteningBuffer is at or below 0.5, a
            // tight rope's step is scaled by twice that value, with a floor of 0.01. A step of 0.5
            // at 0.25 becomes 0.25.
            if(NewBehaviourScript.leftIsSticking == true && NewBehaviourScript.rightIsSticking == true && NewBehaviourScript.howCloseToAntiTighteningBuffer <= 0.5f && thisRopeTight == true)
            {
                currentWindUpValue = currentWindUpValue * NewBehaviourScript.howCloseToAntiTighteningBuffer * 2;
                if(currentWindUpValue <= 0.01f)
                {
                    currentWindUpValue = 0.01f;
                }
            }
            targetLocalZPosition = blockerZPosition - currentWindUpValue;

            // If the player is already 1 or more past the pane, the pane is held where it is
            // instead of being wound further in.
            if ((distanceFromPlayerToProjectile + checkIfThroughPlayerSphere) >= blockerPane.transform.localPosition.z + 1)
            {
                targetLocalZPosition = blockerZPosition - 0;
            }

            // On the ground, an overshoot of at least the offset also holds the pane in place.
            if ((distanceFromPlayerToProjectile + checkIfThroughPlayerSphere) >= blockerPane.transform.localPosition.z + checkIfThroughPlayerSphere)
            {
                if (NewBehaviourScript.IsGrounded == true)
                {
                    targetLocalZPosition = blockerZPosition - 0;
                }
            }
            

            // The target never goes below shortestCableLength. Reaching it zeroes the step that is
            // recorded as this frame's release value.
            if(targetLocalZPosition <= shortestCableLength)
            {
                targetLocalZPosition = shortestCableLength;
                currentWindUpValue = 0;
            }

            targetLocalPosition = new Vector3(0, 0, targetLocalZPosition);
            // The pane eases toward the target. With lerpSpeed 20 and a 0.016 s frame it covers
            // 32% of the gap, and it covers the whole gap once 20 × deltaTime reaches 1.
            blockerPane.transform.localPosition = Vector3.Lerp(blockerPane.transform.localPosition, targetLocalPosition, lerpSpeed * Time.deltaTime);

            // The step and the hook direction are kept as this side's release values, locally and
            // in ReleaseImpulse. Update's next-frame payout and AddUnhookImpulse read them.
            previousWindUpValueBeforeRelease = currentWindUpValue;
            directionOfReleaseForce = (projectile.transform.position - playerCharacter.transform.position).normalized;
            

            if (leftOrRight)
            {
                previousWindUpValueBeforeReleaseLeft = previousWindUpValueBeforeRelease;

                ReleaseImpulse.previousWindUpValueBeforeReleaseLeft = previousWindUpValueBeforeRelease;
                ReleaseImpulse.directionOfReleaseForceLeft = directionOfReleaseForce;
            }
            else
            {
                previousWindUpValueBeforeReleaseRight = previousWindUpValueBeforeRelease;

                ReleaseImpulse.previousWindUpValueBeforeReleaseRight = previousWindUpValueBeforeRelease;
                ReleaseImpulse.directionOfReleaseForceRight = directionOfReleaseForce;
            }
            windingUpLastFrame = true;
        }
        directionOfReleaseForce = (projectile.transform.position - playerCharacter.transform.position).normalized;
        if (leftOrRight)
        {
            ReleaseImpulse.leftWindingUpLastFrame = true;
        }
        else
        {
            ReleaseImpulse.rightWindingUpLastFrame = true;
        }
    }

    void yankMeFunction()
    {

        // The first call of a press opens a window of maxJumpTime and a cooldown counted from the
        // same start. A press at t = 10 gives a cutoff at 10.2 and a cooldown ending at 11.5.
        if (currentlyJumping == false)
        {
            jumpPressStartTime = Time.time;
            jumpPressCutoffTime = jumpPressStartTime + maxJumpTime;
            jumpCooldownTimer = jumpPressStartTime + jumpCooldownTime;
            currentlyJumping = true;
        }
        jumpPressCurrentTime = Time.time;

        if (jumpPressCurrentTime <= jumpPressCutoffTime)
        {
            // Inside the window, and only with the pane within 0.5 of the player, the hook
            // direction times 0.6 is added to the current velocity on each frame the key is held.
            if(distanceFromBlockerToPlayer <= 0.5f)
            {
                Vector3 movementDirection = playerRB.velocity;

                Vector3 playerDirection = (projectile.transform.position - playerCharacter.transform.position).normalized;

                playerRB.velocity = ((playerDirection * ropeYankJumpValue) + movementDirection);
            }
            

        }
        else
        {
            // After the window, the allowance stays spent until
            // timePassUntilJumpAllowanceResetFunction sees the cooldown end.
            currentlyJumping = false;
            jumpAllowance = false;
        }
    }

    void timePassUntilJumpAllowanceResetFunction()
    {
        // Runs on stuck frames where the yank is unavailable. It ends the press after the cutoff
        // and restores the allowance after the cooldown.
        jumpPressCurrentTime = Time.time;
        if (jumpPressCurrentTime >= jumpPressCutoffTime)
        {
            currentlyJumping = false;
        }

        if(jumpPressCurrentTime >= jumpCooldownTimer)
        {
            jumpAllowance = true;
        }

    }

    void TouchingBlockerCheck()
    {
        m_PreviouslyGrounded = m_IsTouchingPaneDown;
        RaycastHit hitInfo;
        // Casts a sphere down from this object with the capsule radius shrunk by shellOffset. The
        // reach is half the capsule height minus its radius, plus groundCheckDistance, and
        // triggers are ignored.
        if (Physics.SphereCast(transform.position, m_Capsule.radius * (1.0f - shellOffset), Vector3.down, out hitInfo,
                               ((m_Capsule.height / 2f) - m_Capsule.radius) +
                               groundCheckDistance, ~0, QueryTriggerInteraction.Ignore))
        {
            m_IsTouchingPaneDown = true;

            GameObject thingTouchedObject = hitInfo.transform.gameObject;

            if (thingTouchedObject == blockerPane)
                m_IsTouchingPaneDown = false;



            // The layer of whatever the cast hit is kept in groundCheckLayer.
            groundCheckLayer = thingTouchedObject.layer;

            if (thingTouchedObject.layer == 13)
            {
                m_IsTouchingPaneDown = true;
            }
            else
            {
                m_IsTouchingPaneDown = true;
            }
        }
        else
        {
            m_IsTouchingPaneDown = false;
        }
    }

    // Helper function to recursively move an entire gameobject and all of it's children into a new layer
    void MoveToLayer(Transform root, int layer)
    {
        root.gameObject.layer = layer;
        foreach (Transform child in root)
            MoveToLayer(child, layer);
    }

    private void AddUnhookImpulse()
    {
        // Does nothing until Time.time passes lastTimeToBothImpulse. It then records the force and
        // direction of this side's last wind-up step in public fields, and clears
        // waitingForUnHookImpulse so each release is recorded once.
        if(Time.time > lastTimeToBothImpulse)
        {
            unhookReleaseImpulseForce = previousWindUpValueBeforeRelease;
            thisDirectionOfReleaseForce = directionOfReleaseForce;
            combinedDirectionOfReleaseForceCheck = combinedDirectionOfReleaseForce;
            combinedDirectionOfReleaseForceCheck = directionOfPlayerMovementOnFirstRelease;
            // Combined value: the mean of both sides' last steps, halved, then multiplied by 1.25.
            // Steps of 0.5 and 0.3 give 0.4, then 0.2, then 0.25.
            combinedWindUpValueBeforeRelease = (previousWindUpValueBeforeReleaseLeft + previousWindUpValueBeforeReleaseRight) / 2;
            combinedWindUpValueBeforeRelease = combinedWindUpValueBeforeRelease / 2;
            combinedWindUpValueBeforeRelease = combinedWindUpValueBeforeRelease * doubleUnHookImpulseMultiplier;
            combinedWindUpValueBeforeReleasecheck = combinedWindUpValueBeforeRelease;
            // A double release replaces this side's value and direction with the combined ones.
            if (doubleUnhookImpulseStatic == true)
            {
                thisDirectionOfReleaseForce = combinedDirectionOfReleaseForceCheck;
                unhookReleaseImpulseForce = combinedWindUpValueBeforeRelease;
                lastImpulseDouble = true;
            }
            else
            {
                lastImpulseDouble = false;
            }

            timeOfLastUnhookImpules = Time.time;
            addedImpulseLastFrame = true;
            waitingForUnHookImpulse = false;
            // unhookedLastUpdate makes the next unstuck Update clear this side's direction and the
            // double flags.
            unhookedLastUpdate = true;
            if(unhookedThisUpdateStatic == true)
            {
                doubleUnhookImpulseStatic = false;
            }
            unhookedThisUpdateStatic = true;
            doubleUnhookImpulse = doubleUnhookImpulseStatic;
            // Clears the joint wind-up markers for this side, so a later release is not treated as
            // double.
            bothWindingLastUpdate = false;

            if(leftOrRight)
            {
                leftWindingUpThisFrame = false;
            }
            else
            {
                rightWindingUpThisFrame = false;
            }
        }
    }
}
