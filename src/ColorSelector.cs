using UnityEngine;

//color selector and material changer
public class ColorSelector : MonoBehaviour
{
    //this script will be in the object that has triggers in them
    //if it is a specific color, the material takes the color from here

    public bool green;
    public bool pink;
    public bool orange;
    public bool turquoise;

    //handle with public variables for setting the material at spawning but more importantly for the child sphere collider control
    public GameObject sphereCollider;

    public MeshRenderer colliderRenderer;

    public Material greenNormal;
    public Material greenOutlined;
    public Material pinkNormal;
    public Material pinkOutlined;
    public Material orangeNormal;
    public Material orangeOutlined;
    public Material turquoiseNormal;
    public Material turquoiseOutlined;

    [Tooltip("Right click is also global for this script")]
    public Material currentNormal;
    public Material currentOutlined;


    void Start()
    {

        sphereCollider = transform.Find("Sphere Collider").gameObject;
        colliderRenderer = sphereCollider.GetComponent<MeshRenderer>();


        if (green)
        {
            sphereCollider.tag = "Green";
            colliderRenderer.material = greenNormal;

            currentNormal = greenNormal;
            currentOutlined = greenOutlined;
        }
        if (pink)
        {
            sphereCollider.tag = "Pink";
            colliderRenderer.material = pinkNormal;
            currentNormal = pinkNormal;
            currentOutlined = pinkOutlined;
        }
        if (orange)
        {
            sphereCollider.tag = "Orange";
            colliderRenderer.material = orangeNormal;
            currentNormal = orangeNormal;
            currentOutlined = orangeOutlined;
        }
        if (turquoise)
        {
            sphereCollider.tag = "Turquoise";
            colliderRenderer.material = turquoiseNormal;

            currentNormal = turquoiseNormal;
            currentOutlined = turquoiseOutlined;
        }

    }

    // Update is called once per frame
    void Update()
    {

    }
}
