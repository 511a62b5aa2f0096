/*
 * Steps each hand through its material slots with the arrow keys in the played level. Up and down
 * move the left hand, left moves the right hand, and both skip unavailable slots and wrap around.
 * The first test also checks the slot labels and the projectile and hand materials. It also checks
 * that the new material no longer sticks to the green wall.
 */
using UnityEngine;
using Xunit;

public class MaterialTests : LevelTest
{
    [Fact]
    public void Up_steps_the_waiting_left_hand_to_the_next_material_and_its_labels_hand_and_projectile_follow()
    {
        Play();
        HandMaterialSwitcher hand = null;
        Host.Build(() =>
        {
            level.left.thisHand.AddComponent<MeshRenderer>();
            hand = Host.Placeholders(level.left.thisHand.AddComponent<HandMaterialSwitcher>());
            hand.leftOrRight = true;
            hand.thisHand = level.left.thisHand;
        });
        // Slot 2's label colour is set before the frame so that the selected label can be checked
        // for blue.
        level.uiData.materialcolour2 = new Color32(0, 0, 255, 255);
        Host.Step();
        Assert.Equal("Green", UIData.currentLeftMaterial);

        Host.Tap("up");
        Assert.Equal(2, level.uiData.leftMaterialNumber);
        Assert.Equal("Pink", UIData.currentLeftMaterial);
        Assert.Equal(2, UIData.leftMatNumber);
        // The selected label grows to 20, while the others keep 14.
        Assert.Equal(20, level.uiData.materialTextLeft2.fontSize);
        Assert.Equal(14, level.uiData.materialTextLeft1.fontSize);
        Assert.Equal(Color.blue, level.uiData.materialTextLeft2.color);
        Assert.Equal("Green", UIData.currentRightMaterial);
        Host.Step();
        Assert.Same(level.left.material2, level.left.projectileRenderObject.GetComponent<Renderer>().material);
        Assert.Same(hand.material2, level.left.thisHand.GetComponent<Renderer>().material);

        Host.Tap("mouse0");
        Host.Step(30);
        Assert.False(NewBehaviourScript.leftIsSticking);
    }

    [Fact]
    public void The_keys_skip_unavailable_slots_and_wrap_around()
    {
        Play();
        // With slot 3 usable, the left hand cycles 1, 2, 3 and wraps back to 1; down from 1 wraps
        // to 3.
        level.uiData.left3IsAvailable = true;
        Host.Tap("up");
        Host.Tap("up");
        Assert.Equal(3, level.uiData.leftMaterialNumber);
        Host.Tap("up");
        Assert.Equal(1, level.uiData.leftMaterialNumber);
        Host.Tap("down");
        Assert.Equal(3, level.uiData.leftMaterialNumber);
        Host.Tap("left");
        Assert.Equal(2, level.uiData.rightMaterialNumber);
        Assert.Equal("Pink", UIData.currentRightMaterial);
    }

    [Fact]
    public void A_material_key_while_the_hand_is_out_changes_nothing()
    {
        Play();
        Host.Tap("mouse0");
        // The left hand is shooting, so its slot stays 1.
        Host.Tap("up");
        Assert.Equal(1, level.uiData.leftMaterialNumber);
        Assert.Equal("Green", UIData.currentLeftMaterial);
    }
}
