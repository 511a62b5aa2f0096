using UnityEngine;


public class destroyCameraWhenNewCameraEnters : MonoBehaviour
{
    static float earliestCameraTime = float.MaxValue;  //this static var will only persist for this session
    float thisCameraStartTime;
    // Start is called before the first frame update
    void Start()
    {
        
        thisCameraStartTime = Time.time;
        if (thisCameraStartTime > earliestCameraTime)  //later times shall be destroyed
        {
            Destroy(gameObject);
        }

        else  //earlier time since updated part
        {
            earliestCameraTime = thisCameraStartTime;
            DontDestroyOnLoad(gameObject);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
