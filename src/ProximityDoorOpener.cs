/*
 * Drives a door animator and a pair of status lights from the player's distance. In each physics
 * step, the door's "character_nearby" flag is set while the player is within 3 units and openable
 * is true, and it is cleared once the player moves farther away. The lights follow openable once,
 * after which openablecheck latches them.
 */
using UnityEngine;

public class ProximityDoorOpener : MonoBehaviour
{
    public Animator anim;
    public GameObject playerCH;
    public float distanceToPlayer;
    public GameObject greenLight;
    public GameObject redLight;
    public GameObject triggerBox;
    public bool openable;
    public bool openablecheck;
    public bool openedalready;
    private float proximityToOpenDoor = 3f;
    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
        // Needs a scene object with this exact name, or FixedUpdate will fail when it reads its
        // position.
        playerCH = GameObject.Find("RigidBodyFPSController");
    }

    void FixedUpdate()
    {
        distanceToPlayer = Vector3.Distance(playerCH.transform.position, transform.position);
        if (distanceToPlayer < proximityToOpenDoor) //if close to the door
        {
            if (openable)
            {
                anim.SetBool("character_nearby", true);
                // Never read here; it only records that the door has been triggered.
                openedalready = true;
            }
        }
        else
        {
            anim.SetBool("character_nearby", false);
        }
        // Because openablecheck stays true, later changes to openable leave the lights unchanged
        // unless something outside resets openablecheck.
        if(!openable && !openablecheck)
        {
            openablecheck = true;
            greenLight.SetActive(false);
            redLight.SetActive(true);
        }
        if (openable && !openablecheck)
        {
            openablecheck = true;
            greenLight.SetActive(true);
            redLight.SetActive(false);
        }
    }
}
