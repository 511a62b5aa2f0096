/*
 * Checks a tutorial trigger. Once the player enters it, it lists numbered steps with their keys
 * and marks each step complete when its input happens. On reaching a separate goal it opens its
 * door and later hides its texts. AddTutorial builds the tutorial disabled at x = 10 with three
 * steps and a goal step, a sky marker at height 30 for the look-up input, and a goal trigger at x
 * = 20. MoveTo places the player at a given x and runs two frames so trigger callbacks fire.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TutorialTests : LevelTest
{
    /// <summary>
    /// Set by AddTutorial and read by both tests.
    /// </summary>
    TutorialObjectScript tutorial;

    void AddTutorial()
    {
        Host.Build(() =>
        {
            tutorial = Trigger<TutorialObjectScript>("Tutorial", new Vector3(10f, 1f, 0f));
            // enableScriptOnEnter and the tutorial share one texts object; entering the trigger
            // enables the tutorial.
            tutorial.gameObject.AddComponent<enableScriptOnEnter>().tutorialTextsOnScreen = new GameObject("Tutorial Texts");
            tutorial.tutorialTextsOnScreen = tutorial.GetComponent<enableScriptOnEnter>().tutorialTextsOnScreen;
            tutorial.tutorialTitle = "Basics";
            tutorial.doStepsInOrder = true;
            // Counts steps 1 to 3; the goal is step 5, required through requiresReachingGoal.
            tutorial.stepsToComplete = 3;
            tutorial.step1Text = "Jump";
            tutorial.step1KeyName = "jump";
            tutorial.step2Text = "Reel in";
            tutorial.step2KeyName = "leftWindUpKey";
            tutorial.step2PressOrHold = true;
            tutorial.step3Text = "Look up";
            // Step 3 uses special input 101 instead of a key; looking up at the marker is what
            // completes it.
            tutorial.specialInput3 = true;
            tutorial.specialInput3Number = 101;
            tutorial.requiresReachingGoal = true;
            tutorial.step5Text = "Reach the goal";
            tutorial.completedStep = new Color32(0, 255, 0, 255);
            Host.Placeholders(tutorial);
            // Kept off until the player enters the trigger.
            tutorial.enabled = false;

            Level.Add<MeshRenderer>("Sky Marker", null, new Vector3(10f, 30f, 0f)).gameObject.AddComponent<AreYouLookingAtMe>().up = true;
            Trigger<ReachedGoal>("Tutorial Goal", new Vector3(20f, 1f, 0f)).tutorialObject = tutorial.gameObject;
        });
        Host.Step();
    }

    void MoveTo(float x)
    {
        level.player.transform.position = new Vector3(x, 1f, 0f);
        Host.Step(2);
    }

    [Fact]
    public void Entering_the_tutorial_shows_its_numbered_steps_which_complete_in_order_until_the_door_opens()
    {
        Play();
        AddTutorial();
        Assert.False(tutorial.tutorialTextsOnScreen.activeSelf);
        MoveTo(10f);
        Assert.True(tutorial.enabled);
        Assert.True(tutorial.tutorialTextsOnScreen.activeSelf);
        Assert.Equal("Basics", tutorial.onScreenTitleText.text);
        // Key names are shown as keys: jump as space, leftWindUpKey as q; step 3 has no key, so
        // only its text appears.
        Assert.Equal("1. Jump = space", tutorial.onScreenTextStep1.text);
        Assert.Equal("2. Reel in = q", tutorial.onScreenTextStep2.text);
        Assert.Equal("3. Look up", tutorial.onScreenTextStep3.text);
        Assert.Equal("Reach the goal", tutorial.onScreenTextStep5.text);

        // Steps go in order, so holding q before step 1 is done leaves step 2 open.
        Hold(2, "q");
        Assert.False(tutorial.step2Complete);
        Host.Tap("space");
        Assert.True(tutorial.step1Complete);
        // A finished step is drawn at font size 20 in the completedStep color.
        Assert.Equal(20, tutorial.onScreenTextStep1.fontSize);
        Assert.Equal(tutorial.completedStep, (Color32)tutorial.onScreenTextStep1.color);
        Hold(2, "q");
        Assert.True(tutorial.step2Complete);

        // A pitch of -89 degrees points the camera up at the sky marker.
        level.camera.transform.localRotation = Quaternion.Euler(-89f, 0f, 0f);
        Host.Step(2);
        Assert.True(WhatIsVisibleUpDownLeftRight.upIsVisible);
        Assert.True(tutorial.step3Complete);
        // All three steps are done, but the goal is still required.
        Assert.False(tutorial.completedAllSteps);

        MoveTo(20f);
        Assert.True(tutorial.goalReached);
        Assert.True(tutorial.completedAllSteps);
        Assert.EndsWith("\n Complete!", tutorial.onScreenTitleText.text);
        Assert.False(tutorial.doorBlocker.activeSelf);
        // The texts are still shown after 90 frames and gone by 110.
        Host.Step(90);
        Assert.True(tutorial.tutorialTextsOnScreen.activeSelf);
        Host.Step(20);
        Assert.False(tutorial.tutorialTextsOnScreen.activeSelf);
    }

    [Fact]
    public void Special_inputs_follow_the_hands_and_looking_away_clears_what_is_visible()
    {
        Play();
        AddTutorial();
        tutorial.specialInput1 = true;
        tutorial.specialInput1Number = 151;
        // Order is off and step 1 now needs special input 151, so space no longer completes it but
        // a left click does.
        tutorial.doStepsInOrder = false;
        MoveTo(10f);
        Host.Tap("space");
        Assert.False(tutorial.step1Complete);
        Host.Tap("mouse0");
        Host.Step();
        Assert.True(tutorial.step1Complete);
        // Without ordering, the step numbers are dropped from the text.
        Assert.Equal("Jump = space", tutorial.onScreenTextStep1.text);

        level.camera.transform.localRotation = Quaternion.Euler(-89f, 0f, 0f);
        Host.Step();
        Assert.True(WhatIsVisibleUpDownLeftRight.upIsVisible);
        // Looking level again clears upIsVisible on the next frame.
        level.camera.transform.localRotation = Quaternion.identity;
        Host.Step();
        Assert.False(WhatIsVisibleUpDownLeftRight.upIsVisible);
    }
}
