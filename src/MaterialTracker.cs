using UnityEngine;

public class MaterialTracker : MonoBehaviour
{

    public int MaterialNumber;
    public static int MaterialNumberStatic;
    // Start is called before the first frame update
    void Start()
    {
        MaterialNumberStatic = MaterialNumber;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
