using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class CableLengthUI : MonoBehaviour
{
    public delegate void switchLeftToUsed();
    public delegate void switchRightToUsed();
    public static event switchLeftToUsed leftToUsed;   //broadcast event, the effectiveness of singleUse cables
    public static event switchRightToUsed rightToUsed;   //broadcast event, similar to above, used to wake up other scripts when a cable is used 
    public static bool checkForNewObject;
    public GameObject[] allCablesAvailable;
    public GameObject[] allCablesHeld;
    public int selectNextCableInt;
    bool playRightSelectSound;
    bool playLeftSelectSound;
    public Text cableListText;
    public Text thisText;
    public int lineNumber;
    public string newString;
    public bool switchCheck = false;
    public bool switchCheckLeft = false;
    public bool switchCheckRight = false;
    public static int nextUsedCounter;  //first come, first server for selecting cables, increases every time a cable is picked up, switched out or used, starts at 10
    public Color32 selectedRightColour;
    public Color32 selectedLeftColour;
    public Color32 selectedColour;
    public Color32 unselectedColour;
    [Tooltip("Cable's held in hands will come first in this list followed by cables held in lastUsedCounter order")]
    public List<GameObject> allCablesHeldList;
    public int totalCablesHeld;
    public Text leftCableMaxLengthText;
    public Text rightCableMaxLengthText;
    public static float leftCableMaxLengthStatic;
    public static float rightCableMaxLengthStatic;
    public static float leftCurrentLengthStatic;
    public static float rightCurrentLengthStatic;
    public static bool leftSingleUse;
    public static bool rightSingleUse;
    public static bool leftSingleUseAndUsed = false;
    public static bool rightSingleUseAndUsed = false;
    public Text leftCableTightText;
    public Text rightCableTightText;
    public Text leftCableStuckText;
    public Text rightCableStuckText;
    public Text leftCableLockedText;
    public Text rightCableLockedText;
    public static bool leftCableTightStatic;
    public static bool rightCableTightStatic;
    public static bool leftCableLockedStatic;
    public static bool rightCableLockedStatic;

    public bool leftCableTight;
    public bool rightCableTight;
    public float leftCableCurrentLength;
    public float rightCableCurrentLength;
    public bool nothingSelected = true;
    public Text leftCurrentLengthText;
    public Text rightCurrentLengthText;
    public Text leftCableNameText;
    public Text rightCableNameText;

    public float leftCableRemainingLength;
    public float rightCableRemainingLength;

    public GameObject playerCH; //drag the player capsule here

    public GameObject leftProjectile;
    public GameObject rightProjectile;

    //----there are 3 sounds in the UI
    [Tooltip("scroll through the list of available cables to be held in your hand")]
    public AudioSource selectionFault;
    //-----------------------
    public AudioSource changleSelectionSFX;
    //-----------------------
    [Tooltip("pick a cable from the list and use it from the next step")] 
    public AudioSource switchInCableSFX;
    //-----------------------

    public int maxLines = 5;




    void Start()
    {

        nextUsedCounter = 10;  //cables start with lastUsedCounter = 0, nextUsedCounter must start above 0 since cables are listed in lastUsedCounter order
        initiateCablesInHands();  //initializes each hand with their respective cables
        checkForNewObject = false;
        refreshCableList();  //initializes cable list in the UI and shows which cable is held in which hand
    }
    void initiateCablesInHands()
    {
        allCablesAvailable = GameObject.FindGameObjectsWithTag("Cable");  //possible cables that can be held
        allCablesHeldList.Clear();  //clear ui list to begin from scratch after checking the cables


        foreach (GameObject cableHolder in allCablesAvailable)
        {
            if (cableHolder.GetComponent<CableSettings>().heldByPlayer && cableHolder.GetComponent<CableSettings>().leftHand)
            {
                leftCableMaxLengthStatic = cableHolder.GetComponent<CableSettings>().cableLength;  //update left cable max length since one is initiated as left hand
                leftCableNameText.text = "";
                if (cableHolder.GetComponent<CableSettings>().leftHandOnly)
                {
                    leftCableNameText.text += "Left ";
                }
                if (cableHolder.GetComponent<CableSettings>().rightHandOnly)
                {
                    leftCableNameText.text += "Right ";
                }
                leftCableNameText.text += cableHolder.GetComponent<CableSettings>().displayName;
            }

            if (cableHolder.GetComponent<CableSettings>().heldByPlayer && cableHolder.GetComponent<CableSettings>().rightHand)
            {
                rightCableMaxLengthStatic = cableHolder.GetComponent<CableSettings>().cableLength;  //update right cable max length since one is initiated as right hand
                rightCableNameText.text = "";
                if (cableHolder.GetComponent<CableSettings>().leftHandOnly)
                {
                    rightCableNameText.text += "Left ";
                }
                if (cableHolder.GetComponent<CableSettings>().rightHandOnly)
                {
                    rightCableNameText.text += "Right ";
                }
                rightCableNameText.text += cableHolder.GetComponent<CableSettings>().displayName;
            }
        }
      
    }

    void refreshCableList()
    {

        getSortedHeldList();  //sorts cables that are held by the player in order

        lineNumber = 1;
        newString = "Cable List Old/";
        newString = newString + lineNumber;
        thisText = GameObject.Find(newString).GetComponent<Text>();  //gets the first line of cable list
        int ind = 0;
        foreach (GameObject cableHolder in allCablesHeldList)  //print out all cables held
        {

            newString = "Cable List Old/";
            newString = newString + lineNumber;
            thisText = GameObject.Find(newString).GetComponent<Text>();

            thisText.text = "";



            if (cableHolder.GetComponent<CableSettings>().leftHandOnly)
            {
                thisText.text += "Left ";
            }
            if (cableHolder.GetComponent<CableSettings>().rightHandOnly)
            {
                thisText.text += "Right ";
            }
            thisText.text += cableHolder.GetComponent<CableSettings>().displayName;
            thisText.text += " ";
            thisText.text += cableHolder.GetComponent<CableSettings>().cableLength;


            if (cableHolder.GetComponent<CableSettings>().selectedInUILeft)
            {
                thisText.fontStyle = FontStyle.Bold;
                thisText.color = selectedLeftColour;

            }
            if (cableHolder.GetComponent<CableSettings>().selectedInUIRight)
            {
                thisText.fontStyle = FontStyle.Bold;
                thisText.color = selectedRightColour;

            }
            if (!cableHolder.GetComponent<CableSettings>().selectedInUIRight && !cableHolder.GetComponent<CableSettings>().selectedInUILeft)
            {
                thisText.fontStyle = FontStyle.Normal;
                thisText.color = unselectedColour;
               
            }

     
            lineNumber++;
            ind++;
        }

        if (lineNumber <= maxLines)  //replace the rest of the lines with empty spaces, and deselect them
        {
            while (lineNumber <= maxLines)
            {
                newString = "Cable List Old/";
                newString = newString + lineNumber;
                thisText = GameObject.Find(newString).GetComponent<Text>();
                thisText.text = "";


                lineNumber++;
            }
        }
    }

    void selectNextCableLeft()
    {

        getSortedHeldList();  //sorts cables held by player in order for generayting the list in the UI 

        selectNextCableInt = 0;  //reset
        int ind = 0;
        foreach (GameObject cableHolder in allCablesHeldList)  //find selected cable and switch off the selection, move to check for new one
        {
            if (cableHolder.GetComponent<CableSettings>().selectedInUILeft)
            {
                selectNextCableInt = ind + 1;  //move on to next cable, that's why +1
                cableHolder.GetComponent<CableSettings>().selectedInUILeft = false;
                playLeftSelectSound = true;
            }
            ind++;
        }

        int ind2 = 0;
        foreach (GameObject cableHolder in allCablesHeldList)  //select the next cable, if going beyond the list, - if next cable is already being used in the other hand, proceed to add 1 again to skip it
        {

            if (ind2 == selectNextCableInt)
            {
                if (!cableHolder.GetComponent<CableSettings>().selectedInUIRight && !cableHolder.GetComponent<CableSettings>().rightHandOnly)
                {
                    cableHolder.GetComponent<CableSettings>().selectedInUILeft = true;
                    playLeftSelectSound = true;
                }
                else
                {
                    selectNextCableInt++;
                }
            }

            ind2++;
        }

        nothingSelected = true;

        foreach (GameObject cableHolder in allCablesHeldList)
        {

            if (cableHolder.GetComponent<CableSettings>().selectedInUILeft)
            {
                nothingSelected = false;
            }


        }

        if (nothingSelected)
        {
            switchCheckLeft = false;
        }
        else
        {
            switchCheckLeft = true;
        }

        refreshCableList();  //re-displays the list

        if (playLeftSelectSound)
        {
            changleSelectionSFX.Play();
            playLeftSelectSound = false;

        }
        else
        {
            //there is no other cable available with this condition
            selectionFault.Play();
        }

    }

    void selectNextCableRight()
    {

        getSortedHeldList();  //sorts cables held by player in order for generayting the list in the UI 

        selectNextCableInt = 0;  //reset
        int ind = 0;
        foreach (GameObject cableHolder in allCablesHeldList)  //find selected cable and switch off the selection, move to check for new one
        {
            if (cableHolder.GetComponent<CableSettings>().selectedInUIRight)
            {
                selectNextCableInt = ind + 1;  //move on to next cable, that's why +1
                cableHolder.GetComponent<CableSettings>().selectedInUIRight = false;
                playRightSelectSound = true;
            }
            ind++;
        }

        int ind2 = 0;
        foreach (GameObject cableHolder in allCablesHeldList)  //select the next cable, if going beyond the list, - if next cable is already being used in the other hand, proceed to add 1 again to skip it
        {

            if (ind2 == selectNextCableInt)
            {
                if (!cableHolder.GetComponent<CableSettings>().selectedInUILeft && !cableHolder.GetComponent<CableSettings>().leftHandOnly)
                {
                    cableHolder.GetComponent<CableSettings>().selectedInUIRight = true;
                    playRightSelectSound = true;
                }
                else
                {
                    selectNextCableInt++;
                }
            }

            ind2++;
        }

        nothingSelected = true;

        foreach (GameObject cableHolder in allCablesHeldList)
        {

            if (cableHolder.GetComponent<CableSettings>().selectedInUIRight)
            {
                nothingSelected = false;
            }


        }

        if (nothingSelected)
        {
            switchCheckRight = false;
        }
        else
        {
            switchCheckRight = true;
        }

        refreshCableList();  //re-displays the list

        if (playRightSelectSound)
        {
            changleSelectionSFX.Play();
            playRightSelectSound = false;

        }
        else
        {
            //there is no other cable available with this condition
            selectionFault.Play();
        }

    }

    void switchInLeftCable()
    {
        allCablesAvailable = GameObject.FindGameObjectsWithTag("Cable");  //possible cables that can be held

        foreach (GameObject cableHolder in allCablesAvailable)  
        {
            if (cableHolder.transform.parent == transform && cableHolder.GetComponent<CableSettings>().leftHand && !cableHolder.GetComponent<CableSettings>().selectedInUILeft)
            {
                cableHolder.GetComponent<CableSettings>().leftHand = false;
                cableHolder.GetComponent<CableSettings>().lastUsedCounter = nextUsedCounter;  //gets the new counter number, then adds 1 to it for each update
                nextUsedCounter++;

            }
        }
        //update cables that are not selected anymore first so that there aren't more than one cable per hand for a while



        foreach (GameObject cableHolder in allCablesAvailable)  
        {



            if (cableHolder.transform.parent == transform && cableHolder.GetComponent<CableSettings>().selectedInUILeft)
            {
                cableHolder.GetComponent<CableSettings>().leftHand = true;
                cableHolder.GetComponent<CableSettings>().selectedInUILeft = false;

                leftCableMaxLengthStatic = cableHolder.GetComponent<CableSettings>().cableLength;

                leftSingleUse = cableHolder.GetComponent<CableSettings>().singleUse;
                cableHolder.GetComponent<CableSettings>().singleUseAndUsed = false;


                leftCableNameText.text = "";
                if (cableHolder.GetComponent<CableSettings>().leftHandOnly)  //update name on ui
                {
                    leftCableNameText.text += "Left ";
                }
                if (cableHolder.GetComponent<CableSettings>().rightHandOnly)  //update name on ui
                {
                    leftCableNameText.text += "Right ";
                }
                leftCableNameText.text += cableHolder.GetComponent<CableSettings>().displayName;
            }
        }

        

        refreshCableList();
        switchInCableSFX.Play();

    }

    void switchInRightCable()
    {
        allCablesAvailable = GameObject.FindGameObjectsWithTag("Cable");  //possible cables that can be held

        foreach (GameObject cableHolder in allCablesAvailable)  
        {

            if (cableHolder.GetComponent<CableSettings>().rightHand && !cableHolder.GetComponent<CableSettings>().selectedInUIRight)
            {
                cableHolder.GetComponent<CableSettings>().rightHand = false;
                cableHolder.GetComponent<CableSettings>().lastUsedCounter = nextUsedCounter;  //gets the new counter number, then adds 1 to it for each update
                nextUsedCounter++;

            }
        }
        //update cables that are not selected anymore first so that there aren't more than one cable per hand for a while



        foreach (GameObject cableHolder in allCablesAvailable)
        {



            if (cableHolder.GetComponent<CableSettings>().selectedInUIRight)
            {
                cableHolder.GetComponent<CableSettings>().rightHand = true;
                cableHolder.GetComponent<CableSettings>().selectedInUIRight = false;

                rightCableMaxLengthStatic = cableHolder.GetComponent<CableSettings>().cableLength;

                rightSingleUse = cableHolder.GetComponent<CableSettings>().singleUse;

                rightCableNameText.text = "";
                if (cableHolder.GetComponent<CableSettings>().leftHandOnly)
                {
                    rightCableNameText.text += "Left ";
                }
                if (cableHolder.GetComponent<CableSettings>().rightHandOnly)
                {
                    rightCableNameText.text += "Right ";
                }
                rightCableNameText.text += cableHolder.GetComponent<CableSettings>().displayName;
            }
        }

        

        refreshCableList();
        switchInCableSFX.Play();

    }

    void getSortedHeldList()
    {

        allCablesAvailable = GameObject.FindGameObjectsWithTag("Cable");  //possible cables that can be held
        allCablesHeldList.Clear();
        



        //-------------------------------------------------------------

        foreach (GameObject cableHolder in allCablesAvailable)  //grab cables held by the player in a list for ordering them in the ui based on their lastUsedCounter
        {

            if (cableHolder.transform.parent == transform && cableHolder.GetComponent<CableSettings>().heldByPlayer && !cableHolder.GetComponent<CableSettings>().leftHand && !cableHolder.GetComponent<CableSettings>().rightHand)
            {
                allCablesHeldList.Add(cableHolder);
            }
        }


        allCablesHeldList = allCablesHeldList.OrderBy(x => x.GetComponent<CableSettings>().lastUsedCounter).Reverse().ToList();  //order the list of cables according to unique last used list counter
    }

    void cancelSelection()
    {
        getSortedHeldList();  //refresh list

        foreach (GameObject cableHolder in allCablesHeldList)  //find selected cable and switch off the selection
        {
            if (cableHolder.GetComponent<CableSettings>().selectedInUI)
            {
                cableHolder.GetComponent<CableSettings>().selectedInUI = false;
            }

            if (cableHolder.GetComponent<CableSettings>().selectedInUILeft)
            {
                cableHolder.GetComponent<CableSettings>().selectedInUILeft = false;
            }

            if (cableHolder.GetComponent<CableSettings>().selectedInUIRight)
            {
                cableHolder.GetComponent<CableSettings>().selectedInUIRight = false;
            }
        }

        refreshCableList();  //update list
    }

    void useUpLeftCable()  //useup specifically a singleUse cable for when its singleUseAndUsed becomes true
    {
        allCablesAvailable = GameObject.FindGameObjectsWithTag("Cable");  //possible cables that can be held

        foreach (GameObject cableHolder in allCablesAvailable)
        {
            if (cableHolder.GetComponent<CableSettings>().heldByPlayer && cableHolder.GetComponent<CableSettings>().leftHand)  
            {
                cableHolder.GetComponent<CableSettings>().singleUseAndUsed = true;  //this cable has beeen used in the world
                                                                                    //this cable in use turns back into a single use unused cable after be replaced in the world
                cableHolder.GetComponent<CableSettings>().leftHand = false;

                cableHolder.GetComponent<MeshRenderer>().enabled = true;  //this cable that was held in the hand is now back in its old spot
                cableHolder.GetComponent<Collider>().enabled = true;
                cableHolder.GetComponent<CableSettings>().meshText.enabled = true;
                cableHolder.GetComponent<CableSettings>().heldByPlayer = false;


                //--------------------------------------
                cableHolder.GetComponent<CableSettings>().lastUsedCounter = nextUsedCounter;  //gets the new counter number, then adds 1 to it for each update
                nextUsedCounter++;

                checkForNewObject = true;

                cableHolder.transform.parent = cableHolder.GetComponent<CableSettings>().originalParent.transform;  //return parent to wherever it came from

                leftSingleUseAndUsed = false;  //return this (reset)

                if (leftToUsed != null)
                {
                    leftToUsed();  //event broadcast - inform the cables script that this cable has connected to something and is now useing its single use function
                }

            }
        }
    }

    void useUpRightCable()  //useup specifically a singleUse cable for when its singleUseAndUsed becomes true
    {
        allCablesAvailable = GameObject.FindGameObjectsWithTag("Cable");  //possible cables that can be held

        foreach (GameObject cableHolder in allCablesAvailable)
        {
            if (cableHolder.GetComponent<CableSettings>().heldByPlayer && cableHolder.GetComponent<CableSettings>().rightHand)
            {
                cableHolder.GetComponent<CableSettings>().singleUseAndUsed = true;  //this cable has beeen used in the world
                                                                                    //this cable in use turns back into a single use unused cable after be replaced in the world
                cableHolder.GetComponent<CableSettings>().rightHand = false;

                cableHolder.GetComponent<MeshRenderer>().enabled = true;  //this cable that was held in the hand is now back in its old spot
                cableHolder.GetComponent<Collider>().enabled = true;
                cableHolder.GetComponent<CableSettings>().meshText.enabled = true;
                cableHolder.GetComponent<CableSettings>().heldByPlayer = false;


                //--------------------------------------
                cableHolder.GetComponent<CableSettings>().lastUsedCounter = nextUsedCounter;  //gets the new counter number, then adds 1 to it for each update
                nextUsedCounter++;

                checkForNewObject = true;

                cableHolder.transform.parent = cableHolder.GetComponent<CableSettings>().originalParent.transform;  //return parent to wherever it came from

                rightSingleUseAndUsed = false;  //return this (reset)

                if (rightToUsed != null)
                {
                    rightToUsed();
                }

            }
        }
    }


    void Update()
    {
        //in CableSettings script, inform this CableLength UI script that another cable has been placed back in it's original location so that the UI can update the list of cables
        //if you place a single Use cable back it will turn back into a single Use cable and appear as such


        //---------------------------------
        if(checkForNewObject)  //checkForNewObject is enablled whenever a cable is picked up or placed back at its original location - list needs to be updated
        {
            checkForNewObject = false;

            refreshCableList();
        }
        //---------------------------------

        if (leftSingleUseAndUsed && leftSingleUse && NewBehaviourScript.leftIsWaiting)  //---------------left single release
        {
            useUpLeftCable();
            leftSingleUseAndUsed = false;



            //select next cable + switch in ==== pretty much the same behaviour as swaping but you dont have to swap, this will take place if you activate single use cable until it uses up
            selectNextCableLeft();
            switchInLeftCable();
            switchCheckLeft = false;

        }


        //******************************************************---------------right 
        if (rightSingleUseAndUsed && rightSingleUse && NewBehaviourScript.rightIsWaiting)
        {
            useUpRightCable();
            rightSingleUseAndUsed = false;



            //select next cable + switch in ==== pretty much the same behaviour as swaping but you dont have to swap, this will take place if you activate single use cable until it uses up
            selectNextCableRight();
            switchInRightCable();
            switchCheckRight = false;

        }
        //******************************************************---------------left
        if (Input.GetKeyDown(KeyboardInputs.cableSwapKeyLeft))
        {
            selectNextCableLeft();
        }
        if (Input.GetKeyDown(KeyboardInputs.cableSwapKeyRight))
        {
            selectNextCableRight();
        }
        if (Input.GetKeyDown(KeyboardInputs.confirmSwapKey) && switchCheckLeft && NewBehaviourScript.leftIsWaiting)
        {
            switchInLeftCable();
            switchCheckLeft = false;
            
        }
        if (Input.GetKeyDown(KeyboardInputs.confirmSwapKey) && switchCheckRight && NewBehaviourScript.rightIsWaiting)
        {
            switchInRightCable();
            switchCheckRight = false;
            
        }
        if (Input.GetKeyDown(KeyboardInputs.cancelSwapKey) )
        {
            if (switchCheckLeft || switchCheckRight)
            {
                cancelSelection();
                switchCheckLeft = false;
                switchCheckRight = false;
            }

        }

        leftCableTight = leftCableTightStatic;
        rightCableTight = rightCableTightStatic;

        leftCableMaxLengthText.text = leftCableMaxLengthStatic.ToString() + "m";
        rightCableMaxLengthText.text = rightCableMaxLengthStatic.ToString() + "m";

        if (NewBehaviourScript.leftIsWaiting)
        {
            leftCurrentLengthText.text = "-";
        }
        else
        {
            leftCurrentLengthText.text = leftCurrentLengthStatic.ToString("0.00") + "m";
        }

        if(NewBehaviourScript.rightIsWaiting)
        {
            rightCurrentLengthText.text = "-";
        }
        else
        {
            rightCurrentLengthText.text = rightCurrentLengthStatic.ToString("0.00") + "m";
        }

        if (leftCableTightStatic)
        {
            leftCableTightText.text = "Tight";
        }
        else
        {
            leftCableTightText.text = "-";
        }


        if (rightCableTightStatic)
        {
            rightCableTightText.text = "Tight";

        }
        else
        {
            rightCableTightText.text = "-";
        }

        if (NewBehaviourScript.leftIsSticking)
        {
            leftCableStuckText.text = "Stuck";
        }
        else
        {
            leftCableStuckText.text = "-";
        }


        if (NewBehaviourScript.rightIsSticking)
        {
            rightCableStuckText.text = "Stuck";

        }
        else
        {
            rightCableStuckText.text = "-";
        }



        if (leftCableLockedStatic)
        {
            leftCableLockedText.text = "Locked";
        }
        else
        {
            leftCableLockedText.text = "-";
        }


        if (rightCableLockedStatic)
        {
            rightCableLockedText.text = "Locked";

        }
        else
        {
            rightCableLockedText.text = "-";
        }




    }
}
