/*
 * Labels a confirm button with the confirm key from KeyboardInputs and recolours it every frame:
 * white while LaunchMethodUI.cancelOrConfirmHighlighted is set, gray otherwise. A click, routed to
 * ConfirmSelectionNextUpdate, does not confirm directly but raises a flag on the linked
 * LaunchMethodUI for it to act on in a later update.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Like the cancel button: it looks active when cancelOrConfirmHighlighted is true.
/// </summary>
public class ButtonConfirmSelection : MonoBehaviour
{
    public GameObject LaunchMethodUIObject;

    public Text buttonText;
    public string buttonTextString;

    public Button thisButton;
    public ColorBlock theColor;

    // Start is called before the first frame update
    void Start()
    {
        buttonTextString = "Confirm Selection (" + KeyboardInputs.confirmSwapKey + ")";
        thisButton = GetComponentInChildren<Button>();
        buttonText = GetComponentInChildren<Text>();
        buttonText.text = buttonTextString;
        // ColorBlock is a struct, so edits to this copy only show once it is assigned back to
        // thisButton.colors.
        theColor = GetComponent<Button>().colors;
        theColor.highlightedColor = Color.yellow;
        theColor.normalColor = Color.gray;
        theColor.pressedColor = Color.green;
        thisButton.colors = theColor;
    }



    // Update is called once per frame
    void Update()
    {
        // Only normalColor differs between the branches; the whole block is reassigned each frame
        // so the change takes effect.
        if (LaunchMethodUI.cancelOrConfirmHighlighted == true)
        {
            theColor.highlightedColor = Color.yellow;
            theColor.normalColor = Color.white;
            theColor.pressedColor = Color.green;
            thisButton.colors = theColor;
        }
        else
        {
            theColor.highlightedColor = Color.yellow;
            theColor.normalColor = Color.gray;
            theColor.pressedColor = Color.green;
            thisButton.colors = theColor;
        }

    }




    public void ConfirmSelectionNextUpdate()
    {
        Debug.Log("confirm button clicked yes?");
        if (LaunchMethodUIObject != null)
        {
            // With no LaunchMethodUIObject assigned, the click is logged but has no effect.
            LaunchMethodUIObject.GetComponent<LaunchMethodUI>().confirmSelectionThisUpdate = true;
            Debug.Log("confirm button clicked");
        }
    }

     
}
