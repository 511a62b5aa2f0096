/*
 * Each frame, copies activated into the Animator's activated bool.
 */
using UnityEngine;

public class StartMineCart : MonoBehaviour
{
    public bool activated = false;

    void Update()
    {
        GetComponent<Animator>().SetBool("activated", activated);
    }
}
