using UnityEngine;

public class ChainSectionAlign : MonoBehaviour
{
    public Rigidbody thisRigidBody;
    public GameObject nextUpBottomPivot;

    public Rigidbody playerRB;

    public GameObject swingSphere;  //for each of these sections, make sure the swingSphere gameObjects are called the same

    public bool onlyX;
    public bool onlyY;

    public Quaternion LookAtRotationOnly_Y;

    //collider
    public BoxCollider swingCollider;


    public float playerDistanceFromPivot;


    void Start()
    {
        thisRigidBody = GetComponent<Rigidbody>();
    }



    void FixedUpdate()
    {

       if (thisRigidBody.isKinematic)
        {
            transform.position = nextUpBottomPivot.transform.position;
            Quaternion LookAtRotation = Quaternion.LookRotation(playerRB.transform.position - transform.position);

            LookAtRotationOnly_Y = LookAtRotation;
            LookAtRotationOnly_Y = LookAtRotationOnly_Y * Quaternion.Euler(-90, 0, 0);

            if (onlyX)
            {
                LookAtRotationOnly_Y = Quaternion.Euler(LookAtRotation.eulerAngles.x, transform.rotation.eulerAngles.y,  LookAtRotation.eulerAngles.z);
            }

            if (onlyY)
            {
                LookAtRotationOnly_Y = Quaternion.Euler(transform.eulerAngles.x, LookAtRotation.eulerAngles.y, LookAtRotation.eulerAngles.z);
            }

            transform.rotation = LookAtRotationOnly_Y;
            //---------------
            //its kinematic so will need to check where it is relative to the next section and have a player parent child local position change
            playerDistanceFromPivot = Vector3.Distance(playerRB.transform.position, transform.position);

            //clamp distance to expand by 10%
            if (playerDistanceFromPivot > CableLengthUI.leftCurrentLengthStatic + CableLengthUI.leftCurrentLengthStatic*0.1f)
            {
                playerDistanceFromPivot = CableLengthUI.leftCurrentLengthStatic + CableLengthUI.leftCurrentLengthStatic * 0.1f;
            }


            swingSphere.transform.localPosition = new Vector3(0, -playerDistanceFromPivot, 0);

            swingCollider.center = new Vector3(0, -playerDistanceFromPivot, 0);  //collider must follow as well

        }
        else
        {
            //as soon as this element stops being kinematic, the rigidbody kicks in and applies forces so the player doesn't fall through - the sphere freezes exactly where it is
            swingSphere.transform.localPosition = new Vector3(0, -playerDistanceFromPivot, 0); //this way you simulate being frozen in place so there's no dragging along when the element becomes kinematic
            //same applies with colliders, they must follow whilst still enabled
            swingCollider.center = new Vector3(0, -playerDistanceFromPivot, 0);  //collider must follow as well
        }
    }
}
