/*
 * Each physics step copies the player's z coordinate onto the gravity sphere and leaves its x and
 * y unchanged, so it tracks the player along z only.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MoveGravitySphere2 : MonoBehaviour
{

    public GameObject playerCH;
    public GameObject gravityCenterSphere;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    void FixedUpdate()
    {

        gravityCenterSphere.transform.position = 
        new Vector3(gravityCenterSphere.transform.position.x, 
        gravityCenterSphere.transform.position.y, 
        playerCH.transform.position.z);



    }

}
