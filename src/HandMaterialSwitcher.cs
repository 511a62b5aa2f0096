/*
 * Every frame, applies one of four materials to thisHand's Renderer. The choice comes from
 * UIData's left or right material number, and the field leftOrRight picks which of the two numbers
 * to read.
 */
using UnityEngine;

public class HandMaterialSwitcher : MonoBehaviour
{
    public bool leftOrRight;
    public GameObject thisHand;
    public Material material1;
    public Material material2;
    public Material material3;
    public Material material4;


        // Start is called before the first frame update
        void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // True reads leftMatNumber, and false reads rightMatNumber. Both use the same mapping: 1
        // gives material1 through 4 gives material4.
        if (leftOrRight)
        {
            // A number outside 1–4 matches no test and leaves the current material unchanged.
            if (UIData.leftMatNumber == 1)
            {
                thisHand.GetComponent<Renderer>().material = material1;
            }
            if (UIData.leftMatNumber == 2)
            {
                thisHand.GetComponent<Renderer>().material = material2;
            }
            if (UIData.leftMatNumber == 3)
            {
                thisHand.GetComponent<Renderer>().material = material3;
            }
            if (UIData.leftMatNumber == 4)
            {
                thisHand.GetComponent<Renderer>().material = material4;
            }

        }
        else
        {
            // This mirrors the left branch using the right-hand number.
            if (UIData.rightMatNumber == 1)
            {
                thisHand.GetComponent<Renderer>().material = material1;
            }
            if (UIData.rightMatNumber == 2)
            {
                thisHand.GetComponent<Renderer>().material = material2;
            }
            if (UIData.rightMatNumber == 3)
            {
                thisHand.GetComponent<Renderer>().material = material3;
            }
            if (UIData.rightMatNumber == 4)
            {
                thisHand.GetComponent<Renderer>().material = material4;
            }

        }        


    }
}
