using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadNextScene : MonoBehaviour
{

    public string nextSceneName;
    public GameObject currentlLevelTimingObject;


    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.layer == 9 && NewBehaviourScript.leftIsWaiting == true && NewBehaviourScript.rightIsWaiting == true)
        {
            currentlLevelTimingObject.GetComponent<LevelTimingObject>().currentLevel = false;
            currentlLevelTimingObject.GetComponent<LevelTimingObject>().previousLevel = true;
            GoToLastCheckPoint.lastCheckpointOrderNumber = 0;
            StartCoroutine(LoadYourAsyncScene());
        }
    }



     IEnumerator LoadYourAsyncScene()
    {
        // The Application loads the Scene in the background as the current Scene runs.
        // This is particularly good for creating loading screens.

        AsyncOperation asyncLoad = SceneManager.LoadSceneAsync(nextSceneName);

        // Wait until the asynchronous scene fully loads
        while (!asyncLoad.isDone)
        {
            yield return null;
        }
    }




}
