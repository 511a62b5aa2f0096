using UnityEngine;
using TMPro;

public class CableSettings : MonoBehaviour
{


    public bool singleUse;
    public bool singleUseAndUsed;

    public int lastUsedCounter;  //set from the UI script's counter each time the cable is picked up or put back, the cable list shows the larger numbers first
    public bool heldByPlayer;

    public bool leftHand;
    public bool rightHand;


    public bool leftHandOnly;
    public bool rightHandOnly;

    public bool selectedInUI;
    public bool selectedInUILeft;
    public bool selectedInUIRight;


    public float cableLength;


    public string longName;

    public string displayName;

    public string textMeshString;



    //***************************
    public TextMeshPro meshText;


    //***************************
    public GameObject UIObject;

    public GameObject originalParent;

    //-----------
    public AudioSource itemPickupSFX;


    void Start()
    {
        UIObject = GameObject.Find("Cable Length UI");  //gets the cable length UI object by name



        originalParent = transform.parent.gameObject;  //parent from the start - pretty much the new static parent for conditional un/parenting by the player

        textMeshString = "";
        if (leftHandOnly)
        {
            textMeshString += "Left ";
        }
        if (rightHandOnly)
        {
            textMeshString += "Right ";
        }
        textMeshString += displayName;
        textMeshString += " ";
        textMeshString += cableLength;

        meshText.text = textMeshString;

    }

    void OnTriggerEnter(Collider other)  //only pickup the cables if the other object is on the player layer
    {
        if (other.gameObject.layer == 9)  //player layer
        {
            Debug.Log("entered by player");



            itemPickupSFX.Play();

            if (singleUse)
            {
                singleUseAndUsed = false;
            }

            //-------------------------
            //this section is about having the cable become hidden in the world and going to the UI
            GetComponent<MeshRenderer>().enabled = false;  //interesting way of locking the cable in place until the player wants to connect it to something 
            GetComponent<Collider>().enabled = false;
            meshText.enabled = false;

            heldByPlayer = true;


            //--------------------------------------
            lastUsedCounter = CableLengthUI.nextUsedCounter;  //gets the new counter number, then adds 1 to it for each update
            CableLengthUI.nextUsedCounter++;

            CableLengthUI.checkForNewObject = true;



            //-------------------------
            //this section is about having the cable become child to the cable length UI while it is held
            gameObject.transform.parent = UIObject.transform;

        }
        else
        {
            Debug.Log("entered by not the player");
        }
    }






}
