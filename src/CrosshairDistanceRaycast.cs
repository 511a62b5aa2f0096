using UnityEngine;

public class CrosshairDistanceRaycast : MonoBehaviour
{
    public GameObject defaultCrosshair;
    public GameObject distanceIndicatorCrosshair;
    public GameObject defaultCrosshairRight;
    public GameObject distanceIndicatorCrosshairRight;

    public bool defaultCrosshairOn;
    public bool distanceIndicatorOn;

    public Rigidbody playerRB;

    public Camera cam;
    public RaycastHit hit;
    public Vector3 loc;

    public bool foundhitpoint;  //can be used on both hands
    public float hitPointDistance;

    //track the raycast location

    // Start is called before the first frame update
    void Start()
    {
    }


    void FixedUpdate()
    {


        Findspot();  //find the hit spot and set the crosshairs of both hands

        if (foundhitpoint)  //found a hitpoint for this raycast within reach of at least one cable
        {
            distanceIndicatorOn = true;
        }

        else
        {
            distanceIndicatorOn = false;
        }
    }

    public void Findspot()
    {
        if (Physics.Raycast(Camera.main.transform.position, Camera.main.transform.forward, out hit))
        {   
            loc = hit.point;
            
            foundhitpoint = false;
            hitPointDistance = Vector3.Distance(playerRB.transform.position, loc);
            if (hitPointDistance<= CableLengthUI.leftCableMaxLengthStatic)  //found hit point and it's in the valid range of the cable
            {
                foundhitpoint = true;
                defaultCrosshairOn = false;
                defaultCrosshair.SetActive(false);
                distanceIndicatorCrosshair.SetActive(true);
            }
            else
            {
                defaultCrosshairOn = true;
                defaultCrosshair.SetActive(true);
                distanceIndicatorCrosshair.SetActive(false);
            }  //cable is shorter than the distance to the hit point, cable ray cast will not connect

            if (hitPointDistance <= CableLengthUI.rightCableMaxLengthStatic)
            {
                foundhitpoint = true;
                defaultCrosshairOn = false;
                defaultCrosshairRight.SetActive(false);
                distanceIndicatorCrosshairRight.SetActive(true);
            }
            else
            {
                defaultCrosshairOn = true;
                defaultCrosshairRight.SetActive(true);
                distanceIndicatorCrosshairRight.SetActive(false);
            }

        }
        
        else
        {
            defaultCrosshairOn = true;
            defaultCrosshair.SetActive(true);
            distanceIndicatorCrosshair.SetActive(false);

            defaultCrosshairRight.SetActive(true);
            distanceIndicatorCrosshairRight.SetActive(false);
            foundhitpoint = false;
        }
        
    }
}
