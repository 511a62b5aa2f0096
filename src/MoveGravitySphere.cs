/*
 * Each physics step moves the gravity sphere to the player's z position, keeping its own x and y.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MoveGravitySphere : MonoBehaviour
{
    public GameObject playerCH;
    public GameObject gravityCenterSphere;

    void FixedUpdate()
    {

        gravityCenterSphere.transform.position = 
        new Vector3(gravityCenterSphere.transform.position.x, 
        gravityCenterSphere.transform.position.y, 
        playerCH.transform.position.z);



    }
}
