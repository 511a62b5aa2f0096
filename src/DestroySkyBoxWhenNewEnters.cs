using UnityEngine;


public class DestroySkyBoxWhenNewEnters : MonoBehaviour
{
    static float earliestSkyboxTime = float.MaxValue;  //this static var will only persist for this session
    float thisSkyboxStartTime;
    // Start is called before the first frame update
    void Start()
    {
        
        thisSkyboxStartTime = Time.time;
        if (thisSkyboxStartTime > earliestSkyboxTime)  //later times shall be destroyed
        {
            Destroy(gameObject);
        }

        else  //earlier time since updated part
        {
            earliestSkyboxTime = thisSkyboxStartTime;
            DontDestroyOnLoad(gameObject);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
