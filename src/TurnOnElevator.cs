/*
 * When a collider on layer 9 enters, marks the child StartElevator or StartMineCart as activated,
 * whichever the elevator and minecart flags select, and writes "Up" to four assigned labels.
 * Leaving the trigger does the same for any collider.
 */
using UnityEngine;
using TMPro;

public class TurnOnElevator : MonoBehaviour
{
    StartElevator startElevator;
    StartMineCart startMineCart;
    public bool elevator = false;
    public bool minecart = false;
    public TextMeshPro elevatorOnText1;
    public TextMeshPro elevatorOnText2;
    public TextMeshPro elevatorOnText3;
    public TextMeshPro elevatorOnText4;
    public string textToChange;

    void Start()
    {
        // The child components are looked up only for flags that are set. The trigger handlers
        // touch each one only behind the same flag, so an unselected one can stay null.
        if (elevator)
        {
            startElevator = GetComponentInChildren<StartElevator>();
        }
        if (minecart)
        {
            startMineCart = GetComponentInChildren<StartMineCart>();
        }
    }

    /// <summary>
    /// All four labels must be assigned, because each one is written in turn.
    /// </summary>
    void ChangeTextFourTimes()
    {
        elevatorOnText1.text = textToChange;
        elevatorOnText2.text = textToChange;
        elevatorOnText3.text = textToChange;
        elevatorOnText4.text = textToChange;
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == 9) // ==9 means player
        {
            if (elevator)
            {
                startElevator.activated = true;
                textToChange = "Up";
                ChangeTextFourTimes();
            }
            if (minecart)
            {
                startMineCart.activated = true;
                textToChange = "Up";
                ChangeTextFourTimes();
            }
        }
    }
    void OnTriggerExit(Collider other)
    {
        if (elevator)
        {
            startElevator.activated = true;
            textToChange = "Up";
            ChangeTextFourTimes();
        }
        if (minecart)
        {
            startMineCart.activated = true;
            textToChange = "Up";
            ChangeTextFourTimes();
        }
    }
}
