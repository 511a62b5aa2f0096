/*
 * While spin is on, turns this object, or its parent when spinParent is set, about the up axis at
 * speed degrees per second, scaled by direction. The turn is reversed when clockwise is off.
 */
using UnityEngine;
using TMPro;

public class SpinFree : MonoBehaviour
{
    [Tooltip("Spin: Yes or No")]
    public bool spin;
    [Tooltip("Spin the parent object instead of the object this script is attached to")]
    public bool spinParent;
    public float speed = 10f;
    [HideInInspector]
    public bool clockwise = true;
    [HideInInspector]
    public float direction = 1f;
    [HideInInspector]
    public float directionChangeSpeed = 2f;
    // Update is called once per frame
    void Update()
    {
     
        // direction climbs back toward 1 at 2 / directionChangeSpeed per second; with the default
        // of 2, it rises from 0 to 1 in one second. It can end slightly above 1 after the last
        // step.
        if (direction < 1f)
        {
            direction += Time.deltaTime / (directionChangeSpeed / 2);
        }
        if (spin)
        {
            if (clockwise)
            {
                if (spinParent)
                {
                    transform.parent.transform.Rotate(Vector3.up, speed * direction * Time.deltaTime);
                }else
                {
                    transform.Rotate(Vector3.up, speed * direction * Time.deltaTime);
                }
            }
            else
            {
                if (spinParent)
                {
                    // Negating the axis reverses the turn while the angle stays positive.
                    transform.parent.transform.Rotate(-Vector3.up, speed * direction * Time.deltaTime);
                }
                else
                {
                    transform.Rotate(-Vector3.up, speed * direction * Time.deltaTime);
                }
            }
        }
    }
}
