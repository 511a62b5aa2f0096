/*
 * Models two length-limited cables, left and right, running from stuck projectiles to a rigidbody
 * player. Each cable's length is the local z offset of a blocker pane on a blocker object, and
 * Update turns that object every frame to face from the projectile toward the player, so the pane
 * marks the furthest point the player may reach. Update reads the sticking, waiting and returning
 * flags of NewBehaviourScript and key and mouse input. It locks a cable when the player is
 * airborne or starts winding, then shortens the pane for wind-up or lengthens it for wind-down
 * using ramped, eased steps. When both cables stick, a middle pane placed at the nearest point
 * between the two anchors limits how far the player hangs below the span, and a minimum total
 * length stops the side panes pulling tighter than the anchors allow. Pane friction, velocity
 * kicks and state published to NewBehaviourScript, LaunchMethodUI and this class's static winding
 * flags complete each frame.
 */
using System;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using TMPro;
using UnityStandardAssets.Characters.FirstPerson;

/// <summary>
/// One instance drives both cables, with every per-side value kept as a Left/Right field pair. Most
/// of these values carry over from one Update to the next, so the order of the steps inside Update
/// matters.
/// </summary>
public class RopeWork : MonoBehaviour
{
    /// <summary>
    /// Set false at the start of every Update and set true near its end only while that side is
    /// winding and not being detached.
    /// </summary>
    public static bool leftWindingUp;
    public static bool leftWindingDown;
    public static bool rightWindingUp;
    public static bool rightWindingDown;

    /// <summary>
    /// Player controller, found by the Player tag in Start. Update reads Grounded from it and
    /// triggers jumps by writing jumpForceThisTime and m_Jump.
    /// </summary>
    private RigidbodyFirstPersonController rbfpc;

    /// <summary>
    /// Extra distance added when a pane is first fitted to the player. The air value is used when
    /// the other cable is already locked and tight, and it applies to a single resize only.
    /// </summary>
    public float bufferForResizeAir = 0.2f;
    public float bufferForResizeDefault = 0.02f;

    /// <summary>
    /// Buffer read by the next left or right resize; each resize resets it to
    /// bufferForResizeDefault after use.
    /// </summary>
    public float bufferForResize = 0.02f;

    public Rigidbody playerRigidbody;

    /// <summary>
    /// Half-diagonal of the player sphere's bounding box, used as the player's size in every length
    /// check.
    /// </summary>
    private float playerSphereColliderRadius;

    public GameObject playerRB;

    //left
    public GameObject projectileLeft;

    public GameObject projectileRight;

    public GameObject blockerObjectLeft;

    public GameObject blockerObjectRight;

    public GameObject blockerObjectMiddle;

    public GameObject blockerPaneLeft;

    public GameObject blockerPaneRight;

    public GameObject blockerPaneMiddle;

    public BoxCollider frictionPaneLeft;

    public BoxCollider frictionPaneRight;

    public GameObject playerSphere;

    /// <summary>
    /// Upper bound for the left pane's z: the configured cable length plus the player size,
    /// refreshed from LaunchMethodUI whenever the left projectile is not sticking.
    /// </summary>
    private float maximumCableLengthLeft;

    private float maximumCableLengthRight;

    /// <summary>
    /// Lower bound for wind-up targets (player size plus one unit). Resizes run only while a pane
    /// is at or beyond it, and the friction thresholds are measured from it.
    /// </summary>
    private float shortestCableLength;

    /// <summary>
    /// Target z for the left pane, built up over several steps of Update and applied by a Lerp near
    /// its end. When this side is not wound in a frame, it keeps its value from an earlier frame.
    /// </summary>
    private float blockerZPositionTargetLeft;

    private float blockerZPositionTargetRight;

    private float blockerZPositionTargetMiddle;

    private float blockerZPositionTargetMiddleL;

    private float blockerZPositionTargetMiddleR;

    /// <summary>
    /// Guards that fit each pane to the player once per stick. Each is cleared when its side stops
    /// sticking or a new stick begins.
    /// </summary>
    private bool resizedalreadyLeft = false;

    private bool resizedalreadyRight = false;

    private bool resizedalreadyMiddle = false;

    private bool cableTightLeft;

    private bool cableTightRight;

    private bool cableTightMiddle;

    private bool cableTightPreviouslyLeft;

    private bool cableTightPreviouslyRight;

    private bool cableTightPreviouslyMiddle;

    /// <summary>
    /// A cable is locked once its pane has been fitted to the player. While unlocked, the reported
    /// length is the live distance rather than the pane z.
    /// </summary>
    private bool cableLockedLeft = false;

    private bool cableLockedRight = false;

    private float minimumFriction = 0.0001f;

    private float maximumFriction = 0.075f;

    /// <summary>
    /// Friction used when a locked, tight, airborne cable is within 0.1 of its shortest length. The
    /// next field is the value used there while the wind-up key is held.
    /// </summary>
    private float maximumFrictionByDistance = 0.1f;

    private float maximumFrictionByDistancePlusPlayer = 0.2f;

    /// <summary>
    /// Stop-swinging friction applies only while the pane z is at most this far from the anchor.
    /// </summary>
    private float furthestDistanceToAddFriction = 10f;

    private float minimumDistanceToAddFriction = 1f;

    /// <summary>
    /// Record which rule raised the friction, so the value drops back to the minimum once when that
    /// rule stops applying.
    /// </summary>
    private bool changedFrictionByPlayerLeft = false;
    private bool changedFrictionByPlayerRight = false;

    private bool changedFrictionByDistanceLeft = false;

    private bool changedFrictionByDistanceRight = false;

    private float currentFrictionLeft;

    private float currentFrictionRight;

    private float targetFrictionLeft;

    private float targetFrictionRight;

    /// <summary>
    /// Multiplied by Time.deltaTime to give the Lerp factor for pane moves: about 0.42 at 60 fps,
    /// and 1 (an immediate jump, since Vector3.Lerp clamps) at 25 fps or below.
    /// </summary>
    private float lerpspeed = 25f;

    /// <summary>
    /// Per-frame lengthening step while wind-down is held. It ramps from 0 to maxwinddownvalue over
    /// accelerateMaxTimeToMaxDown seconds and is 0 when not winding down.
    /// </summary>
    public float currentWindDownValueLeft;

    public float currentWindDownValueRight;

    private float accelerateMaxTimeToMaxDown = 1f;

    private float maxwinddownvalue = 0.5f;

    private float elapsedWindDownLeft;

    private float elapsedWindDownRight;

    private bool windingDownPreviouslyLeft;

    private bool windingDownPreviouslyRight;

    /// <summary>
    /// Per-frame shortening step for a tight cable while wind-up is held, ramped the same way as
    /// wind-down. It is also used as the basis of the release and detach kicks.
    /// </summary>
    public float currentWindUpValueLeft;

    public float currentWindUpValueRight;

    private float accelerateMaxTimeToMaxUp = 1f;

    private float maxwindupvalue = 0.5f;

    private float currentReelInValueLeft;

    private float currentReelInValueRight;

    /// <summary>
    /// Last frame's wind-up step. The release kick uses it because the current value is already 0
    /// on the frame the key is let go.
    /// </summary>
    private float previousWindUpValueLeft;

    private float previousWindUpValueRight;

    /// <summary>
    /// Largest slack-removal step per frame while winding a cable that is not tight.
    /// </summary>
    private float reelInValue = 3f;

    /// <summary>
    /// Slack between the player sphere and the pane plus a fixed 0.183 offset, floored at 0.01; it
    /// caps the slack-removal step.
    /// </summary>
    private float distancePlayerSphereAndBlockerPaneLeft;

    private float distancePlayerSphereAndBlockerPaneRight;

    private float distancePlayerSphereAndBlockerPaneMiddle;

    public float elapsedWindUpLeft;

    public float elapsedWindUpRight;

    private bool windingUpPreviouslyLeft;

    private bool windingUpPreviouslyRight;

    /// <summary>
    /// While true, the wind-up ramp time stops growing. It is set at the end of Update when the
    /// two-cable minimum length was hit, so it affects the next frame's ramp.
    /// </summary>
    public bool pauseIncreasingWindUpTimeLeft;

    public bool pauseIncreasingWindUpTimeRight;

    private bool cableTightLastFrameLeft;
    private bool cableTightLastFrameRight;

    /// <summary>
    /// Lets only one automatic jump be triggered per frame across all the places that request one.
    /// </summary>
    private bool bumpedThisFrame;

    private Vector3 targetLocalPositionLeft;

    private Vector3 targetLocalPositionRight;

    private Vector3 targetLocalPositionMiddle;

    /// <summary>
    /// 180 minus the angle between the player-to-left and player-to-right anchor vectors. It is 0
    /// when the anchors lie on opposite sides of the player and 180 when they lie in the same
    /// direction.
    /// </summary>
    public float anglePlayerProjectileLAndR;

    /// <summary>
    /// Smallest allowed sum of the left and right pane z while both stick: anchor separation plus
    /// two player sizes plus bothStuckMinimumBuffer. Example: anchors 10 apart and size 0.9 give 10
    /// + 1.8 + 0.2 = 12.
    /// </summary>
    private float bothStuckMininumTotalLength;

    private float bothStuckMinimumBuffer =  0.2f;

    private float bothStuckTargetTotalLength;

    /// <summary>
    /// True when the side was not sticking at the end of the previous Update, or when the pane was
    /// found closer than the player. It drives the lock-and-fit step at the start of a stick.
    /// </summary>
    private bool notStickingLastFrameLeft;

    private bool notStickingLastFrameRight;

    private bool notStickingLastFrameBoth;

    /// <summary>
    /// Copy of the previous frame's not-waiting state. A click recalls a projectile only if its
    /// side was not waiting on both this frame and the last.
    /// </summary>
    private bool okayToWindBackLeft = true;
    private bool okayToWindBackRight = true;

    /// <summary>
    /// Request to detach this side. It is acted on within the same Update, which also marks the
    /// side returning and so clears the request before that Update ends.
    /// </summary>
    public bool unstickLeft;

    public bool unstickRight;

    public bool unstuckBothThisFrame;

    public float unstickImpulseLeft;

    public float unstickImpulseRight;

    public float unstickImpulseMiddle;

    StickToSurface stickToSurfaceLeft;

    StickToSurface stickToSurfaceRight;

    /// <summary>
    /// False while both stick and the panes are within 0.1 of the minimum total length, which
    /// suppresses the wind-up release kick.
    /// </summary>
    private bool releaseForceAllowed;

    private Vector3 directionOfReleaseForceLeft;

    private Vector3 directionOfReleaseForceRight;

    private Vector3 directionOfReleaseForceMiddle;

    /// <summary>
    /// Direction from the player to the middle blocker at the end of the previous Update. Detach
    /// kicks use it because the middle blocker is moved again after them.
    /// </summary>
    private Vector3 directionOfReleaseForcePreviousMiddle;

    private Vector3 directionOfWindDownForceLeft;

    private Vector3 directionOfWindDownForceRight;

    private Vector3 directionOfWindUpForceLeft;

    private Vector3 directionOfWindUpForceRight;

    private bool errorCheckLeft;

    private float errorCheckDistanceLeft;

    private bool errorCheckRight;

    /// <summary>
    /// Caches the player controller, each projectile's StickToSurface and the player size, then
    /// derives the cable bounds from the size. It must run before Update, since every length check
    /// uses playerSphereColliderRadius.
    /// </summary>
    private void Start()
    {
        rbfpc = GameObject.FindGameObjectWithTag("Player").GetComponent<RigidbodyFirstPersonController>();
        stickToSurfaceLeft = projectileLeft.GetComponentInChildren(typeof(StickToSurface)) as StickToSurface;
        stickToSurfaceRight = projectileRight.GetComponentInChildren(typeof(StickToSurface)) as StickToSurface;
        playerSphereColliderRadius = playerSphere.GetComponent<SphereCollider>().bounds.extents.magnitude;
        maximumCableLengthLeft = LaunchMethodUI.leftCableMaxLengthStatic + playerSphereColliderRadius;
        maximumCableLengthRight = LaunchMethodUI.leftCableMaxLengthStatic + playerSphereColliderRadius;
        playerRigidbody = playerRB.GetComponent<Rigidbody>();
        // Example: a player size of 0.87 gives a shortest cable of 1.87, which also becomes the
        // friction start distance.
        shortestCableLength = playerSphereColliderRadius + 1f;
        minimumDistanceToAddFriction = shortestCableLength;
    }

    /// <summary>
    /// Turns the blocker object to look from the given point toward the player, so its local +z
    /// axis, along which the pane sits, points at the player. For the middle blocker, the point is
    /// the blocker itself.
    /// </summary>
    private void updatePlayerBlockers(GameObject projectile, GameObject blockerObject)
    {
        Quaternion targetRotation = Quaternion.LookRotation(playerRB.transform.position - projectile.transform.position, Vector3.up);
        blockerObject.transform.rotation = targetRotation;
    }

    /// <summary>
    /// Recursively sets the layer of an object and of all its descendants.
    /// </summary>
    private void MoveToLayer(Transform root, int layer) {
        root.gameObject.layer = layer;
        foreach (Transform child in root)
            MoveToLayer(child, layer);
    }

    /// <summary>
    /// Fits the left pane just beyond the player once per stick: live distance plus player size
    /// plus the current buffer, capped at the maximum. Example: distance 5, size 0.87 and buffer
    /// 0.02 give z 5.89. Skipped while the pane is already shorter than shortestCableLength.
    /// </summary>
    private void resizePlayerBlockerPaneLeft() {
        if (!resizedalreadyLeft) {
            if (blockerPaneLeft.transform.localPosition.z >= shortestCableLength) {
                blockerZPositionTargetLeft = Vector3.Distance(playerRB.transform.position, projectileLeft.transform.position) + playerSphereColliderRadius + bufferForResize;
                // Consumes the buffer, so a raised air buffer applies to this one resize only.
                bufferForResize = bufferForResizeDefault;
                if(blockerZPositionTargetLeft > maximumCableLengthLeft) {
                    blockerZPositionTargetLeft = maximumCableLengthLeft;
                }  
                blockerPaneLeft.transform.localPosition = new Vector3(0, 0, blockerZPositionTargetLeft);
                resizedalreadyLeft = true;
            }
        }
    }

    /// <summary>
    /// Same as the left version for the right cable; both sides share and reset bufferForResize.
    /// </summary>
    private void resizePlayerBlockerPaneRight() {
        if (!resizedalreadyRight) {
            if (blockerPaneRight.transform.localPosition.z >= shortestCableLength) {
                blockerZPositionTargetRight = Vector3.Distance(playerRB.transform.position, projectileRight.transform.position) + playerSphereColliderRadius + bufferForResize;
                bufferForResize = bufferForResizeDefault;
                if(blockerZPositionTargetRight > maximumCableLengthRight) {
                    blockerZPositionTargetRight = maximumCableLengthRight;
                }  
                blockerPaneRight.transform.localPosition = new Vector3(0, 0, blockerZPositionTargetRight);
                resizedalreadyRight = true;
            }
        }
    }
    
    /// <summary>
    /// Fits the middle pane to the player's distance from the middle blocker plus size plus 0.02.
    /// Unlike the side panes, it has no upper cap and always uses the fixed 0.02.
    /// </summary>
    private void resizePlayerBlockerPaneMiddle() {
        if (!resizedalreadyMiddle) {
            if (blockerPaneMiddle.transform.localPosition.z >= shortestCableLength) {
                blockerZPositionTargetMiddle = Vector3.Distance(playerRB.transform.position, blockerObjectMiddle.transform.position) + playerSphereColliderRadius + 0.02f;
                blockerPaneMiddle.transform.localPosition = new Vector3(0, 0, blockerZPositionTargetMiddle);
                resizedalreadyMiddle = true;
            }
        }
    }

    /// <summary>
    /// True when the player sphere reaches the pane, that is, when distance plus size exceeds the
    /// pane z. Example: distance 5.5 and size 0.87 against a pane at 6 give 6.37 &gt; 6, so the
    /// cable is tight.
    /// </summary>
    private bool checkIfTight(GameObject projectileObject, GameObject blockerPane) {
        if ((Vector3.Distance(playerRB.transform.position, projectileObject.transform.position) + playerSphereColliderRadius) > blockerPane.transform.localPosition.z) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Floors a pane target at shortestCableLength, so winding up cannot pull the pane into the
    /// player.
    /// </summary>
    private float checkIfShortensRopeTooMuch(float blockerZPositionTarget)
    {
        if (blockerZPositionTarget < shortestCableLength)
        {
            return shortestCableLength;
        }
        else
        {
            return blockerZPositionTarget;
        }
    }

    /// <summary>
    /// Projects pnt onto the segment start-end and clamps it to the ends. Example: start (0,0,0),
    /// end (10,0,0) and point (3,5,0) give (3,0,0), while a point at x = -2 gives start. When start
    /// equals end, the clamp range is zero and the result is start.
    /// </summary>
    public static Vector3 NearestPointOnFiniteLine(Vector3 start, Vector3 end, Vector3 pnt)
    {
        var line = (end - start);
        var len = line.magnitude;
        line.Normalize();

        var v = pnt - start;
        var d = Vector3.Dot(v, line);
        d = Mathf.Clamp(d, 0f, len);
        return start + line * d;
    }

    /// <summary>
    /// Runs the whole cable step each frame. Later steps read flags and targets set by earlier
    /// ones, and the final block prepares the last-frame state that the next call begins with.
    /// </summary>
    void Update()
    {
        leftWindingUp = false;
        leftWindingDown = false;
        rightWindingUp = false;
        rightWindingDown = false;
        bumpedThisFrame = false;

        // If the pane sits closer to the anchor than the player's near side, the fit is treated as
        // stale and the new-stick path below runs again.
        if (NewBehaviourScript.leftIsSticking && blockerPaneLeft.transform.localPosition.z < Vector3.Distance(playerRB.transform.position, projectileLeft.transform.position) - playerSphereColliderRadius) {
            errorCheckLeft = true;
            notStickingLastFrameLeft = true;
        }

        if (NewBehaviourScript.rightIsSticking && blockerPaneRight.transform.localPosition.z < Vector3.Distance(playerRB.transform.position, projectileRight.transform.position) - playerSphereColliderRadius) {
            errorCheckRight = true;
            notStickingLastFrameRight = true;
        }

        // A free left projectile puts its pane at full length on layer 15, unlocks the cable, and
        // resets its friction and both pause flags, so the next stick starts clean.
        if (!NewBehaviourScript.leftIsSticking)
        {
            maximumCableLengthLeft = LaunchMethodUI.leftCableMaxLengthStatic + playerSphereColliderRadius;
            blockerPaneLeft.transform.localPosition = new Vector3(0, 0, maximumCableLengthLeft);
            MoveToLayer(blockerPaneLeft.transform, 15);
            cableLockedLeft = false;
            resizedalreadyLeft = false;
            errorCheckLeft = false;
            currentFrictionLeft = minimumFriction;
            pauseIncreasingWindUpTimeLeft = false;
            pauseIncreasingWindUpTimeRight = false;
        }
        if (!NewBehaviourScript.rightIsSticking)
        {
            maximumCableLengthRight = LaunchMethodUI.rightCableMaxLengthStatic + playerSphereColliderRadius;
            blockerPaneRight.transform.localPosition = new Vector3(0, 0, maximumCableLengthRight);
            MoveToLayer(blockerPaneRight.transform, 15);
            cableLockedRight = false;
            resizedalreadyRight = false;
            errorCheckRight = false;
            currentFrictionRight = minimumFriction;
            pauseIncreasingWindUpTimeRight = false;
            pauseIncreasingWindUpTimeLeft = false;
        }
        // The middle pane is used only while both cables stick; otherwise it is parked at z 100 on
        // layer 15.
        if(!NewBehaviourScript.leftIsSticking || !NewBehaviourScript.rightIsSticking) {
            MoveToLayer(blockerPaneMiddle.transform, 15);
            blockerPaneMiddle.transform.localPosition = new Vector3(0, 0, 100);
            resizedalreadyMiddle = false;
        }


        // Blockers are turned before any resize, so new pane positions lie on the current
        // anchor-to-player line.
        updatePlayerBlockers(projectileLeft, blockerObjectLeft);
        updatePlayerBlockers(projectileRight, blockerObjectRight);
        updatePlayerBlockers(blockerObjectMiddle, blockerObjectMiddle);

        // First frame of a left stick: clear the detach state and move the pane to layer 13. In
        // the air, the cable locks and fits at once; on the ground, it locks only if wind-up is
        // held, which also triggers a jump with force 10. On the ground without the key, later
        // steps do the locking.
        if (NewBehaviourScript.leftIsSticking && notStickingLastFrameLeft) {
            resizedalreadyLeft = false;
            MoveToLayer(blockerPaneLeft.transform, 13);
            unstickImpulseLeft = 0f;
            unstuckBothThisFrame = false;
            unstickImpulseMiddle = 0f;

            if (!rbfpc.Grounded) {
                cableLockedLeft = true;
                // If the right cable is already locked and holding the player, this fit uses the
                // larger air buffer.
                if (NewBehaviourScript.leftIsSticking && cableLockedRight && checkIfTight(projectileRight, blockerPaneRight)) {
                    bufferForResize = bufferForResizeAir;
                }
                resizePlayerBlockerPaneLeft();
            } else if (Input.GetKey(KeyboardInputs.leftWindUpKey)) {
                cableLockedLeft = true;
                resizePlayerBlockerPaneLeft();
                rbfpc.jumpForceThisTime = 10f;
                rbfpc.m_Jump = true;
                bumpedThisFrame = true;
            }
        }
        // Same steps for the right side; its jump is skipped if the left side already jumped this
        // frame.
        if (NewBehaviourScript.rightIsSticking && notStickingLastFrameRight) {
            resizedalreadyRight = false;
            MoveToLayer(blockerPaneRight.transform, 13);
            unstickImpulseRight = 0f;
            if (!rbfpc.Grounded) {
                cableLockedRight = true;
                if (NewBehaviourScript.leftIsSticking && cableLockedLeft && checkIfTight(projectileLeft, blockerPaneLeft)) {
                    bufferForResize = bufferForResizeAir;
                }
                resizePlayerBlockerPaneRight();
            } else if (Input.GetKey(KeyboardInputs.rightWindUpKey) && !bumpedThisFrame) {
                cableLockedRight = true;
                resizePlayerBlockerPaneRight();
                rbfpc.jumpForceThisTime = 10f;
                rbfpc.m_Jump = true;
                bumpedThisFrame = true;
            }
        }

        // When both cables stick, show the middle blocker at the point on the anchor segment
        // nearest the player and fit its pane once. The minimum total length is then recomputed
        // from the anchor separation.
        if (NewBehaviourScript.leftIsSticking && NewBehaviourScript.rightIsSticking && notStickingLastFrameBoth) {
            blockerObjectMiddle.SetActive(true);
            blockerObjectMiddle.transform.position = NearestPointOnFiniteLine(projectileLeft.transform.position, projectileRight.transform.position, playerRB.transform.position);
            resizePlayerBlockerPaneMiddle();
            resizedalreadyMiddle = true;
            notStickingLastFrameBoth = false;
            bothStuckMininumTotalLength = Vector3.Distance(projectileLeft.transform.position, projectileRight.transform.position) + (playerSphereColliderRadius *2) + bothStuckMinimumBuffer;
        }
        // Keep the middle blocker on the anchor segment as the player moves.
        if (NewBehaviourScript.leftIsSticking && NewBehaviourScript.rightIsSticking) {
            blockerObjectMiddle.transform.position = NearestPointOnFiniteLine(projectileLeft.transform.position, projectileRight.transform.position, playerRB.transform.position);
        }

        // Each frame, a stuck left cable locks when airborne, or on the ground once a wind key is
        // pressed. Its tight state is then published to NewBehaviourScript.
        if (NewBehaviourScript.leftIsSticking) {
            if (!rbfpc.Grounded) {
                cableLockedLeft = true;
                resizePlayerBlockerPaneLeft();
            }
            if (!cableLockedLeft) {
                if (Input.GetKey(KeyboardInputs.leftWindUpKey) || Input.GetKey(KeyboardInputs.leftWindDownKey)) {
                    cableLockedLeft = true;
                    resizePlayerBlockerPaneLeft();
                }
             }
            cableTightLeft = checkIfTight(projectileLeft, blockerPaneLeft);
            cableTightPreviouslyLeft = cableTightLeft;
            NewBehaviourScript.leftIsTight = cableTightLeft;

            // A single-use cable counts as used once it has been tight in the air.
            if (cableTightLeft && LaunchMethodUI.leftCableSingleUse && !rbfpc.Grounded) {
                LaunchMethodUI.leftCableSingleUseAndUsed = true;
            }
        }

        if (NewBehaviourScript.rightIsSticking) {
            if (!rbfpc.Grounded) {
                cableLockedRight = true;
                resizePlayerBlockerPaneRight();
                MoveToLayer(blockerPaneRight.transform, 13);
            }
            if (!cableLockedRight) {
                if (Input.GetKey(KeyboardInputs.rightWindUpKey) || Input.GetKey(KeyboardInputs.rightWindDownKey)){
                    cableLockedRight = true;
                    resizePlayerBlockerPaneRight();
                    MoveToLayer(blockerPaneRight.transform, 13);
                }
            }
            cableTightRight = checkIfTight(projectileRight, blockerPaneRight);
            cableTightPreviouslyRight = cableTightRight;
            NewBehaviourScript.rightIsTight = cableTightRight;

            if (cableTightRight && LaunchMethodUI.rightCableSingleUse && !rbfpc.Grounded) {
                LaunchMethodUI.rightCableSingleUseAndUsed = true;
            }
        }

        // A left click while stuck requests a detach and sets skipToWinder on the projectile's
        // StickToSurface.
        if (Input.GetMouseButtonDown(0) && NewBehaviourScript.leftIsSticking) {
            if(KeyboardInputs.mouseClicksInGameAllowed) {
                unstickLeft = true;
                stickToSurfaceLeft.skipToWinder = true;
            }
        }

        if (Input.GetMouseButtonDown(1) && NewBehaviourScript.rightIsSticking) {
            if(KeyboardInputs.mouseClicksInGameAllowed) {
                unstickRight = true;
                stickToSurfaceRight.skipToWinder = true;
            }
        }
        // A click also sets skipToWinder when its side was not waiting on this frame or the
        // previous one, whether or not it is stuck.
        if(Input.GetMouseButtonDown(0) && !NewBehaviourScript.leftIsWaiting && okayToWindBackLeft) {
            if(KeyboardInputs.mouseClicksInGameAllowed) {
                stickToSurfaceLeft.skipToWinder = true;
            }
        }
        if(Input.GetMouseButtonDown(1) && !NewBehaviourScript.rightIsWaiting && okayToWindBackRight) {
            if(KeyboardInputs.mouseClicksInGameAllowed) {
                stickToSurfaceRight.skipToWinder = true;
            }
        }

        // Wind-down runs only with the down key held and the up key not held. The step ramps
        // linearly: after 0.25 s it is 0.5 * 0.25 / 1 = 0.125, and it reaches 0.5 at one second.
        if (NewBehaviourScript.leftIsSticking && Input.GetKey(KeyboardInputs.leftWindDownKey) && ! Input.GetKey(KeyboardInputs.leftWindUpKey)) {
            if (!windingDownPreviouslyLeft) {
                elapsedWindDownLeft = 0f;
            }
            elapsedWindDownLeft += Time.deltaTime;
            if (elapsedWindDownLeft >= accelerateMaxTimeToMaxDown) {
                elapsedWindDownLeft = accelerateMaxTimeToMaxDown;
            }
            currentWindDownValueLeft = maxwinddownvalue * (elapsedWindDownLeft / accelerateMaxTimeToMaxDown);
            // On the first wind-down frame only, a velocity change of 1 is added along the
            // anchor-to-player direction.
            if (!windingDownPreviouslyLeft) {
                directionOfWindDownForceLeft = (playerRB.transform.position - projectileLeft.transform.position).normalized;
                playerRigidbody.AddForce(directionOfWindDownForceLeft * 1f, ForceMode.VelocityChange);
            }
            windingDownPreviouslyLeft = true;
        } else {
            currentWindDownValueLeft = 0;
            windingDownPreviouslyLeft = false;
        }

        if (NewBehaviourScript.rightIsSticking && Input.GetKey(KeyboardInputs.rightWindDownKey) && ! Input.GetKey(KeyboardInputs.rightWindUpKey)) {
            if (!windingDownPreviouslyRight) {
                elapsedWindDownRight = 0;
            }
            elapsedWindDownRight += Time.deltaTime;
            if (elapsedWindDownRight >= accelerateMaxTimeToMaxDown) {
                elapsedWindDownRight = accelerateMaxTimeToMaxDown;
            }
            currentWindDownValueRight = maxwinddownvalue * (elapsedWindDownRight / accelerateMaxTimeToMaxDown);
            if (!windingDownPreviouslyRight) {
                directionOfWindDownForceRight = (playerRB.transform.position - projectileRight.transform.position).normalized;
                playerRigidbody.AddForce(directionOfWindDownForceRight * 1f, ForceMode.VelocityChange);
            }
            windingDownPreviouslyRight = true;
        } else {
            currentWindDownValueRight = 0;
            windingDownPreviouslyRight = false;
        }

        // The ramp is unpaused unless the other side is stuck and not detaching, because only then
        // can the two-cable limit set a pause.
        if (NewBehaviourScript.leftIsSticking && Input.GetKey(KeyboardInputs.leftWindUpKey)) {
                if (!NewBehaviourScript.rightIsSticking || unstickRight) {
                    pauseIncreasingWindUpTimeLeft = false;
                }
                if (!windingUpPreviouslyLeft) {
                    elapsedWindUpLeft = 0f;
                }
                if (!pauseIncreasingWindUpTimeLeft) {
                    elapsedWindUpLeft += Time.deltaTime;
                }
                checkIfTight(projectileLeft, blockerPaneLeft);
                if (elapsedWindUpLeft >= accelerateMaxTimeToMaxUp) {
                    elapsedWindUpLeft = accelerateMaxTimeToMaxUp;
                }
                currentWindUpValueLeft = maxwindupvalue * (elapsedWindUpLeft / accelerateMaxTimeToMaxUp);
                // On the first wind-up frame with a tight cable, trigger a jump unless one was
                // already triggered this frame.
                if (!windingUpPreviouslyLeft && !bumpedThisFrame && checkIfTight(projectileLeft, blockerPaneLeft)) {
                    rbfpc.jumpForceThisTime = 10f;
                    rbfpc.m_Jump = true;
                    bumpedThisFrame = true;
                }
                if (!windingUpPreviouslyLeft) {
                    directionOfWindUpForceLeft = (projectileLeft.transform.position - playerRB.transform.position).normalized;
                }
                // This flag stays true after the key is released, until the release step below
                // applies its kick and clears it.
                windingUpPreviouslyLeft = true;
        } else {
            currentWindUpValueLeft = 0;
        }

        if (NewBehaviourScript.rightIsSticking && Input.GetKey(KeyboardInputs.rightWindUpKey)) {
                if (!NewBehaviourScript.leftIsSticking || unstickLeft) {
                    pauseIncreasingWindUpTimeRight = false;
                }
                if (!windingUpPreviouslyRight) {
                    elapsedWindUpRight = 0f;
                }
                if (!pauseIncreasingWindUpTimeRight) {
                    elapsedWindUpRight += Time.deltaTime;
                }
                if (elapsedWindUpRight >= accelerateMaxTimeToMaxUp) {
                    elapsedWindUpRight = accelerateMaxTimeToMaxUp;
                }
                currentWindUpValueRight = maxwindupvalue * (elapsedWindUpRight / accelerateMaxTimeToMaxUp);
                if (!windingUpPreviouslyRight && !bumpedThisFrame && checkIfTight(projectileRight, blockerPaneRight)) {
                    rbfpc.jumpForceThisTime = 10f;
                    rbfpc.m_Jump = true;
                    bumpedThisFrame = true;
                }
                if (!windingUpPreviouslyLeft) {
                    directionOfWindUpForceRight = (projectileRight.transform.position - playerRB.transform.position).normalized;
                }
                windingUpPreviouslyRight = true;
        } else {
            currentWindUpValueRight = 0;
        }

        // When both cables wind up, both use the larger step so they shorten together. Example:
        // 0.2 and 0.35 both become 0.35.
        if (currentWindUpValueRight > 0f && currentWindUpValueLeft > 0f) {
            currentWindUpValueRight = Mathf.Max(currentWindUpValueRight, currentWindUpValueLeft);
            currentWindUpValueLeft = currentWindUpValueRight;
        }

        // Slack is the pane z minus (distance plus size), offset by 0.183 and floored at 0.01.
        // Example: pane 8, distance 5 and size 0.87 give 0.183 + 2.13 = 2.313.
        distancePlayerSphereAndBlockerPaneLeft = 0.183f + (blockerPaneLeft.transform.localPosition.z - (Vector3.Distance(playerRB.transform.position, projectileLeft.transform.position) + playerSphereColliderRadius));
        if (distancePlayerSphereAndBlockerPaneLeft < 0.01f) {
            distancePlayerSphereAndBlockerPaneLeft = 0.01f;
        }
        distancePlayerSphereAndBlockerPaneRight = 0.183f + (blockerPaneRight.transform.localPosition.z - (Vector3.Distance(playerRB.transform.position, projectileRight.transform.position) + playerSphereColliderRadius));
        if (distancePlayerSphereAndBlockerPaneRight < 0.01f) {
            distancePlayerSphereAndBlockerPaneRight = 0.01f;
        }

        // Winding a slack cable removes slack fast: the step is reelInValue, or half the slack
        // when the slack is smaller. In the example, 3 > 2.313, so the step is 1.1565 and the
        // target is 6.8435, floored at shortestCableLength and then eased toward.
        if (currentWindUpValueLeft > 0f && ! checkIfTight(projectileLeft, blockerPaneLeft)) {
            currentReelInValueLeft = reelInValue;
            if (currentReelInValueLeft > distancePlayerSphereAndBlockerPaneLeft) {
                currentReelInValueLeft = distancePlayerSphereAndBlockerPaneLeft / 2;
            }
            blockerZPositionTargetLeft = blockerPaneLeft.transform.localPosition.z - currentReelInValueLeft;
            blockerZPositionTargetLeft = checkIfShortensRopeTooMuch(blockerZPositionTargetLeft);
            targetLocalPositionLeft = new Vector3(0, 0, blockerZPositionTargetLeft);

            blockerPaneLeft.transform.localPosition = Vector3.Lerp(blockerPaneLeft.transform.localPosition, targetLocalPositionLeft, lerpspeed * Time.deltaTime);
        }
        if (currentWindUpValueRight > 0f && ! checkIfTight(projectileRight, blockerPaneRight)) {
            currentReelInValueRight = reelInValue;
            if (currentReelInValueRight > distancePlayerSphereAndBlockerPaneRight) {
                currentReelInValueRight = distancePlayerSphereAndBlockerPaneRight / 2;
            }
            blockerZPositionTargetRight = blockerPaneRight.transform.localPosition.z - currentReelInValueRight;
            blockerZPositionTargetRight = checkIfShortensRopeTooMuch(blockerZPositionTargetRight);
            targetLocalPositionRight = new Vector3(0, 0, blockerZPositionTargetRight);
            blockerPaneRight.transform.localPosition = Vector3.Lerp(blockerPaneRight.transform.localPosition, targetLocalPositionRight, lerpspeed * Time.deltaTime);
        }
        // Winding a tight cable shortens it by the ramped wind-up step instead, and triggers a
        // jump if the cable just became tight while grounded. The target is applied later, after
        // the two-cable limit.
        if (currentWindUpValueLeft > 0f && checkIfTight(projectileLeft, blockerPaneLeft)) {
            if (! cableTightLastFrameLeft && rbfpc.m_IsGrounded && ! bumpedThisFrame) {
                rbfpc.jumpForceThisTime = 10f;
                rbfpc.m_Jump = true;
                bumpedThisFrame = true;
            }
            blockerZPositionTargetLeft = blockerPaneLeft.transform.localPosition.z - currentWindUpValueLeft;
            
            blockerZPositionTargetLeft = checkIfShortensRopeTooMuch(blockerZPositionTargetLeft);
        }
        if (currentWindUpValueRight > 0f && checkIfTight(projectileRight, blockerPaneRight)) {
            if (! cableTightLastFrameRight && rbfpc.m_IsGrounded && ! bumpedThisFrame)
            {
                rbfpc.jumpForceThisTime = 10f;
                rbfpc.m_Jump = true;
                bumpedThisFrame = true;
            }
            blockerZPositionTargetRight = blockerPaneRight.transform.localPosition.z - currentWindUpValueRight;
            
            blockerZPositionTargetRight = checkIfShortensRopeTooMuch(blockerZPositionTargetRight);
        }

        // Wind-down lengthens the target, and if the other side is winding up, this side pays out
        // at that rate. Within 2 of the maximum the step tapers: maximum 20, pane 19 and step 0.5
        // give 0.25. The step never drops below 0.0001, and the target is capped at the maximum.
        if (currentWindDownValueLeft > 0f) {
            if (currentWindUpValueRight > 0f) {
                currentWindDownValueLeft = currentWindUpValueRight;
            }
            if (blockerPaneLeft.transform.localPosition.z > maximumCableLengthLeft - 2) {
                currentWindDownValueLeft = currentWindDownValueLeft * (maximumCableLengthLeft - blockerPaneLeft.transform.localPosition.z) / 2;
            }
            if (currentWindDownValueLeft < 0.0001f) {
                currentWindDownValueLeft = 0.0001f;
            }
            blockerZPositionTargetLeft = blockerPaneLeft.transform.localPosition.z + currentWindDownValueLeft;
            if (blockerZPositionTargetLeft > maximumCableLengthLeft) {
                blockerZPositionTargetLeft = maximumCableLengthLeft;
            } 
        } 
        if (currentWindDownValueRight > 0f) {
            if (currentWindUpValueLeft > 0f) {
                currentWindDownValueRight = currentWindUpValueLeft;
            }
            if (blockerPaneRight.transform.localPosition.z > maximumCableLengthRight - 2) {
                currentWindDownValueRight = currentWindDownValueRight * (maximumCableLengthRight - blockerPaneRight.transform.localPosition.z) / 2;
            }
            if (currentWindDownValueRight < 0.0001f) {
                currentWindDownValueRight = 0.0001f;
            }
            blockerZPositionTargetRight = blockerPaneRight.transform.localPosition.z + currentWindDownValueRight;
            if (blockerZPositionTargetRight > maximumCableLengthRight) {
                blockerZPositionTargetRight = maximumCableLengthRight;
            } 
        }   

        // Pause flags are cleared here and set again below only when the two-cable limit is hit,
        // so each pause covers one frame of ramp growth.
        pauseIncreasingWindUpTimeLeft = false;
        pauseIncreasingWindUpTimeRight = false;
        
        if (currentWindUpValueLeft > 0f || currentWindDownValueLeft > 0f || currentWindDownValueRight > 0f || currentWindUpValueRight > 0f) {
            // Middle pane target by Pythagoras: the side target minus the player size is the
            // hypotenuse and the anchor-to-middle distance is one leg, giving how far from the
            // anchor segment the player can hang. Example: target 6, size 1 and leg 3 give sqrt(25
            // - 9) = 4.
            blockerZPositionTargetMiddleL = Mathf.Sqrt(((blockerZPositionTargetLeft - playerSphereColliderRadius) * (blockerZPositionTargetLeft - playerSphereColliderRadius)) -
            (Vector3.Distance(projectileLeft.transform.position, blockerObjectMiddle.transform.position) * Vector3.Distance(projectileLeft.transform.position, blockerObjectMiddle.transform.position)));
            blockerZPositionTargetMiddleR = Mathf.Sqrt(((blockerZPositionTargetRight - playerSphereColliderRadius) * (blockerZPositionTargetRight - playerSphereColliderRadius)) -
            (Vector3.Distance(projectileRight.transform.position, blockerObjectMiddle.transform.position) * Vector3.Distance(projectileRight.transform.position, blockerObjectMiddle.transform.position)));
            
            Vector3 v1 = projectileLeft.transform.position - playerRB.transform.position;
            Vector3 v2 = projectileRight.transform.position - playerRB.transform.position;
            anglePlayerProjectileLAndR = 180 - Vector3.Angle(v1, v2);
             
            // Each side's value is floored at the player size and the larger one is used. Another
            // 2 is added when, seen from the player, the anchors are less than 120 degrees apart.
            if (blockerZPositionTargetMiddleL < playerSphereColliderRadius) {
                blockerZPositionTargetMiddleL = playerSphereColliderRadius;
            }
            if (blockerZPositionTargetMiddleR < playerSphereColliderRadius) {
                blockerZPositionTargetMiddleR = playerSphereColliderRadius;
            }
            blockerZPositionTargetMiddle = Mathf.Max(blockerZPositionTargetMiddleL, blockerZPositionTargetMiddleR);
            if(anglePlayerProjectileLAndR > 60f) {
                blockerZPositionTargetMiddle +=  2f;
            }
            if (blockerZPositionTargetMiddle < playerSphereColliderRadius) {
                blockerZPositionTargetMiddle = playerSphereColliderRadius;
            }
            targetLocalPositionMiddle = new Vector3(0, 0, blockerZPositionTargetMiddle);
            
            blockerPaneMiddle.transform.localPosition = Vector3.Lerp(blockerPaneMiddle.transform.localPosition, targetLocalPositionMiddle, lerpspeed * Time.deltaTime);
            
            //target total lengths
            bothStuckTargetTotalLength = (blockerZPositionTargetRight + blockerZPositionTargetLeft);

            // With both cables stuck, if the targets add up to less than the minimum total, the
            // shortfall is handed back. It is split evenly when both wind up (minimum 12 and
            // targets 5 and 6 give 0.5 each), otherwise all of it goes to the winding side. Ramp
            // growth pauses for the next frame, and a side winding alone restarts its ramp.
            if(bothStuckTargetTotalLength < bothStuckMininumTotalLength && NewBehaviourScript.leftIsSticking && NewBehaviourScript.rightIsSticking) {
                if (currentWindUpValueLeft > 0f && currentWindUpValueRight > 0f) {
                    blockerZPositionTargetRight = blockerZPositionTargetRight + ((bothStuckMininumTotalLength - bothStuckTargetTotalLength)/2);
                    blockerZPositionTargetLeft = blockerZPositionTargetLeft + ((bothStuckMininumTotalLength - bothStuckTargetTotalLength)/2);
                    //stop the process of increasing the wind up time value, but keep the current wind up value
                    pauseIncreasingWindUpTimeLeft = true;
                    pauseIncreasingWindUpTimeRight = true;
                } else {
                    if (currentWindUpValueLeft > 0f) {
                        blockerZPositionTargetLeft = blockerZPositionTargetLeft + (bothStuckMininumTotalLength - bothStuckTargetTotalLength);
                        pauseIncreasingWindUpTimeLeft = true;
                        if (!(currentWindUpValueRight > 0f)) {
                            elapsedWindUpLeft = 0f;
                        }
                    }
                    if (currentWindUpValueRight > 0f) {
                        blockerZPositionTargetRight = blockerZPositionTargetRight + (bothStuckMininumTotalLength - bothStuckTargetTotalLength);
                        pauseIncreasingWindUpTimeRight = true;
                        if (!(currentWindUpValueLeft > 0f)) {
                            elapsedWindUpRight = 0f;
                        }
                    }
                }
            }            
        }
        
        // Pressing jump while both cables are tight, locked and airborne, with both steps above
        // 0.1, detaches both.
        if (currentWindUpValueLeft > 0.1f && currentWindUpValueRight > 0.1f && !rbfpc.Grounded && cableTightLeft && cableLockedLeft && cableLockedRight && cableTightRight && Input.GetKeyDown(KeyboardInputs.jump)) {
            unstickLeft = true;
            stickToSurfaceLeft.skipToWinder = true;
            unstickRight = true;
            stickToSurfaceRight.skipToWinder = true;
        }
            
        // Apply the target by Lerp and publish the winding flags, unless this side is being
        // detached.
        if (currentWindUpValueLeft > 0f || currentWindDownValueLeft > 0f) {
            if (!unstickLeft) {
                if (currentWindUpValueLeft > 0f) {
                    leftWindingUp = true;
                }
                if (currentWindDownValueLeft > 0f) {
                    leftWindingDown = true;
                }
                targetLocalPositionLeft = new Vector3(0, 0, blockerZPositionTargetLeft);
                blockerPaneLeft.transform.localPosition = Vector3.Lerp(blockerPaneLeft.transform.localPosition, targetLocalPositionLeft, lerpspeed * Time.deltaTime);
                
            }
            // The player-to-anchor direction is saved on every winding frame, for the kick on
            // release.
            directionOfReleaseForceLeft = (projectileLeft.transform.position - playerRB.transform.position).normalized;
        }
        if (currentWindUpValueRight > 0f || currentWindDownValueRight > 0f) {
            if (!unstickRight) {
                if (currentWindUpValueRight > 0f) {
                    rightWindingUp = true;
                }
                if (currentWindDownValueRight > 0f) {
                    rightWindingDown = true;
                }
                targetLocalPositionRight = new Vector3(0, 0, blockerZPositionTargetRight);
                blockerPaneRight.transform.localPosition = Vector3.Lerp(blockerPaneRight.transform.localPosition, targetLocalPositionRight, lerpspeed * Time.deltaTime);
            }
            directionOfReleaseForceRight = (projectileRight.transform.position - playerRB.transform.position).normalized;
        }
        if (currentWindUpValueRight > 0f && currentWindUpValueLeft > 0f) {
            directionOfReleaseForceMiddle = (blockerObjectMiddle.transform.position - playerRB.transform.position).normalized;
        }
            //check if grounded, and if cable is tight
            //add more friction to the player pane 

            /********* LEFT *********/
        if (!rbfpc.Grounded && cableTightLeft && cableLockedLeft && blockerPaneLeft.transform.localPosition.z <= shortestCableLength + shortestCableLength) {
            //prevents "best friction" from being overridden
            changedFrictionByDistanceLeft = true;
            // Inside the airborne, tight, locked band out to twice the shortest length: near the
            // shortest length, friction is fixed at 0.1, or 0.2 with wind-up held. Beyond that it
            // falls off linearly: shortest 1.87 and z 2.37 give 0.1 * (1 - 0.5) = 0.05. It reaches
            // 0 one unit past shortest and is clamped up to 0.0001.
            if (blockerPaneLeft.transform.localPosition.z <= shortestCableLength + 0.1f) {
                currentFrictionLeft = maximumFrictionByDistance;
                //adds more friction to make up for the player's movements 
                if (Input.GetKey(KeyboardInputs.leftWindUpKey)) {
                    currentFrictionLeft = maximumFrictionByDistancePlusPlayer;
                }
            } else {
                currentFrictionLeft = maximumFrictionByDistance * (1-((blockerPaneLeft.transform.localPosition.z - shortestCableLength)));
            }
            currentFrictionLeft = Mathf.Clamp(currentFrictionLeft, minimumFriction, maximumFrictionByDistancePlusPlayer);
        } else if (changedFrictionByDistanceLeft) {
            currentFrictionLeft = minimumFriction;
            changedFrictionByDistanceLeft = false;
        }

        // Holding stop-swinging on a tight, locked, airborne cable sets a friction floor of 0.075,
        // but only while the pane is between shortest + 0.1 and 10 units out; outside that range
        // the floor keeps its previous value. When the condition stops holding, a raised floor
        // drops back to the minimum.
        if (!rbfpc.Grounded && cableTightLeft && cableLockedLeft && Input.GetKey(KeyboardInputs.leftStopSwingingKey)) {
            if (blockerPaneLeft.transform.localPosition.z <= furthestDistanceToAddFriction && blockerPaneLeft.transform.localPosition.z >= shortestCableLength + 0.1f)
            {
                changedFrictionByPlayerLeft = true;
                targetFrictionLeft = maximumFriction;
            }
            targetFrictionLeft = Mathf.Clamp(targetFrictionLeft, minimumFriction, maximumFriction);
        } else if (changedFrictionByPlayerLeft) {
            targetFrictionLeft = minimumFriction;

            changedFrictionByPlayerLeft = false;
        }
        // The higher of the two rules wins and is written to both friction values of the pane's
        // material.
        currentFrictionLeft = Mathf.Max(currentFrictionLeft, targetFrictionLeft);
        frictionPaneLeft.material.dynamicFriction = currentFrictionLeft;
        frictionPaneLeft.material.staticFriction = currentFrictionLeft;
        
            /********* Right *********/
        
        if (!rbfpc.Grounded && cableTightRight && cableLockedRight && blockerPaneRight.transform.localPosition.z <= shortestCableLength + shortestCableLength) {
            //prevents "best friction" from being overridden
            changedFrictionByDistanceRight = true;
            // The right side repeats the same distance and stop-swinging friction rules.
            if (blockerPaneRight.transform.localPosition.z <= shortestCableLength + 0.1f) {
                currentFrictionRight = maximumFrictionByDistance;
                //adds more friction to make up for the player's movements 
                if (Input.GetKey(KeyboardInputs.rightWindUpKey)) {
                    currentFrictionRight = maximumFrictionByDistancePlusPlayer;
                }
            } else {
                currentFrictionRight = maximumFrictionByDistance * (1-((blockerPaneRight.transform.localPosition.z - shortestCableLength)));
            }
            currentFrictionRight = Mathf.Clamp(currentFrictionRight, minimumFriction, maximumFrictionByDistancePlusPlayer);
        } else if (changedFrictionByDistanceRight) {
            currentFrictionRight = minimumFriction;
            changedFrictionByDistanceRight = false;
        }

        if (!rbfpc.Grounded && cableTightRight && cableLockedRight && Input.GetKey(KeyboardInputs.rightStopSwingingKey)) {
            if (blockerPaneRight.transform.localPosition.z <= furthestDistanceToAddFriction && blockerPaneRight.transform.localPosition.z >= shortestCableLength + 0.1f)
            {
                changedFrictionByPlayerRight = true;
                targetFrictionRight = maximumFriction;
            }
            targetFrictionRight = Mathf.Clamp(targetFrictionRight, minimumFriction, maximumFriction);
        } else if (changedFrictionByPlayerRight) {
            targetFrictionRight = minimumFriction;

            changedFrictionByPlayerRight = false;
        }
        currentFrictionRight = Mathf.Max(currentFrictionRight, targetFrictionRight);
        frictionPaneRight.material.dynamicFriction = currentFrictionRight;
        frictionPaneRight.material.staticFriction = currentFrictionRight;

        // The release kick is blocked while both cables stick and the panes sit within 0.1 of the
        // minimum total length.
        releaseForceAllowed = true;
        if (NewBehaviourScript.leftIsSticking && NewBehaviourScript.rightIsSticking && (blockerPaneLeft.transform.localPosition.z + blockerPaneRight.transform.localPosition.z) < bothStuckMininumTotalLength + 0.1f) {
            releaseForceAllowed = false;
        }

        // On the first frame after wind-up stops, the player is kicked toward the anchor by last
        // frame's step times 75; for example, 0.5 gives a velocity change of 37.5. No kick is
        // applied if the player is within shortestCableLength or release is blocked.
        if (windingUpPreviouslyLeft && currentWindUpValueLeft < 0.0001f) {
            if (Vector3.Distance(playerRB.transform.position, projectileLeft.transform.position) > shortestCableLength && releaseForceAllowed) {
                playerRigidbody.AddForce(directionOfReleaseForceLeft * previousWindUpValueLeft * 75, ForceMode.VelocityChange);
            }
            windingUpPreviouslyLeft = false;
        }
        if (windingUpPreviouslyRight && currentWindUpValueRight < 0.0001f) {
            if (Vector3.Distance(playerRB.transform.position,projectileRight.transform.position) > shortestCableLength && releaseForceAllowed) {
                playerRigidbody.AddForce(directionOfReleaseForceRight * previousWindUpValueRight * 75, ForceMode.VelocityChange);
            }
            windingUpPreviouslyRight = false;
        }

        // Detaching both: kick along last frame's player-to-middle direction by the left step
        // times 120, capped at 60 (0.5 gives exactly 60).
        if (unstickLeft && unstickRight) {
            unstickImpulseMiddle = currentWindUpValueLeft * 120;
            if(unstickImpulseMiddle > 60) {
                unstickImpulseMiddle = 60;
            }
            playerRigidbody.AddForce(directionOfReleaseForcePreviousMiddle * unstickImpulseMiddle, ForceMode.VelocityChange);
            unstuckBothThisFrame = true;
        } else {
            // Detaching one side: if the other side is free, kick toward this anchor by the step
            // times 75; if the other is still stuck, kick away from the middle point, but only
            // while the other side winds up. A step of 0 gives no kick.
            if (unstickLeft) {
                if (!NewBehaviourScript.rightIsSticking) {
                    unstickImpulseLeft = currentWindUpValueLeft * 75;
                playerRigidbody.AddForce(directionOfReleaseForceLeft * unstickImpulseLeft, ForceMode.VelocityChange);
                } else {
                    if (currentWindUpValueRight > 0) {
                        unstickImpulseLeft = currentWindUpValueLeft * 75;
                playerRigidbody.AddForce(-directionOfReleaseForcePreviousMiddle * unstickImpulseLeft, ForceMode.VelocityChange);
                    }
                }
                
            }
            if (unstickRight) {
                if (!NewBehaviourScript.leftIsSticking) {
                    unstickImpulseRight = currentWindUpValueRight * 75;
                    playerRigidbody.AddForce(directionOfReleaseForceRight * unstickImpulseRight, ForceMode.VelocityChange);
                } else {
                    if (currentWindUpValueLeft > 0) {
                        unstickImpulseRight = currentWindUpValueRight * 75;
                        playerRigidbody.AddForce(-directionOfReleaseForcePreviousMiddle * unstickImpulseRight, ForceMode.VelocityChange);
                    }
                }
            }
        }
        
        // Reposition the middle blocker and store the player-to-middle direction; the next frame's
        // detach kicks read this value.
        blockerObjectMiddle.transform.position = NearestPointOnFiniteLine(projectileLeft.transform.position, projectileRight.transform.position, playerRB.transform.position);
        directionOfReleaseForcePreviousMiddle = (blockerObjectMiddle.transform.position - playerRB.transform.position).normalized;

        // Detaching passes the projectile to the returning state in NewBehaviourScript.
        if (unstickLeft) {
            NewBehaviourScript.leftIsSticking = false;
            NewBehaviourScript.leftIsReturning = true;
        }
        if (unstickRight) {
            NewBehaviourScript.rightIsSticking = false;
            NewBehaviourScript.rightIsReturning = true;
        }
        
        // Report state to LaunchMethodUI: the length is the live distance while unlocked and the
        // pane z minus the player size once locked.
        LaunchMethodUI.leftCableLockedStatic = cableLockedLeft;
        LaunchMethodUI.rightCableLockedStatic = cableLockedRight;
        LaunchMethodUI.leftCableTightStatic = checkIfTight(projectileLeft, blockerPaneLeft);
        LaunchMethodUI.rightCableTightStatic = checkIfTight(projectileRight, blockerPaneRight);
        
        if (!cableLockedLeft) {
            LaunchMethodUI.leftCurrentLengthStatic = Vector3.Distance(playerRB.transform.position, projectileLeft.transform.position);
        } else {
            LaunchMethodUI.leftCurrentLengthStatic = blockerPaneLeft.transform.localPosition.z - playerSphereColliderRadius;
        }
        if (!cableLockedRight) {
            LaunchMethodUI.rightCurrentLengthStatic = Vector3.Distance(playerRB.transform.position, projectileRight.transform.position);
        } else {
            LaunchMethodUI.rightCurrentLengthStatic = blockerPaneRight.transform.localPosition.z - playerSphereColliderRadius;
        }
        
        // Snapshots for the next frame: tightness for the just-became-tight jump, and the step for
        // the release kick.
        cableTightLastFrameLeft = checkIfTight(projectileLeft, blockerPaneLeft);
        cableTightLastFrameRight = checkIfTight(projectileRight, blockerPaneRight);
        previousWindUpValueLeft = currentWindUpValueLeft;
        previousWindUpValueRight = currentWindUpValueRight;

        // Recorded for the click check at the start of the next frame.
        if (!NewBehaviourScript.leftIsWaiting) {
            okayToWindBackLeft = true;
        } else {
            okayToWindBackLeft = false;
        }
        if (!NewBehaviourScript.rightIsWaiting) {
            okayToWindBackRight = true;
        } else {
            okayToWindBackRight = false;
        }
        // Because a detach sets the side returning just above, a detach request never survives
        // past the Update that acts on it.
        if (NewBehaviourScript.leftIsWaiting || NewBehaviourScript.leftIsReturning) {
            unstickLeft = false;
        }
        if (NewBehaviourScript.rightIsWaiting || NewBehaviourScript.rightIsReturning) {
            unstickRight = false;
        }
        // Mark free sides so the next stick runs the new-stick path. notStickingLastFrameBoth is
        // set when the left side is free or the right side sticks, and cleared only by the
        // two-stick block above.
        if (! NewBehaviourScript.leftIsSticking) {
            notStickingLastFrameLeft = true;
            notStickingLastFrameBoth = true;
        } else {
            notStickingLastFrameLeft = false;
        }
        if (! NewBehaviourScript.rightIsSticking) {
            notStickingLastFrameRight = true;
        } else {
            notStickingLastFrameRight = false;
            notStickingLastFrameBoth = true;
        }
        
    }
}
