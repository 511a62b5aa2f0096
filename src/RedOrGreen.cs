using UnityEngine;

public class RedOrGreen : MonoBehaviour
{
    public GameObject greenLight;
    public GameObject redLight;
    public bool greenOrRed;
    public bool switchCheck;
    // Start is called before the first frame update
    void Start()
    {
        switchCheck = true;
    }

    // Update is called once per frame
    void Update()
    {
        if(switchCheck)
        {
             if(greenOrRed)
            {
                greenLight.SetActive(true);
                redLight.SetActive(false);
                switchCheck = false;
            }
             else
            {
                 greenLight.SetActive(false);
                 redLight.SetActive(true);
                 switchCheck = false;
             }
        }
    }
}
