using UnityEngine;


public class destroyUIWhenNewCameraEnters : MonoBehaviour
{
    static float earliestUITime = float.MaxValue;  //this static var will only persist for this session
    float thisUIStartTime;
    // Start is called before the first frame update
    void Start()
    {
        
        thisUIStartTime = Time.time;
        if (thisUIStartTime > earliestUITime)  //later times shall be destroyed
        {
            Destroy(gameObject);
        }

        else  //earlier time since updated part
        {
            earliestUITime = thisUIStartTime;
            DontDestroyOnLoad(gameObject);
        }
    }
}
