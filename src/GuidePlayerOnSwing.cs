/*
 * Each frame, enables the collider only while either hand's NewBehaviourScript sticking flag is
 * set, and disables it otherwise.
 */
using UnityEngine;

public class GuidePlayerOnSwing : MonoBehaviour
{
    public Collider boxCollider;

    void Update()
    {
        boxCollider.enabled = false;

        if (NewBehaviourScript.leftIsSticking == true)
        {
            boxCollider.enabled = true;
        }

        if (NewBehaviourScript.rightIsSticking == true)
        {
            boxCollider.enabled = true;
        }

    }




}
