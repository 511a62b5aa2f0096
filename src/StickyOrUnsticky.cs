/*
 * Switches a target between sticky and unsticky every frame. While stickyOrNot is true, the sphere
 * object keeps the tag and material captured in Start; otherwise it is tagged "Unsticky" and uses
 * unstickyMaterial.
 */
using UnityEngine;

public class StickyOrUnsticky : MonoBehaviour
{
    public GameObject SphereColliderObject;
    public bool stickyChange;



    public bool stickyOrNot = true;

    public string originalColliderObjectTag;
    public Material originalMaterial;
    public Material unstickyMaterial;

    public Renderer materialRenderer;

    public Animator elevatorAnimation;

    // Start is called before the first frame update
    void Start()
    {
        stickyOrNot = true;

        originalColliderObjectTag = SphereColliderObject.tag;

        originalMaterial = materialRenderer.material;
    }

    // Update is called once per frame
    void Update()
    {
        if (stickyOrNot == true)
        {
            SphereColliderObject.tag = originalColliderObjectTag;
            materialRenderer.material = originalMaterial;
        }
        else
        {
            // StickToSurface latches on, and stays on an animated target, only while this tag
            // equals the side's chosen material.
            SphereColliderObject.tag = "Unsticky";

            materialRenderer.material = unstickyMaterial;
        }
    }
}
