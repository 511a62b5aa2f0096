/*
 * Each time the object is enabled, moves the object named "RigidBodyFPSController" onto the start
 * cube. If a level timing object is assigned, it also publishes that object's level number and
 * last time message to shared statics, marks it as the current level, and reparents it under "Base
 * Scripts".
 */
using UnityEngine;

public class PlayerStartPosition : MonoBehaviour
{
    public GameObject startCube;
    public GameObject levelTimingObject;
    public GameObject baseScripts;
    private void OnEnable()
    {
        baseScripts = GameObject.Find("Base Scripts");
        GameObject.Find("RigidBodyFPSController").transform.position = startCube.transform.position;
        if(levelTimingObject != null)
        {
            LaunchMethodUI.currentLevelIntStatic = levelTimingObject.GetComponent<LevelTimingObject>().levelNumber;
            GameTimer.currentlLevelTimingObject = levelTimingObject;
            GameTimer.timeMessage = levelTimingObject.GetComponent<LevelTimingObject>().lastTimeMessage;
            levelTimingObject.GetComponent<LevelTimingObject>().currentLevel = true;
            // Parenting under the found "Base Scripts" object moves the timing object with that
            // object's transform.
            levelTimingObject.transform.parent = baseScripts.transform;
        }
    }
    private void Start()
    {

    }
}
