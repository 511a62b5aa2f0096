using UnityEngine;

public class Checkpoints : MonoBehaviour
{
    public Vector3 lastCheckpointPos;
    public Quaternion lookThisWayOnReload;

    public Vector3 lastPlayerRotation;

    public float rigidBodyYRotationValue;

    public GameObject playerRB;

    public string displayMeshText;




    // Start is called before the first frame update
    void Start()
    {

        displayMeshText = "start";
        lastCheckpointPos = playerRB.transform.position;  //resetting 
        lastPlayerRotation = Vector3.zero;
        rigidBodyYRotationValue = playerRB.transform.eulerAngles.y;  //use this if rigid body is free to spin which is not valid now

        lookThisWayOnReload = playerRB.transform.rotation;
    }
}
