/*
 * Tests how the grappling cable locks, reels in, pays out and releases by sticking hands to the
 * wall, lifting the player into the air and holding keys for a number of frames. Cable state is
 * read from static fields on LaunchMethodUI and NewBehaviourScript and from the local z of the
 * RopeWork blocker pane. The pane never pushes the player here, so tests move the player by hand
 * to where the cable would hold it. q reels the left cable in, e is held with q to reel both, y
 * pays out, and a click or space releases.
 */
using UnityEngine;
using Xunit;

public class RopeTests : LevelTest
{
    /// <summary>
    /// Equals sqrt(3 × 0.5²), the length of the extents vector of unit-size bounds.
    /// </summary>
    const float SphereSize = 0.8660254f; // the player sphere's bounds extents magnitude

    /// <summary>
    /// The straight distance from player to left anchor, which is the length the cable takes when
    /// it locks.
    /// </summary>
    float LeftDistance() { return Vector3.Distance(level.player.transform.position, level.left.transform.position); }

    /// <summary>Hangs the player on the cable: the stand-in has no collision response to the
    /// RopeWork panes that would hold the player, so gravity is turned off instead.</summary>
    void Lift()
    {
        level.player.GetComponent<Rigidbody>().useGravity = false;
        level.player.transform.position += Vector3.up * 2f;
        Host.Step(2);
    }

    /// <summary>Sticks the hands 40 degrees either side of ahead on a widened wall and hangs the
    /// player on both cables.</summary>
    void StickBothAndLift()
    {
        Play();
        ((BoxCollider)level.wall.GetComponent(typeof(BoxCollider))).size = new Vector3(40f, 6f, 2f);
        // Turning to -40 and then +40 degrees before each stick spreads the two anchors apart on
        // the 40-wide wall.
        level.player.transform.rotation = Quaternion.Euler(0f, -40f, 0f);
        Stick(true);
        level.player.transform.rotation = Quaternion.Euler(0f, 40f, 0f);
        Stick(false);
        Lift();
    }

    [Fact]
    public void A_stuck_cable_locks_in_the_air_and_q_reels_it_in_down_to_the_shortest_length()
    {
        Play();
        Stick(true);
        Assert.False(LaunchMethodUI.leftCableLockedStatic);

        Lift();
        Assert.True(LaunchMethodUI.leftCableLockedStatic);
        Assert.Equal("Locked", level.launchMethodUI.leftCableLockedText.text);
        // Locking places the pane at distance plus sphere size plus a 0.02 margin; a distance of 4
        // gives pane z 4.886 and a stored length of 4.02.
        Assert.Equal(LeftDistance() + SphereSize + 0.02f, level.ropeWork.blockerPaneLeft.transform.localPosition.z, 3);
        Assert.Equal(LeftDistance() + 0.02f, LaunchMethodUI.leftCurrentLengthStatic, 3);
        // The 0.02 slack leaves the player short of the pane, so the cable is locked but not yet
        // tight.
        Assert.False(LaunchMethodUI.leftCableTightStatic);

        float before = LaunchMethodUI.leftCurrentLengthStatic;
        Hold(5, "q");
        Assert.True(LaunchMethodUI.leftCurrentLengthStatic < before);
        // Five frames of q shorten the length until the pane reaches the player, so the cable
        // reads tight.
        Assert.True(LaunchMethodUI.leftCableTightStatic);

        // The pane would pull the player in; the stand-in has no collision response, so move the
        // player close to the anchor as the pane would.
        level.player.transform.position = level.left.transform.position + -Vector3.forward * 1.2f;
        // 200 frames of q run the length down to its floor of 1 unit.
        Hold(200, "q");
        Assert.Equal(1f, LaunchMethodUI.leftCurrentLengthStatic, 3);
    }

    [Fact]
    public void The_cable_is_tight_once_the_player_reaches_the_pane()
    {
        Play();
        Stick(true);
        Lift();
        Assert.False(LaunchMethodUI.leftCableTightStatic);
        // Moving 0.1 away from the anchor is more than the 0.02 slack, so the player reaches the
        // pane.
        level.player.transform.position += (level.player.transform.position - level.left.transform.position).normalized * 0.1f;
        Host.Step(2);
        Assert.True(LaunchMethodUI.leftCableTightStatic);
        Assert.Equal("Tight", level.launchMethodUI.leftCableTightText.text);
    }

    [Fact]
    public void Y_pays_the_cable_out_but_never_past_its_max_length()
    {
        Play();
        Stick(true);
        Lift();
        // 300 frames of y would carry the length past the maximum, so it stops at the maximum.
        Hold(300, "y");
        Assert.Equal(LaunchMethodUI.leftCableMaxLengthStatic, LaunchMethodUI.leftCurrentLengthStatic, 3);
    }

    [Fact]
    public void On_the_ground_the_cable_stays_unlocked_and_reports_the_straight_distance()
    {
        Play();
        Stick(true);
        Host.Step(5);
        // On the ground the cable stays unlocked, shows "-" and tracks the live distance.
        Assert.True(level.controller.Grounded);
        Assert.False(LaunchMethodUI.leftCableLockedStatic);
        Assert.Equal(LeftDistance(), LaunchMethodUI.leftCurrentLengthStatic, 3);
        Assert.Equal("-", level.launchMethodUI.leftCableLockedText.text);
    }

    [Fact]
    public void A_reel_key_on_the_ground_locks_the_cable_and_makes_the_player_jump_back_down_to_the_floor()
    {
        Play();
        Stick(true);
        // Two frames of q on the ground lock the cable and throw the player upward at more than 5
        // units per second.
        Hold(2, "q");
        Assert.True(LaunchMethodUI.leftCableLockedStatic);
        Assert.True(level.player.GetComponent<Rigidbody>().velocity.y > 5f);
        Host.Step(10);
        Assert.False(level.controller.Grounded);
        // Waits for the landing; five more steps later the player rests at floor height y 1.
        StepUntil(() => level.controller.Grounded);
        Host.Step(5);
        Assert.Equal(1f, level.player.transform.position.y, 3);
    }

    [Fact]
    public void A_click_while_stuck_releases_the_cable()
    {
        Play();
        Stick(true);
        Lift();
        Host.Tap("mouse0");
        Assert.False(NewBehaviourScript.leftIsSticking);
        Host.Step();
        Assert.False(LaunchMethodUI.leftCableLockedStatic);
        // After release the pane goes back to max length plus sphere size, out of the player's
        // reach.
        Assert.Equal(LaunchMethodUI.leftCableMaxLengthStatic + SphereSize, level.ropeWork.blockerPaneLeft.transform.localPosition.z, 3);
    }

    [Fact]
    public void Space_releases_both_tight_cables_only_while_both_reel_in()
    {
        StickBothAndLift();
        // A 0.1 move away from the right anchor tightens the right cable, and the 20 frames of q
        // tighten the left.
        level.player.transform.position += (level.player.transform.position - level.right.transform.position).normalized * 0.1f;
        Hold(20, "q");
        Assert.True(LaunchMethodUI.leftCableTightStatic && LaunchMethodUI.rightCableTightStatic);
        Assert.True(LaunchMethodUI.leftCableLockedStatic && LaunchMethodUI.rightCableLockedStatic);
        // Space with only q held leaves both hands stuck; with q and e both held it releases both.
        Hold(1, "q", "space");
        Assert.True(NewBehaviourScript.leftIsSticking && NewBehaviourScript.rightIsSticking);

        Hold(20, "q", "e");
        Hold(1, "q", "e", "space");
        Assert.False(NewBehaviourScript.leftIsSticking || NewBehaviourScript.rightIsSticking);
    }

    [Fact]
    public void With_both_cables_stuck_reeling_in_keeps_their_total_above_the_anchor_gap()
    {
        StickBothAndLift();
        float gap = Vector3.Distance(level.left.transform.position, level.right.transform.position);
        Assert.True(gap > 5f);

        Hold(300, "q", "e");
        float total = LaunchMethodUI.leftCurrentLengthStatic + LaunchMethodUI.rightCurrentLengthStatic + 2 * SphereSize;
        // The total including spheres must stay at least gap plus two spheres plus 0.2, with 0.05
        // tolerance; a gap of 6 needs 7.882.
        Assert.True(total >= gap + 2 * SphereSize + 0.2f - 0.05f, "total " + total + " gap " + gap);
        Assert.True(LaunchMethodUI.leftCurrentLengthStatic > 1.5f);
    }
}
