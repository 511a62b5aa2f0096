/*
 * Runs the level stopwatch and shows elapsed time, teleport count and checkpoint text on UI Text
 * fields. StartTimer only raises a flag, and the next Update records the start time and sets the
 * static timerRunning. Update also reads the completion state from the static
 * currentlLevelTimingObject, which must be assigned before the first frame. PauseTimer stops the
 * run, writes first, latest and best times to that object's LevelTimingObject and builds a result
 * message. Many fields are static so other scripts can read or reset them.
 */
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public class GameTimer : MonoBehaviour
{
    public Text onScreenTimer;
    public Text teleportCounter;

    public Text checkpointTextBlockText;
    public Text checkpointTimesText;
    public Text checkpointTeleportsText;
    public Text checkpointNamesText;
    public Text currentCheckpoint;

    public static string checkpointTextBlock;
    public string checkpointTimes;
    public string checkpointTeleports;
    public string checkpointNames;

    public static string numberToDisplay;

    public float timeOnStartUp;
    public float timerBegins;
    public float timeOfLastCheckpoint;
    public static float currentTime;

    public static float timeFirstStatic;
    public static float timeLatestStatic;
    public static float timeBestStatic;
    public static float timeCurrentStatic;

    public bool timerFinshed;
    public bool timerStart;
    public static bool timerRunning;

    public static int teleportCount;
    public int teleportsBetweenCheckpoints;
    public int teleportCountSinceLastTeleport;

    public static bool updateCheckpointTimeAndTeleportations;
    public static string updateCheckpointText;
    public string thisNewText;

    public static string timeMessage;

    public static bool currentLevelCompleted;

    public static GameObject currentlLevelTimingObject;

    /// <summary>
    /// All three checkpoint strings are empty here, so the three list texts start blank. The timer
    /// text turns yellow until a run starts.
    /// </summary>
    void Start()
    {
        timeOnStartUp = Time.time;
        currentTime = 0f;
        onScreenTimer.color = Color.yellow;
        teleportCounter.text = "0";
        checkpointTextBlock = "";
        checkpointTextBlockText.text = checkpointTextBlock;
        checkpointNames = "";
        checkpointTeleports = "";
        checkpointTimes = "";
        checkpointNamesText.text = checkpointNames;
        checkpointTimesText.text = checkpointNames;
        checkpointTeleportsText.text= checkpointNames;
    }

    /// <summary>
    /// Formats seconds as mm:ss plus two decimals after rounding to hundredths. For example, 75.456
    /// rounds to 75.46, giving "01", "15" and ".46", which makes "01:15.46". A value of 60 gives
    /// fraction "0", which becomes "." and is padded to "01:00.00".
    /// </summary>
    public string getDisplayTimeFromFloat(float timeFloat)
    {
        if (timeFloat > 0)
        {
            timeFloat = Mathf.Round(timeFloat * 100f) / 100f;
            string min = ((int)timeFloat / 60).ToString("00");
            string sec = ((int)timeFloat % 60).ToString("00");
            string fraction = ".000";
            // The invariant culture always uses '.' as the decimal separator, so the IndexOf
            // search below works in any locale.
            fraction = (timeFloat % 1).ToString("0.##", CultureInfo.InvariantCulture);
            if (fraction.IndexOf(".") >= 0)
            {
                fraction = fraction.Substring(fraction.IndexOf("."));
            }
            else
            {
                fraction = ".";
            }
            // This pads one-digit fractions, so ".5" becomes ".50".
            while (fraction.Length < 3)
            {
                fraction += "0";
            }
            return (min + ":" + sec + fraction);
        }
        // Zero or negative times are shown without a fraction part.
        return "00:00";
    }

    // Update is called once per frame
    void Update()
    {
        // timerStart is a one-shot request. It is cleared here so the start time is taken only
        // once.
        if (timerStart) {
            timerStart = false;
            timerBegins = Time.time;
            timerRunning = true;
        }

        if (timerRunning)
        {
            // Elapsed time is measured from timerBegins and copied to the level object and to the
            // static field every frame while running.
            currentTime = Time.time - timerBegins;
            currentlLevelTimingObject.GetComponent<LevelTimingObject>().timeCurrent = currentTime;
            timeCurrentStatic = currentTime;
        }

        // The checkpoint label is copied each frame from the static string that GoToLastCheckPoint
        // exposes.
        currentCheckpoint.text = GoToLastCheckPoint.numberToDisplay;

        // This dereferences the static level object every frame, even when no run is active.
        currentLevelCompleted = currentlLevelTimingObject.GetComponent<LevelTimingObject>().completedLevel;
        onScreenTimer.text = getDisplayTimeFromFloat(currentTime);

        // A negative count is clamped to zero. After that the next test always holds.
        if (teleportCount < 0)
        {
            teleportCount = 0;
        }

        if (teleportCount >= 0)
        {
            teleportCounter.text = teleportCount.ToString();
            // This counts teleports since the last checkpoint. With a count of 7 and a snapshot of
            // 4, it gives 3.
            teleportsBetweenCheckpoints = (teleportCount - teleportCountSinceLastTeleport);
        }

        // Another script sets the static flag. It is consumed once here: the names text is
        // replaced rather than appended, and the teleport count and time are snapshotted.
        if (updateCheckpointTimeAndTeleportations)
        {
            checkpointNamesText.text = updateCheckpointText + "\n";
            updateCheckpointTimeAndTeleportations = false;

            teleportCountSinceLastTeleport = teleportCount;
            timeOfLastCheckpoint = Time.time;
        }

    }

    public void StartTimer() {

        // Calls made while a run is active are ignored, so a second StartTimer cannot restart the
        // clock.
        if(timerRunning == false)
        {
            timerStart = true;
            onScreenTimer.color = Color.white;
            timeOfLastCheckpoint = Time.time;
        }
    }

    public void PauseTimer()
    {
        if (timerRunning)
        {
            timerRunning = false;
            timeMessage = "You can do better.";

            // A stored first time of 1 second or less counts as no earlier run. The first finish
            // seeds both first and best, so the strict comparison below fails and "Well Done!"
            // stays.
            if (currentlLevelTimingObject.GetComponent<LevelTimingObject>().timeFirst <= 1f)
            {
                currentlLevelTimingObject.GetComponent<LevelTimingObject>().timeFirst = currentTime;
                currentlLevelTimingObject.GetComponent<LevelTimingObject>().timeBest = currentTime;
                timeMessage = "Well Done!";            
            }

            currentlLevelTimingObject.GetComponent<LevelTimingObject>().timeLatest = currentTime;
            // The message shows the margin. A best of 80 and a current time of 75 give "New best
            // time by 00:05.00".
            if (currentTime < currentlLevelTimingObject.GetComponent<LevelTimingObject>().timeBest)
            {
                timeMessage = "New best time by " + getDisplayTimeFromFloat(currentlLevelTimingObject.GetComponent<LevelTimingObject>().timeBest-currentTime);
                currentlLevelTimingObject.GetComponent<LevelTimingObject>().timeBest = currentTime;
            }

            currentlLevelTimingObject.GetComponent<LevelTimingObject>().completedLevel = true;

            // These copies let other scripts read the results without the level object.
            timeFirstStatic = currentlLevelTimingObject.GetComponent<LevelTimingObject>().timeFirst;
            timeLatestStatic = currentlLevelTimingObject.GetComponent<LevelTimingObject>().timeLatest;
            timeBestStatic = currentlLevelTimingObject.GetComponent<LevelTimingObject>().timeBest;

            currentlLevelTimingObject.GetComponent<LevelTimingObject>().lastTimeMessage = timeMessage;
            timeCurrentStatic = 0f;
        }
    }

    /// <summary>
    /// GoToLastCheckPoint invokes this by name through SendMessage to clear the checkpoint lists on
    /// a level reset.
    /// </summary>
    public void deleteListOfCheckpoints ()
    {
        checkpointNamesText.text = "";
        checkpointTimesText.text = "";
        checkpointTeleportsText.text= ""; 
    }


}
