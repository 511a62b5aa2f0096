/*
 * Hides this object's own mesh and sphere collider at Start and instead drives the outline of a
 * sibling named "Sphere Collider". Each frame it swaps that sibling's material between the parent
 * ColorSelector's outlined and normal materials. A target is outlined only while its colour, read
 * from the sibling's tag, matches the left or right UI material and that side's maximum cable
 * length reaches the player's estimated distance. Start must find the player by name, the parent
 * and the sibling, because Update uses all of them every frame.
 */
using UnityEngine;

public class TurnOffAtStart : MonoBehaviour
{
    public GameObject parentObject;
    public GameObject sphereCollider;
    public MeshRenderer colliderRenderer;
    public Material normal;
    public Material outlined;
    public bool checkDistance;
    public bool outlineThisTarget;
    public string currentColour;
    public GameObject playerCH;
    public float distanceToPlayer;
    MeshRenderer thisMeshRenderer;
    public float meshBounds;
    public SphereCollider thisSphereCollider;
    ColorSelector colorSelector;

    // Start is called before the first frame update
    void Start()
    {
        playerCH = GameObject.Find("RigidBodyFPSController");
        parentObject = transform.parent.gameObject;
        colorSelector = parentObject.GetComponent<ColorSelector>();
        thisMeshRenderer = GetComponent<MeshRenderer>();
        sphereCollider = parentObject.transform.Find("Sphere Collider").gameObject;
        colliderRenderer = sphereCollider.GetComponent<MeshRenderer>();
        currentColour = sphereCollider.tag;
        // Half the diagonal of the sibling's render bounds, used as a radius that is taken off the
        // centre-to-centre distance.
        meshBounds = colliderRenderer.bounds.extents.magnitude;
        thisMeshRenderer.enabled = false;
        thisSphereCollider = GetComponent<SphereCollider>();
        thisSphereCollider.enabled = false;
        checkDistance = true;
    }

    // Update is called once per frame
    void Update()
    {
        outlineThisTarget = false; // to reset so must be in cable range to stay outlined
        // For example, with the centre 10 units away and meshBounds 2, the distance is 10 - 2 +
        // 0.5 = 8.5. A left cable max length of 9 then outlines the target, and 8 does not.
        distanceToPlayer = Vector3.Distance(playerCH.transform.position, sphereCollider.transform.position) - meshBounds + 0.5f;
        if (checkDistance)
        {
            if (UIData.currentLeftMaterial == currentColour || UIData.currentRightMaterial == currentColour)
            {
                if (UIData.currentLeftMaterial == currentColour
                    && LaunchMethodUI.leftCableMaxLengthStatic >= distanceToPlayer
                    )
                {
                    outlineThisTarget = true;
                }
                if (UIData.currentRightMaterial == currentColour
                    && LaunchMethodUI.rightCableMaxLengthStatic >= distanceToPlayer
                   )
                {
                    outlineThisTarget = true;
                }
            }

            if (outlineThisTarget)
            {
                colliderRenderer.material = colorSelector.currentOutlined;
            }
            else
            {
                colliderRenderer.material = colorSelector.currentNormal;
            }
        }
    }
}
