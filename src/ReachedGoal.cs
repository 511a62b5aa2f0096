using UnityEngine;

public class ReachedGoal : MonoBehaviour
{
    public GameObject tutorialObject;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            tutorialObject.GetComponent<TutorialObjectScript>().goalReached = true;
        }
    }
}
