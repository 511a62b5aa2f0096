/*
 * Empty component whose Start and Update do nothing each frame.
 */
using UnityEngine;

public class PlayerPosition : MonoBehaviour
{
    private void Start()
    {
        
    }
    void Update()
    {
    }
}
