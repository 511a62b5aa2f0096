/*
 * A trigger zone that becomes the player's respawn point when the player enters it, if its order
 * number is not below the last one recorded. It writes its position, order and text into
 * GoToLastCheckPoint's static fields, and a reporting checkpoint with a strictly higher number
 * also flags GameTimer to log a time.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class OneCheckPoint : MonoBehaviour
{
    public Checkpoints cp;
    public int checkpointOrderNumber;
    public string displayText;
    public TextMeshPro meshText1;
    public delegate void UpDateGoToLastText();
    public static event UpDateGoToLastText OnTriggered;
    public bool reportTimeAndTeleportations;
    public bool alreadyReported;

    private void Start()
    {
        gameObject.layer = 2; // Ignore Raycast required for crosshair not to get stuck
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            Debug.Log("checkpointOrderNumber");
            Debug.Log(checkpointOrderNumber);
            Debug.Log("lastCheckpointOrderNumber");
            Debug.Log(GoToLastCheckPoint.lastCheckpointOrderNumber);
            // Example: with last = 3, entering 2 changes nothing, re-entering 3 refreshes the
            // respawn data without a report, and entering 5 updates and reports.
            if (checkpointOrderNumber >= GoToLastCheckPoint.lastCheckpointOrderNumber)
            {
                if (reportTimeAndTeleportations && checkpointOrderNumber > GoToLastCheckPoint.lastCheckpointOrderNumber) {
                    GameTimer.updateCheckpointTimeAndTeleportations = true;
                    GameTimer.updateCheckpointText = displayText;
                }
                GoToLastCheckPoint.lastCheckpointOrderNumber = checkpointOrderNumber;
                GoToLastCheckPoint.lastCheckpointPositionStatic = transform.position;
                GoToLastCheckPoint.numberToDisplay = displayText;
            }


            // Raised on every player entry, even when the order check rejected it.
            if (OnTriggered != null) OnTriggered();
        }
    }
}
