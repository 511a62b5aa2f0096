using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneAndURLLoader : MonoBehaviour
{
    PauseMenu m_PauseMenu;

    /// <summary>
    /// A PauseMenu must exist on this object or a child, or SceneLoad fails.
    /// </summary>
    void Awake()
    {
        m_PauseMenu = GetComponentInChildren<PauseMenu>();
    }

    public void SceneLoad(string sceneName)
    {
        //Load the desired scene when the menu item is clicked
        m_PauseMenu.MenuOff();
        // The scene name must be in the build settings for LoadScene to find it.
        SceneManager.LoadScene(sceneName);
    }

    public void LoadURL(string url)
    {
        //Open the URL from the GameObject's Button component
        Application.OpenURL(url);
    }
}
