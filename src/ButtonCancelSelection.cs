using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the cancel key on the button and highlights it when cancelOrConfirmHighlighted is true.
/// The confirm button uses the same state, so both light together while a selection is pending.
/// </summary>
public class ButtonCancelSelection : MonoBehaviour
{
    public GameObject LaunchMethodUIObject;

    public Text buttonText;
    public string buttonTextString;

    public Button thisButton;
    public ColorBlock theColor;

    
    // Start is called before the first frame update
    void Start()
    {
        buttonTextString = "Cancel Selection (" + KeyboardInputs.cancelSwapKey + ")";
        thisButton = GetComponentInChildren<Button>();
        buttonText = GetComponentInChildren<Text>();
        buttonText.text = buttonTextString;
        // ColorBlock is a struct, so every change must be assigned back to colors to take effect.
        theColor = GetComponent<Button>().colors;
        theColor.highlightedColor = Color.yellow;
        theColor.normalColor = Color.gray;
        theColor.pressedColor = Color.green;
        thisButton.colors = theColor;
    }

    // Update is called once per frame
    void Update()
    {
        // Colours are reapplied every frame, so any change made elsewhere to this button's colours
        // is overwritten.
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

    

    /// <summary>
    /// This only raises a flag on LaunchMethodUI; nothing is cancelled here.
    /// </summary>
    public void CancelSelectionNextUpdate()
    {
        if (LaunchMethodUIObject != null)
        {
            LaunchMethodUIObject.GetComponent<LaunchMethodUI>().cancelSelectionThisUpdate = true;
            Debug.Log("cancel button clicked");
        }
    }

     
}
