/*
 * Turns a click on a selector button into a pending selection on LaunchMethodUI for the launcher
 * or cable object it is attached to. The button's GameObject name must be a whole number; it is
 * sent as selectNextFromMouseClickInt, or 1000 is sent when the object is already selected for
 * that hand. Separate flags record the hand and whether the object is a cable or a launcher. The
 * name is parsed again every frame, so renaming the button at runtime changes the number sent.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonSelectsCurrentObject : MonoBehaviour
{
    public GameObject currentAttachedObject;
    public GameObject LaunchMethodUI;

    public string thisNumber;
    public int thisNumberInt;



    // Start is called before the first frame update
    void Start()
    {
        thisNumber = gameObject.name;
        // int.Parse throws a FormatException for a name that is not a whole number, such as
        // "Button (1)".
        thisNumberInt = int.Parse(thisNumber);        
    }

    private void Update()
    {
        // Re-reading the name each frame keeps thisNumberInt matched to the current name.
        thisNumber = gameObject.name;
        thisNumberInt = int.Parse(thisNumber);
    }

    public void SelectCurrentAttachedObject()
    {

        // Without an attached object, a click does nothing.
        if (currentAttachedObject != null)
        {
            // A left-only object fills the left-hand fields and a right-only one fills the
            // right-hand fields. An object with both flags set runs both blocks, and the right
            // block's number wins because it is written second.
            if (currentAttachedObject.GetComponent<LauncherSettings>().leftHandOnly == true)
            {
                Debug.Log("selector button clicked on left only");
                Debug.Log(thisNumber);
                
                if (currentAttachedObject.GetComponent<LauncherSettings>().selectedInUILeft == false)
                {
                    LaunchMethodUI.GetComponent<LaunchMethodUI>().selectNextFromMouseClickInt = thisNumberInt;
                }
                else
                {
                    // 1000 is sent instead of the button's number when the object is already
                    // selected on the left.
                    LaunchMethodUI.GetComponent<LaunchMethodUI>().selectNextFromMouseClickInt = 1000;
                }

                // The cable and launcher checks are separate, so an object marked as both raises
                // both flags.
                if (currentAttachedObject.GetComponent<LauncherSettings>().isCable == true)
                {
                    LaunchMethodUI.GetComponent<LaunchMethodUI>().selectNextFromMouseClickLeftCable = true;
                }
                if (currentAttachedObject.GetComponent<LauncherSettings>().isLauncher == true)
                {
                    LaunchMethodUI.GetComponent<LaunchMethodUI>().selectNextFromMouseClickLeftLauncher = true;
                }
            }
            if (currentAttachedObject.GetComponent<LauncherSettings>().rightHandOnly == true)
            {
                Debug.Log("selector button clicked on right only");
                Debug.Log(thisNumber);
                
                if (currentAttachedObject.GetComponent<LauncherSettings>().selectedInUIRight == false)
                {
                    LaunchMethodUI.GetComponent<LaunchMethodUI>().selectNextFromMouseClickInt = thisNumberInt;
                }
                else
                {
                    LaunchMethodUI.GetComponent<LaunchMethodUI>().selectNextFromMouseClickInt = 1000;
                }
                if (currentAttachedObject.GetComponent<LauncherSettings>().isCable == true)
                {
                    LaunchMethodUI.GetComponent<LaunchMethodUI>().selectNextFromMouseClickRightCable = true;
                }
                if (currentAttachedObject.GetComponent<LauncherSettings>().isLauncher == true)
                {
                    LaunchMethodUI.GetComponent<LaunchMethodUI>().selectNextFromMouseClickRightLauncher = true;
                }
            }
        }
        
    }
    




    

     
}
