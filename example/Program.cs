using System;
using UnityEngine;

/// <summary>
/// Plays the Unity player's part for one small level: reads one line a frame from standard input
/// (the keys held in that frame by their Unity names, mouse0 and mouse1 for the buttons), steps
/// the frame and prints the HUD.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Host.Quiet = Environment.GetEnvironmentVariable("VERBOSE") == null;
        Level level = null;
        Host.RegisterScene("Level", () => level = Level.Build());
        Host.LoadScene("Level");
        LaunchMethodUI hud = level.launchMethodUI;
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Host.SetInput(line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries));
            Host.Step();
            Console.WriteLine("frame " + Time.frameCount
                + " | left " + hud.leftCableNameText.text + " " + hud.leftCableMaxLengthText.text + " " + hud.leftCurrentLengthText.text
                + " " + hud.leftCableTightText.text + " " + hud.leftCableStuckText.text + " " + hud.leftCableLockedText.text
                + " | right " + hud.rightCableNameText.text + " " + hud.rightCableMaxLengthText.text + " " + hud.rightCurrentLengthText.text
                + " " + hud.rightCableTightText.text + " " + hud.rightCableStuckText.text + " " + hud.rightCableLockedText.text
                + " | " + (PauseMenuCanvas.GameIsPaused ? "paused: " + level.pauseMenu.continueText.text : "playing")
                + (level.pauseMenu.paused.text.Length > 0 ? " (" + level.pauseMenu.paused.text + ")" : "")
                + " | help " + (level.helpOverlay.activeSelf ? "shown" : "hidden"));
        }
    }
}
