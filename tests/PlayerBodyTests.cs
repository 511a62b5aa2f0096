/*
 * Checks the wall push-back on s, the rule that stops both cables tightening near their anchor
 * line, and the swing guide collider. Each test places the player by hand, steps frames and reads
 * static flags on NewBehaviourScript along with the Rigidbody velocity that the body code sets.
 */
using UnityEngine;
using Xunit;

public class PlayerBodyTests : LevelTest
{
    /// <summary>
    /// Looked up on each access, so it always follows the player of the level built by the current
    /// test.
    /// </summary>
    Rigidbody Body { get { return level.player.GetComponent<Rigidbody>(); } }

    [Fact]
    public void In_the_air_before_a_wall_holding_s_pushes_the_player_back_off_it()
    {
        Play();
        Host.Step();
        Assert.True(NewBehaviourScript.IsGrounded);
        // z 4.6 puts the player just in front of the wall and y 3 lifts it clear of the floor, so
        // the next step clears IsGrounded.
        level.player.transform.position = new Vector3(0f, 3f, 4.6f);
        Host.Step();
        Assert.False(NewBehaviourScript.IsGrounded);

        Hold(1, "s");
        Assert.True(NewBehaviourScript.pushingBackFromWall);
        // The push sets velocity z to -3, which is checked to three decimals.
        Assert.Equal(-3f, Body.velocity.z, 3);
        Assert.True(level.body.backSwingPushSFX.isPlaying);
        Assert.True(level.body.recentlyBackSwung);
    }

    [Fact]
    public void On_the_ground_or_with_no_wall_ahead_s_does_not_push()
    {
        Play();
        // Same distance from the wall but at floor height, so the player is grounded and s must
        // not push.
        level.player.transform.position = new Vector3(0f, 1f, 4.6f);
        Hold(1, "s");
        Assert.False(NewBehaviourScript.pushingBackFromWall);
        // Back at z 0 and in the air there is no wall ahead, so s neither pushes nor changes
        // velocity z.
        level.player.transform.position = new Vector3(0f, 3f, 0f);
        Hold(1, "s");
        Assert.False(NewBehaviourScript.pushingBackFromWall);
        Assert.Equal(0f, Body.velocity.z);
    }

    [Fact]
    public void Both_cables_tight_near_their_anchor_line_stop_tightening_both()
    {
        Play();
        ((BoxCollider)level.wall.GetComponent(typeof(BoxCollider))).size = new Vector3(40f, 6f, 2f);
        // A 100-unit buffer makes the no-tightening zone cover the player, so once both cables are
        // tight, tightening both is refused.
        level.body.antiTighteningBufferDistance = 100f;
        level.player.transform.rotation = Quaternion.Euler(0f, -40f, 0f);
        Stick(true);
        level.player.transform.rotation = Quaternion.Euler(0f, 40f, 0f);
        Stick(false);
        Assert.True(NewBehaviourScript.okayToTightenBoth);

        level.player.transform.position += Vector3.up * 2f;
        Host.Step(2);
        // A 0.2 step away from the wall draws both cables taut.
        level.player.transform.position += -Vector3.forward * 0.2f;
        Host.Step(2);
        Assert.True(NewBehaviourScript.leftIsTight && NewBehaviourScript.rightIsTight);
        Assert.False(NewBehaviourScript.okayToTightenBoth);

        // With no buffer the same position no longer blocks tightening both.
        level.body.antiTighteningBufferDistance = 0f;
        Host.Step();
        Assert.True(NewBehaviourScript.okayToTightenBoth);
    }

    [Fact]
    public void GuidePlayerOnSwing_turns_its_collider_on_only_while_a_hand_sticks()
    {
        Play();
        GuidePlayerOnSwing guide = null;
        Host.Build(() =>
        {
            guide = Level.Add<GuidePlayerOnSwing>("Swing Guide", level.player.transform);
            guide.boxCollider = guide.gameObject.AddComponent<BoxCollider>();
        });
        Host.Step();
        Assert.False(guide.boxCollider.enabled);
        // Sticking the right hand (false) turns the guide collider on; the mouse1 tap releases
        // that hand and the collider goes off again.
        Stick(false);
        Host.Step();
        Assert.True(guide.boxCollider.enabled);
        Host.Tap("mouse1");
        Host.Step();
        Assert.False(guide.boxCollider.enabled);
    }
}
