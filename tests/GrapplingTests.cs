using UnityEngine;
using Xunit;

public class GrapplingTests : LevelTest
{
    [Fact]
    public void Mouse0_fires_the_left_projectile_to_the_green_wall_where_it_sticks_and_mouse0_winds_it_back()
    {
        Play();
        Host.Tap("mouse0");
        Assert.False(NewBehaviourScript.leftIsWaiting);
        Assert.True(NewBehaviourScript.leftIsShooting);

        StepUntil(() => NewBehaviourScript.leftIsSticking);
        Assert.True(level.left.rb.isKinematic);
        Assert.InRange(level.left.transform.position.z, 4.5f, 5.1f);
        Assert.Equal("Stuck", level.launchMethodUI.leftCableStuckText.text);

        Host.Tap("mouse0");
        StepUntil(() => NewBehaviourScript.leftIsWaiting);
        Assert.True(level.left.isWaiting);
        Assert.False(NewBehaviourScript.leftIsSticking);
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
        Assert.True(NewBehaviourScript.leftIsWaiting);
        StepUntil(() => NewBehaviourScript.rightIsSticking);
        Assert.True(level.right.rb.isKinematic);
        Assert.Equal("Stuck", level.launchMethodUI.rightCableStuckText.text);
        Assert.Equal("-", level.launchMethodUI.leftCableStuckText.text);
    }

    [Fact]
    public void A_surface_tagged_with_another_material_is_only_bumped()
    {
        Play();
        level.wall.tag = "Blue";
        Host.Tap("mouse0");
        Host.Step(30);
        Assert.False(NewBehaviourScript.leftIsSticking);
        Assert.True(level.left.bumpSurfaceSFX.isPlaying);
        Assert.False(level.left.rb.isKinematic);
        Assert.True(level.left.transform.position.z > 7f);
    }

    [Fact]
    public void A_click_while_clicks_are_not_allowed_fires_nothing()
    {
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
        Host.Tap("u");
        Assert.True(NewBehaviourScript.leftIsWaiting);
        Assert.False(NewBehaviourScript.leftIsSticking);
        Assert.True(level.left.isWaiting);
        Assert.True(level.left.rb.isKinematic);
        Host.Step();
        Assert.True(Vector3.Distance(level.left.transform.position, level.left.thisHandContainer.transform.position) < 0.01f);
    }
}
