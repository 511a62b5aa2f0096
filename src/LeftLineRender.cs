/*
 * Spawns and steers two helper objects for one hand's rope, with leftOrRight choosing which hand's
 * shared waiting and sticking flags on NewBehaviourScript it reads. Once the projectile is at
 * least one unit from the hand, a "BallSphere" is loaded from Resources; each frame it is turned
 * along the rope and placed on the player body. Once that side is sticking, a "PlayerSphere"
 * appears at the projectile and creeps toward it, and its z scale is shortened with q and
 * lengthened with y. ExecuteInEditMode makes Update run in the editor as well as in play mode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class LeftLineRender : MonoBehaviour
{
    /// <summary>
    /// True selects the left-hand static flags, false the right-hand ones.
    /// </summary>
    public bool leftOrRight;
    public Transform ropeOrigin;
    public Transform ropeEnd;
    
    public LineRenderer lineRenderer;
    public GameObject thisHand;
    public GameObject thisProjectile;
    public GameObject playerHitBox;

    public bool endOfRope = false;
    public float projectilestopperspeed = 2f;
    public Rigidbody rb;
    public float stopforce;

    public bool stopperexists;
    public Transform frompreviouspoint;
    public GameObject projectileStopper;

    public float currentDistance;

    public GameObject playerStopper;
    public bool playerstopperexists;

    public float playerstopperzscale;
    public float playerstopperzscaletarget;
    public float playerstopperzscalechangerate = 0.05f;
    public float playerstopperzscalechangespeed = 1f;
    public Vector3 playerstopperscaletargetvector3;

    public float windupvalue = -0.015f;
    public float winddownvalue = 0.015f;

    public bool winding;



    // Start is called before the first frame update
    void Start()
    {
        // Looked up by name once, and every spawn and placement below uses this object's position,
        // so the scene needs an object with exactly this name.
        playerHitBox = GameObject.Find("RigidBodyFPSController");

    }

    // Update is called once per frame
    void Update()
    {
    
        currentDistance = Vector3.Distance(thisHand.transform.position, thisProjectile.transform.position);

        // One unit of separation is the spawn threshold, and the stopperexists flag limits this
        // side to a single instance; nothing in this class clears the flag.
        if(currentDistance >= 1f)
        {
            if(leftOrRight == true)
            {
                if(stopperexists == false && NewBehaviourScript.leftIsWaiting == false)
                {
                    
                    projectileStopper = Instantiate(Resources.Load("BallSphere")) as GameObject;
                    projectileStopper.transform.position = playerHitBox.transform.position;
                    stopperexists = true;
                }
            }

            
            if(leftOrRight == false)
            {
                
                if(stopperexists == false && NewBehaviourScript.rightIsWaiting == false)
                {
                    projectileStopper = Instantiate(Resources.Load("BallSphere")) as GameObject;
                    projectileStopper.transform.position = playerHitBox.transform.position;
                    stopperexists = true;
                }
            }


        }


        if(stopperexists == true)
        {
            // The facing runs from the projectile toward the hand, so the object's forward axis
            // lies along the rope.
            Quaternion lookrotation = Quaternion.LookRotation(thisHand.transform.position - thisProjectile.transform.position, Vector3.up);

            projectileStopper.transform.rotation = lookrotation;

            if(projectileStopper.transform.position != thisHand.transform.position && 
            Vector3.Distance(projectileStopper.transform.position, thisHand.transform.position) > 0.001f)
            {
                float step = projectilestopperspeed * Time.deltaTime;
                projectileStopper.transform.position = Vector3.MoveTowards(projectileStopper.transform.position, thisHand.transform.position, step);
            }

            // This placement comes after the MoveTowards step in the same frame, so the stopper
            // ends every frame at the player body.
            projectileStopper.transform.position = playerHitBox.transform.position;

            


        }



        if(leftOrRight == true)
        {

            // Spawns only when the side is out of the hand and stuck, at the projectile's current
            // position, and only once while playerstopperexists stays true.
            if(playerstopperexists == false && NewBehaviourScript.leftIsWaiting == false && NewBehaviourScript.leftIsSticking == true)
            {
                    playerStopper = Instantiate(Resources.Load("PlayerSphere")) as GameObject;
                    playerStopper.transform.position = thisProjectile.transform.position;
                    playerstopperexists = true;

            }
        }

        if(leftOrRight == false)
        {

            if(playerstopperexists == false && NewBehaviourScript.rightIsWaiting == false && NewBehaviourScript.rightIsSticking == true)
            {
                playerStopper = Instantiate(Resources.Load("PlayerSphere")) as GameObject;
                playerStopper.transform.position = thisProjectile.transform.position;
                playerstopperexists = true;

            }

        }


        if(playerstopperexists == true)
        {

            // Forward points from the player body to the projectile, so changing the z scale
            // stretches or shrinks the object along that line.
            Quaternion lookrotation = Quaternion.LookRotation(thisProjectile.transform.position - playerHitBox.transform.position, Vector3.up);


            playerStopper.transform.rotation = lookrotation;


            if(Vector3.Distance(playerStopper.transform.position, thisHand.transform.position) > 0.001f)
            {
                // The step is speed times frame time: at the default 2 and 60 frames per second it
                // moves about 0.033 units per frame.
                float step = projectilestopperspeed * Time.deltaTime;
                playerStopper.transform.position = Vector3.MoveTowards(playerStopper.transform.position, thisProjectile.transform.position, step);
            }


                // Holding q adds windupvalue to z each frame, but only while the stopper is more
                // than 1.1 units from the player body. For example, z of 1 becomes 0.985, and with
                // the default change rate the recorded target becomes 0.935.
                if(Input.GetKey("q") == true)
                {
                    if(Vector3.Distance(playerStopper.transform.position, playerHitBox.transform.position) > 1.1f)
                    {
                        playerStopper.transform.localScale += new Vector3(0, 0, windupvalue);
                    }

                                
                    Debug.Log(playerStopper.transform.localScale.z);
                    playerstopperzscale = playerStopper.transform.localScale.z;
                    playerstopperzscaletarget = playerstopperzscale - playerstopperzscalechangerate;

                    playerstopperscaletargetvector3 = new Vector3(1, 1, playerstopperzscaletarget);
                }
                

                // Holding y adds 0.015 per frame only while z is at most 1, so z stops growing
                // just above 1, at most 1.015.
                if(Input.GetKey("y") == true && playerStopper.transform.localScale.z <= 1f)
                {
                     playerStopper.transform.localScale += new Vector3(0, 0, winddownvalue);
                }


        }


    }
}
