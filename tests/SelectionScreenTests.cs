/*
 * Checks the in-level selection screen: tab frees and relocks the cursor, list buttons pick an
 * item for a hand, and the confirm, cancel and leave buttons apply their effects only on a later
 * frame. Each test starts the level with Play. It then drives taps and frames through Host and
 * reads both static flags (on LaunchMethodUI, KeyboardInputs and NewBehaviourScript) and the
 * level's UI objects. SelectionButton builds the extra buttons during scene building so their
 * scripts start like any scene object.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SelectionScreenTests : LevelTest
{
    /// <summary>
    /// Builds a GameObject with a Button, a Text added under its transform, and the script T, all
    /// inside Host.Build. The script is captured from the callback and returned to the caller.
    /// </summary>
    T SelectionButton<T>(string name) where T : MonoBehaviour
    {
        // Stays null until the Build callback runs, so the returned value is the one set there.
        T script = null;
        Host.Build(() =>
        {
            GameObject button = new GameObject(name);
            button.AddComponent<Button>();
            Level.Add<Text>("Text", button.transform);
            script = button.AddComponent<T>();
        });
        return script;
    }

    [Fact]
    public void Tab_frees_the_cursor_for_the_selection_screen_and_tab_again_locks_it()
    {
        Play();
        Host.Tap("tab");
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        Assert.True(Cursor.visible);
        Assert.False(level.controller.enabled);
        Assert.False(KeyboardInputs.mouseClicksInGameAllowed);
        Assert.True(level.launchMethodUI.unlockedMouseOnly.activeSelf);
        Assert.False(level.launchMethodUI.lockedMouseOnly.activeSelf);

        // With the cursor freed, a left click is not allowed in game, so the left hand is expected
        // to stay waiting.
        Host.Tap("mouse0");
        Assert.True(NewBehaviourScript.leftIsWaiting);

        Host.Tap("tab");
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        Assert.False(Cursor.visible);
        Assert.True(KeyboardInputs.mouseClicksInGameAllowed);
        Assert.False(level.launchMethodUI.unlockedMouseOnly.activeSelf);
        // Cursor state changes on the tap itself, but the controller is expected back on only
        // after one more frame.
        Host.Step();
        Assert.True(level.controller.enabled);
    }

    [Fact]
    public void Clicking_a_list_button_selects_its_item_for_its_hand_and_confirm_switches_it_in_next_frame()
    {
        Play();
        LauncherSettings leftRope = Pickup("Left Rope", false, 12f, leftHandOnly: true);
        ButtonConfirmSelection confirm = SelectionButton<ButtonConfirmSelection>("Confirm");
        confirm.LaunchMethodUIObject = level.launcherUI;
        Host.Step();
        // Before anything is selected, confirm shows gray.
        Assert.Equal(Color.gray, confirm.thisButton.colors.normalColor);

        // With only the left-hand rope picked up, list entry 1 is expected to select it for the
        // left hand.
        GameObject.Find("Cable List New/1").GetComponent<ButtonSelectsCurrentObject>().SelectCurrentAttachedObject();
        Host.Step(2);
        Assert.True(leftRope.selectedInUILeft);
        Assert.True(LaunchMethodUI.cancelOrConfirmHighlighted);
        Assert.Equal(Color.white, confirm.thisButton.colors.normalColor);

        // Confirm only queues the switch: the left maximum length stays at its previous 10 until
        // the next step sets the rope's 12.
        confirm.ConfirmSelectionNextUpdate();
        Assert.Equal(10f, LaunchMethodUI.leftCableMaxLengthStatic);
        Host.Step();
        Assert.Equal(12f, LaunchMethodUI.leftCableMaxLengthStatic);
        Assert.Equal("Left Left Rope", level.launchMethodUI.leftCableNameText.text);
    }

    [Fact]
    public void A_list_button_without_an_item_selects_nothing()
    {
        Play();
        Host.Step();
        // No item was picked up in this test, so entry 1 has nothing attached.
        GameObject.Find("Cable List New/1").GetComponent<ButtonSelectsCurrentObject>().SelectCurrentAttachedObject();
        Host.Step(2);
        Assert.False(LaunchMethodUI.cancelOrConfirmHighlighted);
        // The queued mouse-click selection stays at 0, so nothing waits to be applied.
        Assert.Equal(0, level.launchMethodUI.selectNextFromMouseClickInt);
    }

    [Fact]
    public void The_cancel_and_leave_buttons_act_on_the_next_frame()
    {
        Play();
        LauncherSettings longRope = Pickup("Long Rope", false, 15f);
        ButtonCancelSelection cancel = SelectionButton<ButtonCancelSelection>("Cancel");
        cancel.LaunchMethodUIObject = level.launcherUI;
        ButtonLeaveSelectionScreen leave = SelectionButton<ButtonLeaveSelectionScreen>("Leave");
        leave.LaunchMethodUI = level.launcherUI;
        Host.Tap("tab");
        Host.Tap("r");
        Host.Step();
        // With the long rope selected on the screen, cancel turns white and its label carries its
        // key.
        Assert.Equal(Color.white, cancel.thisButton.colors.normalColor);
        Assert.Equal("Cancel Selection (b)", cancel.buttonText.text);

        // Cancel is deferred like confirm: the rope stays selected right after the call and is
        // cleared by the following frames.
        cancel.CancelSelectionNextUpdate();
        Assert.True(longRope.selectedInUILeft);
        Host.Step(2);
        Assert.False(longRope.selectedInUILeft);
        Assert.Equal(Color.gray, cancel.thisButton.colors.normalColor);

        // Leave also waits a frame: the mouse selector is still active after the call, and the
        // next step closes it and relocks the cursor.
        leave.LeaveSelectionNextUpdate();
        Assert.True(level.launchMethodUI.mouseSelectorActive);
        Host.Step();
        Assert.False(level.launchMethodUI.mouseSelectorActive);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
    }
}
