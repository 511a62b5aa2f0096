/*
 * Tracks a selected material slot for each hand and publishes it in static fields for other
 * scripts. Each frame the configurable up and down keys step a hand's number, but only while that
 * hand's projectile is waiting, and the number wraps within 1 to 3. The number then picks one of
 * the material objects, whose tag becomes that hand's current material name. Both numbers start at
 * 1 in Start.
 */
using UnityEngine;

public class MaterialSwitcher : MonoBehaviour
{

    public int leftMaterialNumber;
    public int rightMaterialNumber;
    public string leftMaterialUpKey;
    public string leftMaterialDownKey;
    public string rightMaterialUpKey;
    public string rightMaterialDownKey;
    public static string currentLeftMaterial;
    public static string currentRightMaterial;
    public GameObject material1;
    public GameObject material2;
    public GameObject material3;
    public GameObject material4;
    public string leftMaterial;
    public string rightMaterial;
    public static int leftMatNumber;
    public static int rightMatNumber;

    

    // Start is called before the first frame update
    void Start()
    {

        leftMaterialNumber = 1;
        rightMaterialNumber = 1;


    }

    // Update is called once per frame
    void Update()
    {
        
        if(Input.GetKeyDown(leftMaterialUpKey) && NewBehaviourScript.leftIsWaiting == true)
        {
            // Wraps upward: from 3 a press gives 4, which is reset to 1 before the lookup below.
            leftMaterialNumber = leftMaterialNumber + 1;
            if(leftMaterialNumber >= 4)
            {
                leftMaterialNumber = 1;
            }
        }

        if(Input.GetKeyDown(leftMaterialDownKey) && NewBehaviourScript.leftIsWaiting == true)
        {
            // Wraps downward: from 1 a press gives 0, which becomes 3.
            leftMaterialNumber = leftMaterialNumber - 1;
            if(leftMaterialNumber <= 0)
            {
                leftMaterialNumber = 3;
            }
        }




        if(Input.GetKeyDown(rightMaterialUpKey) && NewBehaviourScript.rightIsWaiting == true)
        {
            rightMaterialNumber = rightMaterialNumber + 1;
            if(rightMaterialNumber >= 4)
            {
                rightMaterialNumber = 1;
            }
        }

        if(Input.GetKeyDown(rightMaterialDownKey) && NewBehaviourScript.rightIsWaiting == true)
        {
            rightMaterialNumber = rightMaterialNumber - 1;
            if(rightMaterialNumber <= 0)
            {
                rightMaterialNumber = 3;
            }
        }



        // Recomputed every frame from the number, so the static name and number follow the last
        // selection and the tag of the matching object; the material objects must be assigned for
        // the tag reads.
        if(leftMaterialNumber == 1)
        {
            currentLeftMaterial = material1.tag;
            leftMaterial = material1.tag;
            leftMatNumber = 1;
        }

        if(leftMaterialNumber == 2)
        {
            currentLeftMaterial = material2.tag;
            leftMaterial = material2.tag;
            leftMatNumber = 2;
        }

        if(leftMaterialNumber == 3)
        {
            currentLeftMaterial = material3.tag;
            leftMaterial = material3.tag;
            leftMatNumber = 3;
        }

         if(leftMaterialNumber == 4)
        {
            currentLeftMaterial = material4.tag;
            leftMaterial = material4.tag;
            leftMatNumber = 4;
        }



        // The right hand uses the same mapping but writes its own static fields.
        if(rightMaterialNumber == 1)
        {
            currentRightMaterial = material1.tag;
            rightMaterial = material1.tag;
            rightMatNumber = 1;
        }

        if(rightMaterialNumber == 2)
        {
            currentRightMaterial = material2.tag;
            rightMaterial = material2.tag;
            rightMatNumber = 2;
        }

        if(rightMaterialNumber == 3)
        {
            currentRightMaterial = material3.tag;
            rightMaterial = material3.tag;
            rightMatNumber = 3;
        }

         if(rightMaterialNumber == 4)
        {
            currentRightMaterial = material4.tag;
            rightMaterial = material4.tag;
            rightMatNumber = 4;
        }

    }


}
