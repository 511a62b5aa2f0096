/*
 * At start, builds a ring by spawning numberOfSections copies of platformSector under
 * centerOfPlatformRing. Each copy sits at centerOfShip's position with its z angle stepped by
 * degreesPerTurn.
 */
using UnityEngine;

public class InstantiateCircle : MonoBehaviour
{
    public GameObject centerOfShip;
    public GameObject centerOfPlatformRing;
    public GameObject platformSector;
    public int numberOfSections;
    public float degreesPerTurn;
    public int i;

    void Start()
    {
        i = 0;

        while (i < numberOfSections)
        {
            // Rotating centerOfShip itself sets each copy's angle. For example, 12 sections at 30
            // degrees give 0, 30 and so on up to 330, and the ship keeps the last angle.
            centerOfShip.transform.eulerAngles = new Vector3(centerOfShip.transform.eulerAngles.x, centerOfShip.transform.eulerAngles.y, degreesPerTurn * i);
            Instantiate(platformSector, centerOfShip.transform.position, centerOfShip.transform.rotation, centerOfPlatformRing.transform);
            i++;
        }

    }

    // Update is called once per frame
    void Update()
    {

    }
}
