/*
 * Runs one grappling cable, left or right according to leftOrRight, through a cycle: it waits in
 * the hand, flies after a mouse click, sticks to a matching surface, then winds back. Update does
 * most of the work each frame. It reads that side's settings from LaunchMethodUI, places the hand
 * for the current phase, advances the charge meter and calls thisProjectileShooter when a click is
 * allowed. OnCollisionEnter freezes the projectile on a surface whose tag equals the side's chosen
 * material and records data for rigidbody, animated or mine-cart targets. thisProjectileWinder
 * releases the projectile, and moverBack walks it home until the waiting state returns. Each phase
 * is mirrored into static flags on NewBehaviourScript, and resetProjectile forces the waiting
 * state on the U key or a checkpoint event.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Animations;
using UnityEngine.SocialPlatforms.Impl;

public class StickToSurface : MonoBehaviour
{
    /// <summary>
    /// True drives the left cable and false the right. It selects which LaunchMethodUI settings,
    /// NewBehaviourScript flags, UIData material and click permission this instance reads and
    /// writes.
    /// </summary>
    public bool leftOrRight = true;

    public bool mouseUpShoots = true;

    public float speedofreturn = 1f;

    public bool isWaiting = true;

    public bool neverBeenStuck = true;

    public float upwardsthrowforce = 1f;

    /// <summary>
    /// Static, so both cable instances share it. Update overwrites it every frame with its own
    /// side's cable length, so it holds whichever instance ran last.
    /// </summary>
    public static float maximumLengthOfRope = 50f;

    public static float bufferForPlayerHitbox = 1f;

    public static float bufferForProjectileHitbox = 0.2f;

    /// <summary>
    /// Static and shared by both sides: a stick on either side sets it and any winder call clears
    /// it, so the last write wins.
    /// </summary>
    public static bool handIsSticking = false;

    /// <summary>
    /// When set while the projectile is not waiting, the next Update runs thisProjectileWinder once
    /// and then clears the flag.
    /// </summary>
    public bool skipToWinder;

    public GameObject projectileRenderObject;

    private MakePlayerRBSwing makePlayerRBSwing;

    private RigidTargetBlocker rigidTargetBlocker;
    public bool addForceToPlayerRBForAnimation;

    public float forceToAddForAnimationTarget;

    public Vector3 cameraForwardVelocity;

    public float cameraForwardVelocityFloat;

    public bool stuckToAnimatedTarget;

    public bool stuckToMineCartTarget;

    public GameObject animatedTargetStuckTo;

    public Vector3 offsetFromAnimatedTargetCenter;

    public float velocityOfAnimatedTarget;

    public Vector3 directionOfAnimatedTarget;

    public Vector3 previousLocationOfAnimatedTarget;

    public float differenceDistanceBetweenPlayerAndAnimatedTarget;

    public float previousDistanceBetweenPlayerAndAnimatedTarget;

    public Vector3 cameraDownVelocity;

    public float cameraDownVelocityFloat;

    public int mouseButtonNumber;

    public bool mouseDownCharges;

    public bool stickThis;
    public float impactVelocity;

    public Vector3 angleOfImpact;

    public Vector3 velocityOnImpact;

    public static float currentLengthOfRope;

    /// <summary>
    /// Charge meter from 0 to 100, driven by the timed cycle in Update and copied to LaunchMethodUI
    /// for this side every frame.
    /// </summary>
    public float chargePercent;

    public float maxChargeUp;

    public float maxHoldCharge;

    private float maxChargeDown;

    private float chargeUpTimeElapsed;

    private float holdTimeElapsed;

    private float chargeDownTimeElapsed;

    private bool isChargingUp;

    private bool isHolding;

    private bool isChargingDown;

    public bool needsCharging;

    public bool springLaunch;

    /// <summary>
    /// True only until the first waiting frame has run the one-time attach step; every non-waiting
    /// frame sets it back to true so the next return reattaches.
    /// </summary>
    public bool firstFrameWaiting;

    public Vector3 nearestLocationOfCollision;

    public Vector3 locationOfCollisionObject;

    public Vector3 locationProjectileAfterFreezing;

    public Vector3 outsideOfProjectile;

    /// <summary>
    /// Taken in Start as the magnitude of the sphere collider's bounds extents, which is half the
    /// diagonal of its bounding box, not the sphere radius itself.
    /// </summary>
    public float projectileRenderRadius;

    public Vector3 location;

    public RaycastHit closestSurfaceHit;

    public string colliderTag;

    public Camera cam;

    public RaycastHit hit;

    public Vector3 loc;

    public bool foundhitpoint;

    public float speedOfProjectile;

    public GameObject thisHand;

    public GameObject thisHandContainer;

    public GameObject thisProjectile;

    public GameObject blockerPane;

    public GameObject characterParent;

    private ConstantForce antigravity;

    public Rigidbody rb;

    public GameObject rigidTargetBlockerObject;

    public LineRenderer thisLineRender;

    public GameObject playerCH;

    public Rigidbody playerRB;

    public GameObject projectileBlockerObject;

    public GameObject projectileBlockerPane;

    public GameObject playerBlockerObject;

    private PlayerBlocker playerBlockerScript;

    public Vector3 leftHandWaitingPosition;

    public Vector3 rightHandWaitingPosition;

    public Vector3 leftHandStickingPosition;

    public Vector3 rightHandStickingPosition;

    public bool isStuck;

    public bool movingBack;

    public bool noLongerSticky;

    public int numberOfCollisionsPink;

    public float cameraVelocity;

    public Vector3 upwardsthrowvector3;

    public Material material1;

    public Material material2;

    public Material material3;

    public Material material4;

    public AudioSource springSFX;

    public AudioSource lockSpringSFX;

    public AudioSource flyingSFX;

    public AudioSource stickToSurfaceSFX;

    public AudioSource bumpSurfaceSFX;

    public AudioSource windServoStartSFX;

    public AudioSource windServoMiddleSFX;

    public AudioSource windServoEndSFX;
    /// <summary>
    /// Caches helper components and makes the projectile kinematic so it follows the hand without
    /// physics. It then fixes the hand offsets: waiting offsets are later applied under the camera,
    /// sticking offsets under the player.
    /// </summary>
    void Start()
    {

        makePlayerRBSwing = playerBlockerObject.GetComponentInChildren<MakePlayerRBSwing>();
        rigidTargetBlocker = rigidTargetBlockerObject.GetComponentInChildren<RigidTargetBlocker>();
        isWaiting = true;
        mouseDownCharges = true;

        rb.isKinematic = true;
        projectileRenderRadius = thisProjectile.GetComponent<SphereCollider>().bounds.extents.magnitude;
        playerBlockerScript = playerBlockerObject.GetComponentInChildren<PlayerBlocker>();
        firstFrameWaiting = true;

        leftHandWaitingPosition = new Vector3(-0.16f, -0.3f, 0.7f);
        rightHandWaitingPosition = new Vector3(0.16f, -0.3f, 0.7f);

        leftHandStickingPosition = new Vector3(-0.13f, -0.0f, 0.1f);
        rightHandStickingPosition = new Vector3(0.13f, -0.0f, 0.1f);


        // A spring strength below 2 turns off in-game clicks for this side. For example, a
        // leftSpringStrength of 1.5 blocks left clicks from the start.
        if (leftOrRight == true) //for left cable.
        {
            speedOfProjectile = LaunchMethodUI.leftSpringStrength;

            if (speedOfProjectile < 2)
            {

                KeyboardInputs.leftClicksInGameAllowed = false;
            }

        }
        else
        {
            speedOfProjectile = LaunchMethodUI.rightSpringStrength;

            if (speedOfProjectile < 2)
            {
                KeyboardInputs.rightClicksInGameAllowed = false;
            }
        }
    }

    void Update()
    {
        // Keeps the projectile blocker centred on the player, so the pane offset set further down
        // is measured from the player's position.
        projectileBlockerObject.transform.position = playerCH.transform.position;

        velocityOnImpact = rb.velocity;

        // Settings are re-read every frame, so UI changes take effect mid-game. Clearing
        // stuckToMineCartTarget whenever no animated target is held keeps the mine cart a sub-case
        // of an animated target.
        if (leftOrRight == true)
        {
            maximumLengthOfRope = LaunchMethodUI.leftCableMaxLengthStatic;
            needsCharging = LaunchMethodUI.leftNeedsCharging;
            springLaunch = LaunchMethodUI.leftSpring;
            speedOfProjectile = LaunchMethodUI.leftSpringStrength;


            if (stuckToAnimatedTarget == true)
            {
                NewBehaviourScript.leftStuckToAnimatedTarget = true;
            }
            else
            {
                NewBehaviourScript.leftStuckToAnimatedTarget = false;
                stuckToMineCartTarget = false;
            }

            if (stuckToMineCartTarget == true)
            {
                NewBehaviourScript.leftStuckToMineCartTarget = true;
            }
            else
            {
                NewBehaviourScript.leftStuckToMineCartTarget = false;
            }

        }
        else
        {
            maximumLengthOfRope = LaunchMethodUI.rightCableMaxLengthStatic;

            needsCharging = LaunchMethodUI.rightNeedsCharging;

            springLaunch = LaunchMethodUI.rightSpring;

            speedOfProjectile = LaunchMethodUI.rightSpringStrength;

            if (stuckToAnimatedTarget == true)
            {
                NewBehaviourScript.rightStuckToAnimatedTarget = true;
            }
            else
            {
                NewBehaviourScript.rightStuckToAnimatedTarget = false;
                stuckToMineCartTarget = false;
            }
            if (stuckToMineCartTarget == true)
            {
                NewBehaviourScript.rightStuckToMineCartTarget = true;
            }
            else
            {
                NewBehaviourScript.rightStuckToMineCartTarget = false;
            }
            if (speedOfProjectile > 2)
            {
                KeyboardInputs.rightClicksInGameAllowed = true;
            }
        }

        if (isWaiting == true)
        {
            // One-time attach on entering the waiting phase: hide the rope, parent the hand to the
            // camera at its waiting offset, parent the projectile to the hand container and face
            // the hand forward.
            if (firstFrameWaiting == true)
            {
                thisLineRender.GetComponent<Renderer>().enabled = false;

                thisHand.transform.parent = cam.transform;


                if (leftOrRight == true)
                {
                    thisHand.transform.localPosition = leftHandWaitingPosition;
                }
                else
                {
                    thisHand.transform.localPosition = rightHandWaitingPosition;
                }

                rb.transform.parent = thisHandContainer.transform;

                Quaternion rotationHand = Quaternion.LookRotation(Vector3.forward);
                thisHand.transform.localRotation = rotationHand;


            }
            // Runs on every waiting frame, because the kinematic projectile only stays in the hand
            // through this explicit snap.
            rb.transform.position = thisHandContainer.transform.position;

            firstFrameWaiting = false;

        }
        else
        {
            if (skipToWinder == true)
            {
                thisProjectileWinder();
                skipToWinder = false;

            }
            thisLineRender.GetComponent<Renderer>().enabled = true;

            // Once launched, the projectile is parented to characterParent so it stops following
            // the hand container.
            rb.transform.parent = characterParent.transform;

            firstFrameWaiting = true;
        }




        // While shooting, the hand is re-parented to the player. The left hand eases toward its
        // sticking offset at 2 units per second, while the right one snaps there.
        if ((leftOrRight == true && NewBehaviourScript.leftIsShooting == true) || (leftOrRight != true && NewBehaviourScript.rightIsShooting == true))
        {

            thisHand.transform.parent = playerCH.transform;
            if (leftOrRight == true)
            {
                thisHand.transform.localPosition = Vector3.MoveTowards(thisHand.transform.localPosition, leftHandStickingPosition, 2 * Time.deltaTime);
            }
            else
            {
                thisHand.transform.localPosition = rightHandStickingPosition;
            }

        }

        // While stuck, both hands snap to the sticking offset under the player with a
        // forward-facing local rotation.
        if (isStuck == true)
        {
            thisHand.transform.parent = playerCH.transform;

            if (leftOrRight == true)
            {
                thisHand.transform.localPosition = leftHandStickingPosition;
            }
            else
            {
                thisHand.transform.localPosition = rightHandStickingPosition;
            }

            Quaternion rotationHand = Quaternion.LookRotation(Vector3.forward);
            thisHand.transform.localRotation = rotationHand;


        }

        // While returning, the hand goes back under the camera. The left hand eases toward its
        // waiting offset at 1 unit per second, while the right one snaps there.
        if (movingBack == true)
        {
            thisHand.transform.parent = cam.transform;

            if (leftOrRight == true)
            {
                thisHand.transform.localPosition = Vector3.MoveTowards(thisHand.transform.localPosition, leftHandWaitingPosition, 1f * Time.deltaTime);
            }
            else
            {
                thisHand.transform.localPosition = rightHandWaitingPosition;
            }
            Quaternion rotationHand = Quaternion.LookRotation(Vector3.forward);
            thisHand.transform.localRotation = rotationHand;
        }


        // Material numbers 1 to 4 pick material1 to material4 for the projectile. Any other number
        // leaves the current material in place.
        if (leftOrRight == true)
        {
            if (UIData.leftMatNumber == 1)
            {
                projectileRenderObject.GetComponent<Renderer>().material = material1;
            }
            if (UIData.leftMatNumber == 2)
            {
                projectileRenderObject.GetComponent<Renderer>().material = material2;
            }

            if (UIData.leftMatNumber == 3)
            {
                projectileRenderObject.GetComponent<Renderer>().material = material3;
            }

            if (UIData.leftMatNumber == 4)
            {
                projectileRenderObject.GetComponent<Renderer>().material = material4;
            }
        }
        else
        {
            if (UIData.rightMatNumber == 1)
            {
                projectileRenderObject.GetComponent<Renderer>().material = material1;
            }

            if (UIData.rightMatNumber == 2)
            {
                projectileRenderObject.GetComponent<Renderer>().material = material2;
            }

            if (UIData.rightMatNumber == 3)
            {
                projectileRenderObject.GetComponent<Renderer>().material = material3;
            }

            if (UIData.rightMatNumber == 4)
            {
                projectileRenderObject.GetComponent<Renderer>().material = material4;
            }
        }

        // While shooting, the projectile is on layer 10 (left) or 17 (right) with its rotation
        // frozen. At any other time it is on layer 14 with rotation free.
        if (leftOrRight == true)
        {
            if (NewBehaviourScript.leftIsShooting == true)
            {
                thisProjectile.layer = 10;
                rb.freezeRotation = true;
            }
            else
            {
                thisProjectile.layer = 14;
                rb.freezeRotation = false;
            }
        }

        if (leftOrRight == false)
        {
            if (NewBehaviourScript.rightIsShooting == true)
            {
                thisProjectile.layer = 17;
                rb.freezeRotation = true;
            }
            else
            {
                thisProjectile.layer = 14;
                rb.freezeRotation = false;
            }
        }

        if (neverBeenStuck == true && isWaiting == false) //for sticky projectiles, to orient the track with the launch of the projectile. Make the ProjectileTrack child the direction from player to projectile.
                                                          //for non-sticky, will maintain this rotation post-switch
        {
            // Points the blocker from the player toward the projectile, using Vector3.down as the
            // up hint for LookRotation.
            Quaternion rotation = Quaternion.LookRotation(-1 * playerCH.transform.position + thisProjectile.transform.position, Vector3.down);
            projectileBlockerObject.transform.rotation = rotation;

            if (leftOrRight == true)
            {

                // Places the pane at cable length plus the projectile buffer along that direction.
                // For example, a length of 50 puts it 50.2 units from the player.
                projectileBlockerPane.transform.localPosition = new Vector3(0, 0, LaunchMethodUI.leftCableMaxLengthStatic + bufferForProjectileHitbox);
            }
            else
            {

                projectileBlockerPane.transform.localPosition = new Vector3(0, 0, LaunchMethodUI.rightCableMaxLengthStatic + bufferForProjectileHitbox);
            }
            // Flight volume rises with projectile speed and is full at 20 units per second; a
            // speed of 10 gives 0.5.
            flyingSFX.volume = Mathf.Clamp01(rb.velocity.magnitude / 20);
        }
        else
        {
            // Once the projectile has stuck, or while it waits, the blocker's rotation is reset to
            // identity.
            projectileBlockerObject.transform.rotation = Quaternion.identity;
        }

        if (stuckToAnimatedTarget == true)
        {
            // Holds the target's raw displacement since the previous frame, not a unit vector. The
            // previous location is updated straight after, and OnCollisionEnter seeds it so the
            // first frame measures from the moment of sticking.
            directionOfAnimatedTarget = animatedTargetStuckTo.transform.position - previousLocationOfAnimatedTarget;


            previousLocationOfAnimatedTarget = animatedTargetStuckTo.transform.position;

            // The change in player-to-target distance over this frame; a positive value means the
            // target moved away from the player.
            differenceDistanceBetweenPlayerAndAnimatedTarget = Vector3.Distance(playerRB.transform.position, (animatedTargetStuckTo.transform.position)) - previousDistanceBetweenPlayerAndAnimatedTarget;

            previousDistanceBetweenPlayerAndAnimatedTarget = Vector3.Distance(playerRB.transform.position, (animatedTargetStuckTo.transform.position));


            // With the rope locked and the pane difference at or above -1.1, the player gets a
            // velocity change of displacement × 500 × deltaTime. For example, a 0.02 shift at a
            // deltaTime of 0.016 adds 0.16 units per second.
            if (playerBlockerScript.thisRopeLocked == true)
            {

                if (playerBlockerScript.differenceBetweenBlockerAndFrictionPanes >= -1.1f)
                {
                    addForceToPlayerRBForAnimation = true;
                    playerRB.AddForce(directionOfAnimatedTarget * 500f * Time.deltaTime, ForceMode.VelocityChange);
                }
                else
                {
                    addForceToPlayerRBForAnimation = false;
                }
            }
            else
            {
                addForceToPlayerRBForAnimation = false;
                // With the rope unlocked and the difference at or below -1, the value is
                // (|difference| − 1) × 50. For example, a difference of -1.4 gives 20.
                if (playerBlockerScript.differenceBetweenBlockerAndFrictionPanes <= -1f)
                {
                    forceToAddForAnimationTarget = (Mathf.Abs(playerBlockerScript.differenceBetweenBlockerAndFrictionPanes) - 1f) * (50f);
                }

            }

            // The projectile rides the target at its fixed offset only while the target's tag
            // still equals this side's material. If the tag changes, for instance to "Unsticky"
            // through StickyOrUnsticky, the winder releases the projectile.
            if (leftOrRight == true)
            {
                if (animatedTargetStuckTo.tag == UIData.currentLeftMaterial)
                {
                    thisProjectile.transform.position = animatedTargetStuckTo.transform.position - offsetFromAnimatedTargetCenter;
                }
                else
                {
                    thisProjectileWinder();
                }

            }
            if (leftOrRight == false)
            {
                if (animatedTargetStuckTo.tag == UIData.currentRightMaterial)
                {
                    thisProjectile.transform.position = animatedTargetStuckTo.transform.position - offsetFromAnimatedTargetCenter;
                }
                else
                {
                    thisProjectileWinder();
                }

            }
        }
        else
        {
            addForceToPlayerRBForAnimation = false;
        }

        // The waiting phase re-asserts kinematic every frame, so physics cannot move a projectile
        // that sits in the hand.
        if (isWaiting == true)
        {
            rb.isKinematic = true;
        }

        //Charging: charge up to max, hold for a while, then charge down and reset the charge to 0 for the next swing.

        if ((isChargingUp == true) && (needsCharging == true))
        {
            chargeUpTimeElapsed += Time.deltaTime;

            // The charge rises linearly with time. For example, with maxChargeUp at 2 seconds, 0.5
            // seconds elapsed gives 25.
            chargePercent = ((chargeUpTimeElapsed / maxChargeUp) * 100f);


            // Reaching the maximum clamps the charge to 100 and hands over to the hold phase.
            if (chargeUpTimeElapsed >= (maxChargeUp))
            {
                chargePercent = 100f;
                isHolding = true;
                isChargingUp = false;
            }
        }
        if ((isHolding == true) && (needsCharging == true))
        {
            holdTimeElapsed += Time.deltaTime;
            // After maxHoldCharge seconds of holding, the cycle moves to the charge-down phase.
            if (holdTimeElapsed >= (maxHoldCharge))
            {
                isChargingDown = true;
                isHolding = false;
            }
        }
        if ((isChargingDown == true) && (needsCharging == true))
        {
            chargeDownTimeElapsed += Time.deltaTime;
            // The charge falls linearly from 100 to 0 over maxChargeDown seconds.
            chargePercent = 100f - ((chargeDownTimeElapsed / maxChargeDown) * 100f);

            // At the end of the cycle, all three timers and the meter go back to zero and
            // mouseDownCharges is re-enabled.
            if (chargeDownTimeElapsed >= (maxChargeDown))
            {
                isChargingDown = false;
                mouseDownCharges = true;
                chargeUpTimeElapsed = 0f;
                holdTimeElapsed = 0f;
                chargeDownTimeElapsed = 0f;
                chargePercent = 0f;

            }
        }
        // Publishes the charge before input handling. The same value is published again at the end
        // of Update, after a shot or reset may have zeroed it.
        if (leftOrRight == true)
        {
            LaunchMethodUI.leftChargePercent = chargePercent;
        }
        else
        {

            LaunchMethodUI.rightChargePercent = chargePercent;
        }



        //Only allow creation of another projectile to our reference when the current projectile is back in our reference hand.
        if ((Input.GetMouseButtonDown(mouseButtonNumber) == true) && (isWaiting == true) && (KeyboardInputs.mouseClicksInGameAllowed == true))
        {



            // The side-specific permission comes on top of the global one. A successful launch
            // clears every charge phase and timer, so the next charge starts at zero.
            if ((leftOrRight == true && KeyboardInputs.leftClicksInGameAllowed == true) || (leftOrRight != true && KeyboardInputs.rightClicksInGameAllowed == true))
            {
                thisProjectileShooter();
                isChargingUp = false;
                isChargingDown = false;
                isHolding = false;
                chargeUpTimeElapsed = 0f;
                holdTimeElapsed = 0f;
                chargeDownTimeElapsed = 0f;
                chargePercent = 0f;
            }


        }

        // The return walk advances one step per frame for as long as movingBack holds.
        if (movingBack == true)
        {
            moverBack();
        }

        // The U key calls the same full reset that a checkpoint event triggers.
        if (Input.GetKeyDown((KeyCode.U)) == true)
        {
            resetProjectile();
        }



        if (leftOrRight == true)
        {
            LaunchMethodUI.leftChargePercent = chargePercent;
        }
        else
        {

            LaunchMethodUI.rightChargePercent = chargePercent;
        }
    }
    /// <summary>
    /// Casts an unlimited ray from the main camera along its forward axis. The hit point goes into
    /// loc, and foundhitpoint tells the shooter whether anything was under the crosshair.
    /// </summary>
    public void Findspot()
    {

        if (Physics.Raycast(Camera.main.transform.position, Camera.main.transform.forward, out hit))
        {
            loc = hit.point;
            Debug.Log(hit.collider.gameObject.name);
            foundhitpoint = true;
        }
        else
        {
            foundhitpoint = false;
        }
    }


    private void thisProjectileShooter() //When we hit the shoot button, the projectile launches and the rest of the cable follows. Setting states (shooting = true) for NewBehaviourScript. 
    {


        // The aim point must be found before the velocity is set, because the spring launch below
        // depends on loc and foundhitpoint.
        Findspot();
        isWaiting = false;

        springSFX.Play();
        flyingSFX.Play();

        if (leftOrRight == true)
        {
            NewBehaviourScript.leftIsWaiting = false;
        }
        else
        {
            NewBehaviourScript.rightIsWaiting = false;
        }

        playerRB = playerCH.GetComponent<Rigidbody>();

        Rigidbody thisRB = this.GetComponent<Rigidbody>();
        thisRB.isKinematic = false;

        // Takes the player's speed along the camera's forward axis and applies it along the
        // player's forward axis, so the shot inherits forward momentum. For example, with player
        // velocity (0,0,10) and camera forward (0,0,1), that is 10 along the player's forward
        // axis.
        cameraForwardVelocity = Vector3.Dot(playerRB.velocity, cam.transform.forward) * (playerCH.transform.forward.normalized);
        cameraDownVelocity = new Vector3(0, playerRB.velocity.z, 0);
        // The player's vertical speed, added to the upward throw so that a falling or rising
        // player carries that motion into the shot.
        cameraDownVelocityFloat = Vector3.Dot(playerRB.velocity, Vector3.up);

        // Only a spring launch writes a velocity. Otherwise the projectile just turns
        // non-kinematic and keeps whatever velocity it already had.
        if (springLaunch == true)
        {
            // Without a crosshair hit, the shot follows the camera's forward axis. With a hit, it
            // aims from the hand toward the hit point, so the offset hand still converges on what
            // the crosshair shows.
            if (foundhitpoint == false)
            {
                thisRB.velocity = (Camera.main.transform.forward) * speedOfProjectile + cameraForwardVelocity;

                // Adds a vertical term to the aimed velocity. For example, with upwardsthrowforce
                // at 1 and the player falling at 2, this adds -1 upward.
                rb.velocity = new Vector3(0, upwardsthrowforce + cameraDownVelocityFloat, 0) + thisRB.velocity;

            }
            else
            {
                Vector3 lookVectorProj = (loc - thisHand.transform.position).normalized;


                thisRB.velocity = (lookVectorProj) * speedOfProjectile + cameraForwardVelocity;

                rb.velocity = new Vector3(0, upwardsthrowforce + cameraDownVelocityFloat, 0) + thisRB.velocity;

            }


        }

        // Cleared so that the next shot must find its aim point again.
        foundhitpoint = false;

        if (leftOrRight == true)
        {
            NewBehaviourScript.leftIsShooting = true;
        }
        else
        {
            NewBehaviourScript.rightIsShooting = true;
        }
    }

    private void OnCollisionEnter(Collision col) //dealing with projectile sticking to surface.
    {

        // Each collision starts unsticky. It sticks only if the projectile is still sticky, the
        // object is not this side's own hand, and the tag exactly equals the side's current
        // material.
        stickThis = false;

        locationProjectileAfterFreezing = col.gameObject.transform.position;

        if (leftOrRight == true && noLongerSticky == false && col.gameObject.tag != "LeftHandTag" && col.gameObject.tag == UIData.currentLeftMaterial) //only latches to targets whose tag matches the material chosen for the left cable.
        {
            stickThis = true;

        }
        if (leftOrRight != true && noLongerSticky == false && col.gameObject.tag != "RightHandTag" && col.gameObject.tag == UIData.currentRightMaterial) //only latches to targets whose tag matches the material chosen for the right cable.
        {
            stickThis = true;

        }

        if (stickThis == true)
        {


            flyingSFX.Stop();
            stickToSurfaceSFX.Play();

            numberOfCollisionsPink++;

            Debug.Log("rigidbody tag" + rb.tag);

            // Freezing every axis and making the body kinematic holds the projectile in place
            // until the winder clears both.
            rb.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ;

            rb.isKinematic = true;



            neverBeenStuck = false;


            handIsSticking = true;

            isStuck = true;
            movingBack = false;

            // Blocks any further stick until moverBack or resetProjectile brings the projectile
            // home and clears this flag.
            noLongerSticky = true;

            locationProjectileAfterFreezing = rb.transform.position;

            locationOfCollisionObject = col.gameObject.transform.position;

            // The vector to the target's centre is not normalised, so the offset grows with
            // distance. For example, a radius of 0.5 and a direction of (0,0,2) place the point 1
            // unit ahead.
            Vector3 directionVectorForCollision = locationOfCollisionObject - locationProjectileAfterFreezing;

            outsideOfProjectile = locationProjectileAfterFreezing + (projectileRenderRadius * directionVectorForCollision);


            // The projectile moves onto the surface point only when the first thing the ray hits
            // is tagged StickBoundary. The mine-cart branch below reuses this hit point for its
            // bottom pivot.
            if (Physics.Raycast(locationProjectileAfterFreezing, directionVectorForCollision, out closestSurfaceHit))
            {
                if (closestSurfaceHit.collider.gameObject.tag == "StickBoundary")
                {
                    nearestLocationOfCollision = closestSurfaceHit.point;
                    rb.transform.position = closestSurfaceHit.point;
                }
            }

            // For layer 23 the projectile is parented to the target so it moves with it. The
            // target's "Sphere" child and its rigidbody go to RigidTargetBlocker, and the
            // projectile-to-centre distance becomes this side's offset.
            if (col.gameObject.layer == 23)
            {

                rb.transform.parent = col.gameObject.transform;

                Debug.Log(Vector3.Distance(rb.transform.position, col.gameObject.transform.position));

                rigidTargetBlocker.targetSphere = col.transform.Find("Sphere").gameObject;

                rigidTargetBlocker.targetsRigidbody = col.rigidbody;

                if (leftOrRight == true)
                {
                    NewBehaviourScript.leftStuckToRigidBodyTarget = true;
                    rigidTargetBlocker.targetSphere.layer = 24; //changes the layer of the target sphere
                    NewBehaviourScript.leftRigidTargetOffSet = Vector3.Distance(rb.transform.position, col.gameObject.transform.position);
                }
                else
                {
                    rigidTargetBlocker.targetSphere.layer = 25; //changes the layer of the target sphere
                    NewBehaviourScript.rightStuckToRigidBodyTarget = true;
                    NewBehaviourScript.rightRigidTargetOffSet = Vector3.Distance(rb.transform.position, col.gameObject.transform.position);
                }


            }

            if (col.gameObject.layer == 19)  //Layer = 19 is the target that is not static but also does not have a rigidbody, so must be animated.
            {
                stuckToAnimatedTarget = true;
                animatedTargetStuckTo = col.gameObject;
                // The offset is the target position minus the projectile position, so Update
                // subtracts it from the target's position to keep the projectile on the same spot.
                offsetFromAnimatedTargetCenter = animatedTargetStuckTo.transform.position - thisProjectile.transform.position;
                previousLocationOfAnimatedTarget = animatedTargetStuckTo.transform.position;
                previousDistanceBetweenPlayerAndAnimatedTarget = Vector3.Distance(playerRB.transform.position, (animatedTargetStuckTo.transform.position));

                if (leftOrRight == true)
                {
                    NewBehaviourScript.leftStuckToAnimatedTarget = true;
                }
                else
                {
                    NewBehaviourScript.rightStuckToAnimatedTarget = true;
                }
            }

            if (col.gameObject.layer == 20) //Layer = 20 is a mine cart which must connect the player the center of the mine cart.
            {
                stuckToMineCartTarget = true;
                animatedTargetStuckTo = col.gameObject;
                offsetFromAnimatedTargetCenter = animatedTargetStuckTo.transform.position - thisProjectile.transform.position;
                previousLocationOfAnimatedTarget = animatedTargetStuckTo.transform.position;
                previousDistanceBetweenPlayerAndAnimatedTarget = Vector3.Distance(playerRB.transform.position, (animatedTargetStuckTo.transform.position));

                // A mine cart also counts as an animated target, so Update's follow and force
                // logic applies to it as well.
                stuckToAnimatedTarget = true;
                // Builds the swing chain: the hit object is the pivot, its parent is the cart
                // sphere and the grandparent is the cart. The bottom pivot is placed at the
                // surface hit and parented to the sphere so it travels with the cart.
                makePlayerRBSwing.pivotPoint = animatedTargetStuckTo;
                makePlayerRBSwing.mineCartSphereTarget = animatedTargetStuckTo.transform.parent.gameObject;
                makePlayerRBSwing.previousLowerSwingRBPosition = makePlayerRBSwing.mineCartSphereTarget.transform.position;
                makePlayerRBSwing.mineCartParentObject = makePlayerRBSwing.mineCartSphereTarget.transform.parent.gameObject;
                makePlayerRBSwing.bottomPivot.transform.position = closestSurfaceHit.point;
                makePlayerRBSwing.bottomPivot.transform.parent = makePlayerRBSwing.mineCartSphereTarget.transform;

                if (leftOrRight == true)
                {
                    NewBehaviourScript.leftStuckToAnimatedTarget = true;
                    NewBehaviourScript.leftStuckToMineCartTarget = true;
                }
                else
                {
                    NewBehaviourScript.rightStuckToAnimatedTarget = true;
                    NewBehaviourScript.rightStuckToMineCartTarget = true;
                }

            }


            // Hands the side over from the shooting phase to the sticking phase.
            if (leftOrRight == true)
            {
                NewBehaviourScript.leftIsShooting = false;
                NewBehaviourScript.leftIsSticking = true;
            }
            else
            {
                NewBehaviourScript.rightIsShooting = false;
                NewBehaviourScript.rightIsSticking = true;
            }



        }
        else
        {
            // A bump sound plays only before the first stick, while not returning, and for layers
            // other than 11 and 12. Any other non-sticking contact silences the flight sound
            // instead.
            if (col.gameObject.layer != 11 && col.gameObject.layer != 12 && neverBeenStuck == true && movingBack == false)
            {
                // Volume follows impact speed and is full at 15 or more; for example, a relative
                // speed of 7.5 gives 0.5.
                impactVelocity = Mathf.Clamp01(col.relativeVelocity.magnitude / 15f);
                bumpSurfaceSFX.volume = impactVelocity;
                bumpSurfaceSFX.Play();
            }
            else
            {
                flyingSFX.Stop();
            }
        }

    }

    private void thisProjectileWinder() //When the projectile returns to its holder (the reference or "proxy" hand), then the projectile is reset for re-use.
    {
        // Releasing a stuck projectile moves it back under characterParent, turns physics back on,
        // clears the constraints and the side's stuck flags, and starts the return.
        if (isStuck == true)
        {

            rb.transform.parent = characterParent.transform;
            stuckToAnimatedTarget = false;
            // Moves the blocker pane to a local z of -70.
            blockerPane.transform.localPosition = new Vector3(0, 0, -70);

            isStuck = false;
            rb.isKinematic = false;
            rb.constraints = RigidbodyConstraints.None;
            handIsSticking = false;
            neverBeenStuck = false;
            movingBack = true;
            noLongerSticky = true;
            if (leftOrRight == true)
            {
                NewBehaviourScript.leftIsSticking = false;
                NewBehaviourScript.leftStuckToRigidBodyTarget = false;
                NewBehaviourScript.leftStuckToAnimatedTarget = false;
                NewBehaviourScript.leftStuckToMineCartTarget = false;
            }
            else
            {
                NewBehaviourScript.rightIsSticking = false;
                NewBehaviourScript.rightStuckToRigidBodyTarget = false;
                NewBehaviourScript.rightStuckToAnimatedTarget = false;
                NewBehaviourScript.rightStuckToMineCartTarget = false;
            }
        }



        // A projectile that never stuck, such as after a missed shot, also starts the return walk.
        if (neverBeenStuck == true)
        {
            neverBeenStuck = true;
            isStuck = false;
            movingBack = true;
            noLongerSticky = true;

        }

        windServoStartSFX.pitch = 1f;
        windServoMiddleSFX.pitch = 1f;
        windServoEndSFX.pitch = 1f;
        flyingSFX.Stop();
        windServoStartSFX.Play();
        // The middle servo loop is scheduled 0.167 seconds after the start sound on the audio DSP
        // clock, so the two play back to back.
        windServoMiddleSFX.PlayScheduled(AudioSettings.dspTime + 0.167);
    }

    private void moverBack() //projectile actually moves back
    {
        // Moves at speedofreturn units per second toward the hand's current position, which
        // follows the camera. For example, a speed of 20 at 60 frames per second moves about 0.33
        // units per frame.
        float returningThisFrame = speedofreturn * Time.deltaTime;

        transform.position = Vector3.MoveTowards(transform.position, thisHand.transform.position, returningThisFrame);


        if (leftOrRight == true)
        {
            NewBehaviourScript.leftIsReturning = true;
        }
        else
        {
            NewBehaviourScript.rightIsReturning = true;
        }


        // Within 0.01 units counts as home. Here the waiting phase is restored, and Update's first
        // waiting frame then reattaches the projectile to the hand.
        if (Vector3.Distance(transform.position, thisHand.transform.position) < 0.01f)
        {
            stuckToAnimatedTarget = false;
            windServoMiddleSFX.Stop();
            windServoEndSFX.Play();
            flyingSFX.Stop();
            lockSpringSFX.Play();
            neverBeenStuck = true;
            isStuck = false;
            movingBack = false;
            noLongerSticky = false;
            isWaiting = true;
            chargePercent = 0f;
            if (mouseDownCharges == true)
            {
                mouseDownCharges = true;
            }
            else
            {
                mouseDownCharges = true;
            }

            if (leftOrRight == true)
            {
                NewBehaviourScript.leftIsShooting = false;
                NewBehaviourScript.leftIsWaiting = true;
                NewBehaviourScript.leftIsSticking = false;
                NewBehaviourScript.leftIsReturning = false;
            }
            else
            {
                NewBehaviourScript.rightIsShooting = false;
                NewBehaviourScript.rightIsWaiting = true;
                NewBehaviourScript.rightIsSticking = false;
                NewBehaviourScript.rightIsReturning = false;


            }

            rb.isKinematic = true;
        }


    }

    /// <summary>
    /// The checkpoint handler is added in OnEnable and removed in OnDisable, so it is registered
    /// only while this component is enabled.
    /// </summary>
    private void OnEnable()
    {
        GoToLastCheckPoint.GoToTheCheckPoint += resetProjectile;
    }

    private void OnDisable()
    {
        GoToLastCheckPoint.GoToTheCheckPoint -= resetProjectile;
    }

    private void resetProjectile() //shuts off all the logic for the projectile and puts it back in the hand to start things over.
    {

        // Jumps straight to the hand instead of walking back. Any frame spent away from the hand
        // has left firstFrameWaiting true, so the next Update runs the attach step again.
        rb.transform.parent = thisHandContainer.transform;

        stuckToAnimatedTarget = false;
        flyingSFX.Stop();

        neverBeenStuck = true;
        isStuck = false;
        movingBack = false;
        noLongerSticky = false;
        rb.constraints = RigidbodyConstraints.None;
        isWaiting = true;
        rb.isKinematic = true;
        mouseDownCharges = true;
        chargePercent = 0f;


        if (leftOrRight == true)
        {
            NewBehaviourScript.leftIsShooting = false;
            NewBehaviourScript.leftIsWaiting = true;
            NewBehaviourScript.leftIsSticking = false;
            NewBehaviourScript.leftIsReturning = false;
            NewBehaviourScript.leftStuckToRigidBodyTarget = false;
            NewBehaviourScript.leftStuckToAnimatedTarget = false;
            NewBehaviourScript.leftStuckToMineCartTarget = false;
        }
        else
        {
            NewBehaviourScript.rightIsShooting = false;
            NewBehaviourScript.rightIsWaiting = true;
            NewBehaviourScript.rightIsSticking = false;
            NewBehaviourScript.rightIsReturning = false;
            NewBehaviourScript.rightStuckToRigidBodyTarget = false;
            NewBehaviourScript.rightStuckToAnimatedTarget = false;
            NewBehaviourScript.rightStuckToMineCartTarget = false;
        }
    }

    /// <summary>
    /// Runs after every Update, so the rope is drawn from the hand to the projectile using this
    /// frame's final positions.
    /// </summary>
    private void LateUpdate()
    {
        thisLineRender.SetPosition(0, thisHand.transform.position);
        thisLineRender.SetPosition(1, thisProjectile.transform.position);
    }
}
