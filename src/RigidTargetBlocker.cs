/*
 * Keeps a per-side blocker pane between the player and a rigidbody target sphere while the
 * matching projectile is stuck to that target. Each frame it aims the blocker parent from the
 * player toward the sphere. It sets the pane depth from the chosen cable length and enables the
 * pane collider when the rope is locked or near its maximum length. When the pane overlaps the
 * sphere it can make the target hop. When the rope is tight, it applies torque that turns the
 * sphere's projectile-facing side toward the player. State is read from NewBehaviourScript,
 * CableLengthUI and the matching PlayerBlocker.
 */
using UnityEngine;
using UnityEngine.AI;

public class RigidTargetBlocker : MonoBehaviour
{
    public float targetVelocityMagnitude;
    public Collider paneCollider;
    public GameObject blockerPane;
    public GameObject blockerParent;
    public GameObject thisProjectile;
    public Rigidbody playerRB;
    public Rigidbody targetsRigidbody;
    public Vector3 currentDir, newDir, crossDir;
    public Vector3 moveBlockerParentToThisPosition;
    public GameObject targetSphere;
    float targetSphereColliderRadius;
    public float blockerZPosition;
    public float blockerZTargetPosition;
    public bool leftOrRight;
    public GameObject leftPlayerBlocker;
    public GameObject rightPlayerBlocker;
    public PlayerBlocker playerBlocker;
    public float blockerPaneToRearOfSphere;
    public float rigidTargetOffSet;
    public float targetSkipTimer;
    public float distanceFromPlayerToBackOfSphere;
    public float distancePlayerToProjectile;
    public float innerBoundOfRotate;
    public bool rotateTarget;

    bool updateAll;
    /// <summary>
    /// leftOrRight true selects the left PlayerBlocker and false the right one, so exactly one is
    /// always assigned.
    /// </summary>
    void Start()
    {
        if(leftOrRight)
        {
            playerBlocker = leftPlayerBlocker.GetComponent<PlayerBlocker>();
        } 
        else if(!leftOrRight)
        {
            playerBlocker = rightPlayerBlocker.GetComponent<PlayerBlocker>();
        }


        // World-space half-width of the sphere collider's bounds, read once; later changes to the
        // sphere's scale are not picked up.
        targetSphereColliderRadius = targetSphere.GetComponent<SphereCollider>().bounds.extents.x;

    }

    // Update is called once per frame
    void Update()
    {
        // Recomputed every frame, so blocker updates run only while this side's projectile is
        // stuck to a rigid target.
        updateAll = false;
        if (leftOrRight && NewBehaviourScript.leftStuckToRigidBodyTarget)
        {
            updateAll = true;
        }

        if (!leftOrRight && NewBehaviourScript.rightStuckToRigidBodyTarget)
        {
            updateAll = true;
        }
        if(updateAll)
        {
            updateBlockerParent(); //moving the blocker pane on the player to between the player and the target
        }

        if (leftOrRight) //this RigidTargetBlocker is a left
        {
            // Used as the pane's base depth along the blocker parent's forward axis.
            blockerZPosition = CableLengthUI.leftCurrentLengthStatic; //grabbing chosen length from between cursor position and player
            rigidTargetOffSet = NewBehaviourScript.leftRigidTargetOffSet;
            // Combined radius and offset that define the band around the sphere where the pane is
            // treated as overlapping it.
            innerBoundOfRotate = targetSphereColliderRadius + rigidTargetOffSet;
            if (NewBehaviourScript.leftStuckToRigidBodyTarget)
            {
                // The pane collides when the rope is locked, or when the distance to the sphere's
                // far side plus 0.1 exceeds the cable's maximum. For example, with distance 9.5,
                // radius 0.5 and maximum 10, 9.5 + 0.5 + 0.1 = 10.1, which is over 10, so the pane
                // is on.
                if(playerBlocker.thisRopeLocked || (Vector3.Distance(blockerParent.transform.position, targetSphere.transform.position) + targetSphereColliderRadius + 0.1f > CableLengthUI.leftCableMaxLengthStatic))
                {
                    paneCollider.enabled = true; //turning on the blocker pane when projectile is stuck
                }
                else
                {
                    paneCollider.enabled = false;
                }
            }
            else
            {
                paneCollider.enabled = false;
            }
        }
        else //this RigidTargetBlocker is a right
        {
            blockerZPosition = CableLengthUI.rightCurrentLengthStatic; //grabbing chosen length from between cursor position and player
            rigidTargetOffSet = NewBehaviourScript.rightRigidTargetOffSet;
            innerBoundOfRotate = targetSphereColliderRadius + rigidTargetOffSet;
            if (NewBehaviourScript.rightStuckToRigidBodyTarget)
            {
                updateAll = true;
                if (playerBlocker.thisRopeLocked || (Vector3.Distance(blockerParent.transform.position, targetSphere.transform.position) + targetSphereColliderRadius + 0.1f > CableLengthUI.rightCableMaxLengthStatic))
                {
                    paneCollider.enabled = true; //turning on the blocker pane when projectile is stuck
                }
                else
                {
                    paneCollider.enabled = false;
                }
            }
            else
            {
                paneCollider.enabled = false;
            }
        }
        // When not stuck, these keep last frame's values, so the pane keeps its last target depth.
        if (updateAll)
        {
            distanceFromPlayerToBackOfSphere = Vector3.Distance(blockerParent.transform.position, targetSphere.transform.position) + targetSphereColliderRadius;
            blockerPaneToRearOfSphere = Vector3.Distance(blockerPane.transform.position, targetSphere.transform.position) - targetSphereColliderRadius;
            // With a chosen length of 5, a radius of 0.5 and an offset of 0.2, the target is 5 +
            // 0.5 + 0.2 - 0.5 = 5.2.
            blockerZTargetPosition = blockerZPosition + targetSphereColliderRadius + (rigidTargetOffSet) - 0.5f;
        }
        // Floor of 0.5 plus the radius plus the offset. With the numbers above, that is 1.2, so
        // the pane never sits inside that distance.
        if (blockerZTargetPosition < 0.5f + targetSphereColliderRadius + rigidTargetOffSet)
        {
            blockerZTargetPosition = 0.5f + targetSphereColliderRadius + rigidTargetOffSet; 
        }

        // The pane eases inward when it is beyond the target but jumps straight out when it is at
        // or short of it.
        if (blockerPane.transform.localPosition.z > blockerZTargetPosition)
        {
            blockerPane.transform.localPosition = new Vector3(0, 0, Mathf.Lerp(blockerPane.transform.localPosition.z, blockerZTargetPosition, Time.deltaTime * 20f));
        }
        else
        {
            blockerPane.transform.localPosition = new Vector3(0, 0, blockerZTargetPosition);
        }

        distancePlayerToProjectile = Vector3.Distance(blockerParent.transform.position, thisProjectile.transform.position);
        if (paneCollider.enabled)
        {
            // True when the pane's depth lies inside the overlap band around the projectile and
            // the sphere's far side.
            if (blockerPane.transform.localPosition.z < (distancePlayerToProjectile + innerBoundOfRotate) && blockerPane.transform.localPosition.z > (distanceFromPlayerToBackOfSphere - innerBoundOfRotate))
            {
                makeTargetSkip();
            }
            // Builds an angular velocity that would turn the vector from sphere to projectile onto
            // the vector from sphere to player within one physics step.
            if (playerBlocker.thisRopeTight)
            {
                currentDir = thisProjectile.transform.position - targetSphere.transform.position;
                Debug.DrawRay(targetSphere.transform.position, currentDir * 8, Color.green);
                newDir = playerRB.transform.position - targetSphere.transform.position;
                Debug.DrawRay(targetSphere.transform.position, newDir * 8, Color.blue);

                crossDir = Vector3.Cross(currentDir.normalized, newDir.normalized);


                Debug.DrawRay(targetSphere.transform.position, crossDir * 8, Color.red);

                // The magnitude of the cross product of two unit vectors is the sine of their
                // angle, so Asin recovers angles only up to 90 degrees.
                float angleRadians = Mathf.Asin(crossDir.magnitude);
                Vector3 desiredAngularVelocity = crossDir.normalized * angleRadians / Time.fixedDeltaTime;

                // Rotation from the inertia tensor's principal axes into world space. Scaling by
                // the tensor in that frame turns the desired angular velocity into a torque that
                // allows for the body's mass distribution.
                Quaternion worldToBody = targetsRigidbody.transform.rotation * targetsRigidbody.inertiaTensorRotation;
                Vector3 torque = worldToBody * Vector3.Scale(targetsRigidbody.inertiaTensor, Quaternion.Inverse(worldToBody) * desiredAngularVelocity);
                // Scaling by deltaTime over fixedDeltaTime spreads the torque across however many
                // frames fall in one physics step.
                targetsRigidbody.AddTorque((torque - targetsRigidbody.angularVelocity) * Time.deltaTime / Time.fixedDeltaTime, ForceMode.Force);

            }
        }
    }
    /// <summary>
    /// Gives at most one upward impulse of 1 per second, and only when the target is almost
    /// motionless, below a speed of 0.001. Vertical velocity is zeroed first so the hop always
    /// starts from rest.
    /// </summary>
    void makeTargetSkip()
    {
        targetVelocityMagnitude = targetsRigidbody.velocity.magnitude;
        if ((targetSkipTimer < (Time.time - 1f)) && targetVelocityMagnitude < 0.001f)
        {
            targetSkipTimer = Time.time;
            targetsRigidbody.velocity = new Vector3(targetsRigidbody.velocity.x, 0f, targetsRigidbody.velocity.z);
            targetsRigidbody.AddForce(new Vector3(0f, 1f, 0f), ForceMode.Impulse);
        }
    }
    private void updateBlockerParent()
    {
        moveBlockerParentToThisPosition = playerRB.transform.position;
        // Both Lerp endpoints are the player's position, so the parent ends up exactly on the
        // player.
        blockerParent.transform.position = Vector3.Lerp(playerRB.transform.position, moveBlockerParentToThisPosition, Time.deltaTime * 20f);
        // Points the parent's forward axis at the sphere, which gives the pane's local z the
        // meaning of distance toward the target.
        Quaternion rot = Quaternion.LookRotation(targetSphere.transform.position - playerRB.transform.position, Vector3.up);
        blockerParent.transform.rotation = rot;
    }
    void OnCollisionEnter (Collision col)
    {
        Debug.Log("RigidTargetBlocker Hit RigidTarget Sphere name: " + col.gameObject.name);
        Debug.Log("Sphere name: " + targetSphere.gameObject.name);
        Debug.Log("RigidTargetBlocker Hit RigidTarget Sphere tag: " + col.gameObject.tag);
    }
}
