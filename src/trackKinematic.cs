using UnityEngine;

public class trackKinematic : MonoBehaviour
{
    public Rigidbody thisRB;
    public float timeOfLastSwitch = 0f;
    public float timeSinceSwitch = 0f;
    public bool isKinematic;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (thisRB.isKinematic != isKinematic)
        {
            timeOfLastSwitch = Time.time;
            isKinematic = thisRB.isKinematic;
        }

        timeSinceSwitch = Time.time - timeOfLastSwitch;


    }
}
