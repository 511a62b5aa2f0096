/*
 * Rebuilds a five-line readout every frame from GameTimer's current, latest, best and first times
 * plus its message. Each time is formatted with getDisplayTimeFromFloat.
 */
using UnityEngine;
using TMPro;

public class TimingScreen : MonoBehaviour
{
    public TextMeshPro timingScreenText;
    public string screenText;

    public string getDisplayTimeFromFloat(float timeFloat)
    {
        // Zero or negative times show as 00:00, with no hundredths.
        if (timeFloat > 0)
        {
            // The time is rounded to hundredths first. For example, 75.456 becomes 75.46, which
            // gives minutes 01, seconds 15 and the fraction .46, so the result is 01:15.46.
            timeFloat = Mathf.Round(timeFloat * 100f) / 100f;
            string min = ((int)timeFloat / 60).ToString("00");
            string sec = ((int)timeFloat % 60).ToString("00");
            string remainder = (timeFloat %1).ToString("0.##", System.Globalization.CultureInfo.InvariantCulture);
            int dotIndex = remainder.IndexOf(".", System.StringComparison.Ordinal);
            // A whole-number fraction formats with no dot, so it falls back to "." and is then
            // padded. For example, 75.5 gives .5 and then .50, and 75.0 gives .00.
            remainder = dotIndex >= 0 ? remainder.Substring(dotIndex) : ".";
            while (remainder.Length < 3)
            {
                remainder += "0";
            }
            return min + ":" + sec + remainder;
        }
        return "00:00";
    }
    void Update()
    {
        screenText = "";
        screenText += (getDisplayTimeFromFloat(GameTimer.timeCurrentStatic)+"\n");
        screenText += (getDisplayTimeFromFloat(GameTimer.timeLatestStatic) + "\n");
        screenText += (getDisplayTimeFromFloat(GameTimer.timeBestStatic) + "\n");
        screenText += (getDisplayTimeFromFloat(GameTimer.timeFirstStatic) + "\n");
        screenText += GameTimer.timeMessage;
        timingScreenText.text = screenText;
    }
}
