/*
 * Plays the built level and checks each hand's projectile states (waiting, shooting, sticking)
 * through the static flags, the projectile itself and the cable status texts. Each test starts
 * with Play, which builds the level, steps two frames and taps escape. It then either steps a
 * fixed number of frames or steps until a flag turns true, for at most 300 frames.
 */
using UnityEngine;
using Xunit;

public class GrapplingTests : LevelTest
{
    [Fact]
    public void Mouse0_fires_the_left_projectile_to_the_green_wall_where_it_sticks_and_mouse0_winds_it_back()
    {
        Play();
        Host.Tap("mouse0");
        // The tap alone, with no frame stepped, already turns the left hand from waiting to
        // shooting.
        Assert.False(NewBehaviourScript.leftIsWaiting);
        Assert.True(NewBehaviourScript.leftIsShooting);

        StepUntil(() => NewBehaviourScript.leftIsSticking);
        Assert.True(level.left.rb.isKinematic);
        // The stuck projectile must rest near the green wall, between 4.5 and 5.1 along z.
        Assert.InRange(level.left.transform.position.z, 4.5f, 5.1f);
        Assert.Equal("Stuck", level.launchMethodUI.leftCableStuckText.text);

        Host.Tap("mouse0");
        StepUntil(() => NewBehaviourScript.leftIsWaiting);
        Assert.True(level.left.isWaiting);
        Assert.False(NewBehaviourScript.leftIsSticking);
        // After the waiting flag turns true, one more frame passes before the projectile is
        // expected within 1 cm of its hand container.
        Host.Step();
        Assert.True(Vector3.Distance(level.left.transform.position, level.left.thisHandContainer.transform.position) < 0.01f);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void The_right_hand_fires_with_mouse1_and_sticks_to_its_own_material()
    {
        Play();
        Host.Tap("mouse1");
        Assert.True(NewBehaviourScript.rightIsShooting);
        // Firing the right hand leaves the left hand's waiting flag and its '-' status text as
        // they were.
        Assert.True(NewBehaviourScript.leftIsWaiting);
        StepUntil(() => NewBehaviourScript.rightIsSticking);
        Assert.True(level.right.rb.isKinematic);
        Assert.Equal("Stuck", level.launchMethodUI.rightCableStuckText.text);
        Assert.Equal("-", level.launchMethodUI.leftCableStuckText.text);
    }

    [Fact]
    public void A_surface_tagged_with_another_material_is_only_bumped_and_a_click_brings_the_shot_back()
    {
        Play();
        // Retagging the wall gives it a material other than the left hand's starting Green. The
        // hit is then expected to bump instead of stick: the bump sound plays, the projectile is
        // not kinematic and it rests 4.8 to 4.91 along z.
        level.wall.tag = "Pink";
        Host.Tap("mouse0");
        Host.Step(30);
        Assert.False(NewBehaviourScript.leftIsSticking);
        Assert.True(level.left.bumpSurfaceSFX.isPlaying);
        Assert.False(level.left.rb.isKinematic);
        Assert.InRange(level.left.transform.position.z, 4.8f, 4.91f);

        Host.Tap("mouse0");
        StepUntil(() => level.left.isWaiting);
        Assert.True(NewBehaviourScript.leftIsWaiting);
    }

    [Fact]
    public void A_shot_fired_away_from_the_wall_stops_at_the_cable_end_and_a_click_brings_it_back()
    {
        Play();
        // Turning the player 180 degrees about y aims the shot away from the wall, so after 60
        // frames it should hang about 10 m out, at the default cable length.
        level.player.transform.rotation = Quaternion.Euler(0f, 180f, 0f);
        Host.Tap("mouse0");
        Host.Step(60);
        Assert.False(NewBehaviourScript.leftIsSticking);
        Assert.InRange(Vector3.Distance(level.player.transform.position, level.left.transform.position), 9.8f, 10.1f);

        Host.Tap("mouse0");
        StepUntil(() => level.left.isWaiting);
        Assert.True(NewBehaviourScript.leftIsWaiting);
    }

    [Fact]
    public void The_player_walked_up_to_the_wall_with_both_hands_waiting_sticks_neither()
    {
        Play();
        // Walking at 5 along z for 60 frames must stop the player at z 4.5 against the wall, with
        // neither waiting hand sticking.
        level.player.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 5f);
        Host.Step(60);
        Assert.Equal(4.5f, level.player.transform.position.z, 2);
        Assert.False(NewBehaviourScript.leftIsSticking || NewBehaviourScript.rightIsSticking);
        Assert.Equal("-", level.launchMethodUI.leftCableStuckText.text);
        Assert.Equal("-", level.launchMethodUI.rightCableStuckText.text);
    }

    [Fact]
    public void A_click_while_clicks_are_not_allowed_fires_nothing()
    {
        // The level is built without Play's escape tap, so the game is still paused and the click
        // must leave the left hand waiting.
        level = Level.Build();
        Host.Step(2);
        Host.Tap("mouse0");
        Assert.True(PauseMenuCanvas.GameIsPaused);
        Assert.True(NewBehaviourScript.leftIsWaiting);
        Assert.True(level.left.isWaiting);
    }

    [Fact]
    public void U_puts_a_stuck_projectile_back_in_the_hand_at_once()
    {
        Play();
        Stick(true);
        // U is expected to act within the tap itself; only the move back into the hand waits for
        // the next frame.
        Host.Tap("u");
        Assert.True(NewBehaviourScript.leftIsWaiting);
        Assert.False(NewBehaviourScript.leftIsSticking);
        Assert.True(level.left.isWaiting);
        Assert.True(level.left.rb.isKinematic);
        Host.Step();
        Assert.True(Vector3.Distance(level.left.transform.position, level.left.thisHandContainer.transform.position) < 0.01f);
    }
}
