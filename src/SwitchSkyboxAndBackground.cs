/*
 * Switches between two skyboxes on a key and shows or hides every object carrying
 * TurnOffWithBlueSky along with them. Start collects those objects once, so objects that appear
 * later are never toggled, and then begins on the blue sky with the objects hidden. toBlueSky and
 * toSpaceSky keep blueOrSpace in step with the current skybox, and Update reads it to pick the
 * other skybox.
 */
using System.Collections.Generic;
using UnityEngine;

public class SwitchSkyboxAndBackground : MonoBehaviour
{
    public Material blueSkyBox;
    public Material spaceSkyBox;
    public bool blueOrSpace;
    public List<GameObject> gameObjects;

    void Start()
    {

        TurnOffWithBlueSky[] array2 = Object.FindObjectsOfType(typeof(TurnOffWithBlueSky)) as TurnOffWithBlueSky[];
        Debug.Log("Found " + array2.Length + " instances");
        foreach (TurnOffWithBlueSky single in array2)
        {
            // Objects already inactive at Start are left out, so neither switch ever touches them.
            if (single.gameObject.activeSelf)
            {
                Debug.Log(single.gameObject.name);
                gameObjects.Add(single.gameObject);
            }
        }

        toBlueSky();
        blueOrSpace = true;
    }
    void Update()
    {
        if (Input.GetKeyDown(KeyboardInputs.switchBlueAndSpaceSky))
        {
            if (blueOrSpace)
            {
                toSpaceSky();
            }
            else
            {
                toBlueSky();
            }
        }
    }
    public void toBlueSky()
    {
        blueOrSpace = true;
        RenderSettings.skybox = blueSkyBox;
        foreach (GameObject gObj in gameObjects)
        {
            gObj.SetActive(false);
        }
    }
    public void toSpaceSky()
    {
        blueOrSpace = false;
        RenderSettings.skybox = spaceSkyBox;
        foreach (GameObject gObj in gameObjects)
        {
            gObj.SetActive(true);
        }
    }
}
