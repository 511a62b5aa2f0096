/*
 * Toggles a help overlay on each press of KeyboardInputs.helpKey, keeping helpShowing in step with
 * the overlay's active state. The overlay is hidden at start.
 */
using UnityEngine;

public class HelpOverlayUI : MonoBehaviour
{

    public bool helpShowing;
    public GameObject helpOverlayGameObject;

    void Start()
    {
        helpShowing = false;
        helpOverlayGameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {

        // GetKeyDown fires once per press, so holding the key does not make the overlay flicker.
        if (Input.GetKeyDown(KeyboardInputs.helpKey))
        {
            if (helpShowing == true)
            {
                helpShowing = false;
                helpOverlayGameObject.SetActive(false);
            }
            else
            {
                helpShowing = true;
                helpOverlayGameObject.SetActive(true);
            }        
        }
    }
}
