/*
 * Cycles through the objects array, keeping exactly one active, and shows the active object's name
 * in the text.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CameraSwitch : MonoBehaviour
{
    public GameObject[] objects;
    public Text text;
    int m_CurrentActiveObject;

    void OnEnable()
    {
        text.text = objects[m_CurrentActiveObject].name;        
    }

    public void NextCamera()
    {
        // Wraps to the first object after the last: with three objects, index 2 goes to 0.
        int nextActiveObject = m_CurrentActiveObject + 1 >= objects.Length ? 0 : m_CurrentActiveObject + 1;

        for (int i = 0; i < objects.Length; i++)
        {
            // Every object is set, so any object turned on elsewhere is switched off here.
            objects[i].SetActive(i == nextActiveObject);
        }

        m_CurrentActiveObject = nextActiveObject;
        text.text = objects[m_CurrentActiveObject].name;
    }
}
