/*
 * Picks up cables and launchers in the played level and drives the inventory keys: r and g select
 * a spare for the left or right hand, b cancels and c confirms the switch. Pickup places the item
 * at the player's position and steps two frames so it is collected. Line reads one row of a list
 * by its number. The assertions cover the picked-up item, the list rows, each hand's static values
 * and the status texts.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class InventoryTests : LevelTest
{
    [Fact]
    public void A_picked_up_cable_is_listed_then_r_selects_it_and_c_switches_it_into_the_left_hand()
    {
        Play();
        LauncherSettings longRope = Pickup("Long Rope", false, 15f);
        Assert.True(longRope.heldByPlayer);
        Assert.False(longRope.GetComponent<MeshRenderer>().enabled);
        // A collected item is hidden and moved under the launcher UI.
        Assert.Same(level.launcherUI.transform, longRope.transform.parent);
        Assert.Equal("Long Rope 15", Line("Cable List New", 1));
        Assert.Equal("", Line("Cable List New", 2));

        Host.Tap("r");
        Assert.True(longRope.selectedInUILeft);
        Assert.Equal(FontStyle.Bold, GameObject.Find("Cable List New/1/Text").GetComponent<Text>().fontStyle);

        Host.Tap("c");
        Assert.True(longRope.leftHand);
        Assert.Equal(15f, LaunchMethodUI.leftCableMaxLengthStatic);
        Assert.Equal("Long Rope", level.launchMethodUI.leftCableNameText.text);
        // After the switch, the list's first row shows the cable that was in the left hand, the
        // default Rope at 10.
        Assert.Equal("Rope 10", Line("Cable List New", 1));
        Assert.True(level.launchMethodUI.leftHandChangeAnimator.GetBool("liftHand"));
        // Left clicks stay blocked while the hand change animation runs; the objects built below
        // allow them again.
        Assert.False(KeyboardInputs.leftClicksInGameAllowed);

        // The host does what the hand change clip would: its switch frame, then its end frame.
        GameObject clip = null;
        Host.Build(() =>
        {
            clip = new GameObject("Left Hand Change Clip");
            Host.Placeholders(clip.AddComponent<PlayChangeSelection>());
            clip.AddComponent<EndSwitchAnimationLeft>().leftOrRight = true;
        });
        Host.Step();
        Assert.Equal("Long Rope 15", level.launchMethodUI.cableTextLeft.text);
        Assert.True(KeyboardInputs.leftClicksInGameAllowed);
        Assert.True(Host.Errors.Count == 0, string.Join("\n", Host.Errors));
    }

    [Fact]
    public void G_and_c_switch_a_picked_up_launcher_into_the_right_hand()
    {
        Play();
        LauncherSettings strong = Pickup("Strong Spring", true, 30f);
        Assert.Equal("Strong Spring 30", Line("Launcher List New", 1));
        Host.Tap("g");
        Assert.True(strong.selectedInUIRight);
        Host.Tap("c");
        Assert.Equal(30f, LaunchMethodUI.rightSpringStrength);
        // Only the selected hand changes; the left launcher keeps its default strength of 20.
        Assert.Equal(20f, LaunchMethodUI.leftSpringStrength);
        Assert.Equal("30", level.launchMethodUI.rightLauncherStrengthText.text);
    }

    [Fact]
    public void B_cancels_the_selection_and_c_with_nothing_selected_changes_nothing()
    {
        Play();
        LauncherSettings longRope = Pickup("Long Rope", false, 15f);
        Host.Tap("r");
        Host.Tap("b");
        // A frame is stepped after b before the selection and highlight flags are expected to be
        // cleared.
        Host.Step();
        Assert.False(longRope.selectedInUILeft);
        Assert.False(LaunchMethodUI.cancelOrConfirmHighlighted);
        Host.Tap("c");
        Assert.Equal(10f, LaunchMethodUI.leftCableMaxLengthStatic);
        Assert.False(longRope.leftHand);
        Assert.True(KeyboardInputs.leftClicksInGameAllowed);
    }

    [Fact]
    public void An_item_marked_to_replace_a_worse_one_switches_in_by_itself()
    {
        Play();
        LauncherSettings longRope = null;
        Host.Build(() =>
        {
            Transform place = new GameObject("Pickups").transform;
            place.position = level.player.transform.position;
            longRope = Level.Item("Long Rope", place, false, false, false, "Long Rope", 15f);
            // No key is pressed here. With this flag set, the item is expected in the left hand
            // three frames after it appears at the player's position, while the right hand keeps
            // 10.
            longRope.replaceCurrentIfThisIsBetter = true;
        });
        Host.Step(3);
        Assert.True(longRope.leftHand);
        Assert.Equal(15f, LaunchMethodUI.leftCableMaxLengthStatic);
        Assert.Equal(10f, LaunchMethodUI.rightCableMaxLengthStatic);
    }

    [Fact]
    public void A_spent_single_use_cable_goes_back_to_its_place_and_the_next_one_is_switched_in()
    {
        Play();
        LauncherSettings shortRope = Pickup("Short Rope", false, 8f);
        shortRope.singleUse = true;
        Host.Tap("r");
        Host.Tap("c");
        Assert.Equal(8f, LaunchMethodUI.leftCableMaxLengthStatic);
        Assert.True(LaunchMethodUI.leftCableSingleUse);
        // Moves the player 5 m away from the spot where Pickup placed the cable, before the cable
        // is marked used.
        level.player.transform.position += Vector3.right * 5f;

        // Once the cable is marked used, it is expected within two frames to return under its
        // Pickups object, be shown again and give the left hand back the default Rope.
        LaunchMethodUI.leftCableSingleUseAndUsed = true;
        Host.Step(2);
        Assert.False(shortRope.heldByPlayer);
        Assert.True(shortRope.GetComponent<MeshRenderer>().enabled);
        Assert.Equal("Pickups", shortRope.transform.parent.name);
        Assert.Equal(10f, LaunchMethodUI.leftCableMaxLengthStatic);
        Assert.Equal("Rope", level.launchMethodUI.leftCableNameText.text);
    }
}
