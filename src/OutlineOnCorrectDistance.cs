/*
 * On start, caches the parent, its ColorSelector and the sibling named Sphere Collider, takes that
 * sphere's tag as the current colour and hides this object's own mesh.
 */
using UnityEngine;

public class OutlineOnCorrectDistance : MonoBehaviour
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
    private MeshRenderer thisMeshRenderer;
    public float meshBounds;
    private ColorSelector colorSelector;

    private void Start()
    {
        parentObject = transform.parent.gameObject;
        colorSelector = parentObject.GetComponent<ColorSelector>();
        thisMeshRenderer = GetComponent<MeshRenderer>();
        // Throws if this object has no parent or the parent has no child with exactly this name.
        sphereCollider = parentObject.transform.Find("Sphere Collider").gameObject;
        colliderRenderer = sphereCollider.GetComponent<MeshRenderer>();
        currentColour = sphereCollider.tag;

        // Half the diagonal of the sphere's world bounding box; extents (1,1,1) give about 1.73.
        meshBounds = colliderRenderer.bounds.extents.magnitude;

        thisMeshRenderer.enabled = false;
    }

    private void Update()
    {
    }
}
