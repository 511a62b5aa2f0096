/*
 * Shows the tutorial texts and enables and starts this object's TutorialObjectScript when the
 * player enters, unless all steps are done. On exit it hides and stops them only if all steps are
 * complete, so an unfinished tutorial stays shown after leaving.
 */
using UnityEngine;

public class enableScriptOnEnter : MonoBehaviour
{
    public GameObject tutorialTextsOnScreen;
    
    // Start is called before the first frame update
    void Start()
    {
        // The texts stay hidden until the player first enters.
        tutorialTextsOnScreen.transform.gameObject.SetActive(false);
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player" && !this.GetComponent<TutorialObjectScript>().completedAllSteps )
         {
             tutorialTextsOnScreen.transform.gameObject.SetActive(true);
             GetComponent<TutorialObjectScript>().enabled = true;
             GetComponent<TutorialObjectScript>().runSteps = true;
         }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player" && GetComponent<TutorialObjectScript>().completedAllSteps == true)
        {
           tutorialTextsOnScreen.transform.gameObject.SetActive(false);
            GetComponent<TutorialObjectScript>().enabled = false;
           GetComponent<TutorialObjectScript>().runSteps = false;
        }
    }
}
