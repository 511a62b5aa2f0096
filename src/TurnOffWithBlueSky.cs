using UnityEngine;

public class TurnOffWithBlueSky : MonoBehaviour
{
    //Used for all the objects that only exist on the night sky level (targets, grind walls and the 2 lifts).
}
