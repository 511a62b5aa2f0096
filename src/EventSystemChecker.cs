using UnityEngine;
using UnityEngine.EventSystems;

//
// Put this script on every UI object (or on the object parent of the object hierarchy)
// where this script can't find an event system it will create one.
//
public class EventSystemChecker : MonoBehaviour
{
    /// <summary>
    /// This runs in Awake so an EventSystem exists before any Start that might need it.
    /// </summary>
    void Awake()
    {
        // Create an event system if there isn't one already in the scene...
        if (!FindObjectOfType<EventSystem>())
        {
            var eventSystemObject = new GameObject("EventSystem");

            eventSystemObject.AddComponent<EventSystem>();
            // Forces the module on even where the platform would not otherwise activate it.
            eventSystemObject.AddComponent<StandaloneInputModule>().forceModuleActive = true;
        }
    }
}
