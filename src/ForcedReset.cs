/*
 * Reloads the first currently loaded scene, by name, on any frame the cross-platform ResetObject
 * button goes down.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

using UnityStandardAssets.CrossPlatformInput;

[RequireComponent(typeof (GUITexture))]
public class ForcedReset : MonoBehaviour
{
    private void Update()
    { 
    	if (CrossPlatformInputManager.GetButtonDown("ResetObject"))
        {

            SceneManager.LoadScene(SceneManager.GetSceneAt(0).name);
        }
		

    }
}
