/*
 * Labels a button with the mouse selector key and, when clicked, asks the linked LaunchMethodUI to
 * turn off its mouse selector on its next update.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonLeaveSelectionScreen : MonoBehaviour
{
    public GameObject LaunchMethodUI;

    public Text buttonText;
    public string buttonTextString;

    // Start is called before the first frame update
    void Start()
    {
        buttonTextString = "Leave Selection Screen (" + KeyboardInputs.mouseSelector + ")";
        buttonText = GetComponentInChildren<Text>();
        buttonText.text = buttonTextString;
    }


    public void LeaveSelectionNextUpdate()
    {
        // Nothing happens if no LaunchMethodUI object is assigned.
        if (LaunchMethodUI != null)
        {
            LaunchMethodUI.GetComponent<LaunchMethodUI>().deactivateMouseSelectorNextUpdate = true;
            Debug.Log("leave selection button clicked");
        }
    }
}
