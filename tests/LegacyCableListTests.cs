/*
 * Exercises the older cable list. Picked-up cables are listed newest first in numbered text rows
 * under "Cable List Old"; r and t select a spare for the left or right hand, b cancels and c
 * switches. Build makes the UI with one row per maxLines, the held Rope (left) and Wire (right) at
 * 10, and a player. Pickup drops a new cable at the origin, where the player stands, and steps two
 * frames to collect it.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LegacyCableListTests : SceneTest
{
    CableLengthUI ui;
    GameObject player;

    static CableSettings Cable(string name, Transform parent, float length, bool leftHand = false, bool rightHand = false)
    {
        CableSettings cable = Make<CableSettings>(name, parent.gameObject);
        cable.tag = "Cable";
        cable.gameObject.AddComponent<MeshRenderer>();
        cable.gameObject.AddComponent<BoxCollider>().isTrigger = true;
        cable.displayName = name;
        cable.cableLength = length;
        // A cable counts as held when either hand flag is set.
        cable.heldByPlayer = leftHand || rightHand;
        cable.leftHand = leftHand;
        cable.rightHand = rightHand;
        return Host.Placeholders(cable);
    }

    void Build()
    {
        Host.Build(() =>
        {
            ui = Host.Placeholders(Make<CableLengthUI>("Cable Length UI"));
            GameObject lines = new GameObject("Cable List Old");
            // Rows are named 1 to maxLines so that Line(n) can find them by path.
            for (int n = 1; n <= ui.maxLines; n++) Make<Text>(n.ToString(), lines);
            Cable("Rope", ui.transform, 10f, leftHand: true);
            Cable("Wire", ui.transform, 10f, rightHand: true);
            player = new GameObject("Player") { layer = 9 };
            player.AddComponent<Rigidbody>().useGravity = false;
            player.AddComponent<CapsuleCollider>();
        });
        Host.Step();
    }

    CableSettings Pickup(string name, float length)
    {
        CableSettings cable = null;
        Host.Build(() => cable = Cable(name, new GameObject("Pickups").transform, length));
        Host.Step(2);
        return cable;
    }

    static string Line(int n) { return GameObject.Find("Cable List Old/" + n).GetComponent<Text>().text; }

    [Fact]
    public void Picked_up_cables_are_listed_newest_first_and_r_then_c_switches_one_into_the_left_hand()
    {
        Build();
        Assert.Equal("10m", ui.leftCableMaxLengthText.text);
        CableSettings a = Pickup("Short", 12f);
        CableSettings b = Pickup("Long", 15f);
        Assert.False(b.GetComponent<MeshRenderer>().enabled);
        Assert.Same(ui.transform, b.transform.parent);
        Assert.Equal("Long 15", Line(1));
        Assert.Equal("Short 12", Line(2));
        // Only two spare cables exist, so the third row stays empty.
        Assert.Equal("", Line(3));

        Host.Tap("r");
        Assert.True(b.selectedInUILeft);
        Host.Tap("c");
        Assert.True(b.leftHand);
        Assert.Equal(15f, CableLengthUI.leftCableMaxLengthStatic);
        Assert.Equal("Long", ui.leftCableNameText.text);
        Assert.Equal("15m", ui.leftCableMaxLengthText.text);

        // Sets the projectile and cable statics directly. The next frame should show the length to
        // two decimals and the stuck and locked states, while tight stays '-'.
        NewBehaviourScript.leftIsWaiting = false;
        NewBehaviourScript.leftIsSticking = true;
        CableLengthUI.leftCurrentLengthStatic = 3.5f;
        CableLengthUI.leftCableLockedStatic = true;
        Host.Step();
        Assert.Equal("3.50m", ui.leftCurrentLengthText.text);
        Assert.Equal("Stuck", ui.leftCableStuckText.text);
        Assert.Equal("Locked", ui.leftCableLockedText.text);
        Assert.Equal("-", ui.leftCableTightText.text);
    }

    [Fact]
    public void T_skips_a_cable_selected_for_the_left_hand_and_b_cancels_both()
    {
        Build();
        CableSettings a = Pickup("Short", 12f);
        CableSettings b = Pickup("Long", 15f);
        Host.Tap("r");
        // t passes over b, already chosen for the left hand, and picks the next spare, a.
        Host.Tap("t");
        Assert.True(b.selectedInUILeft);
        Assert.True(a.selectedInUIRight);
        Host.Tap("b");
        Assert.False(b.selectedInUILeft || a.selectedInUIRight);
        Host.Tap("c");
        Assert.Equal(10f, CableLengthUI.leftCableMaxLengthStatic);
        // After b, c switches nothing and both hands keep their 10 m cables.
        Assert.Equal(10f, CableLengthUI.rightCableMaxLengthStatic);
    }

    [Fact]
    public void A_spent_single_use_cable_goes_back_to_its_place_and_the_next_one_is_switched_in()
    {
        Build();
        CableSettings once = Pickup("Once", 8f);
        once.singleUse = true;
        Host.Tap("r");
        Host.Tap("c");
        Assert.True(CableLengthUI.leftSingleUse);
        // Moves the player 20 m from the origin, where the Pickups objects lie, before the cable
        // is marked used.
        player.transform.position = new Vector3(20f, 0f, 0f);
        bool told = false;
        // Records whether the leftToUsed event is raised when the spent cable is handed back.
        CableLengthUI.leftToUsed += () => told = true;

        CableLengthUI.leftSingleUseAndUsed = true;
        Host.Step();
        Assert.True(told);
        Assert.False(once.heldByPlayer);
        Assert.True(once.singleUseAndUsed);
        Assert.Equal("Pickups", once.transform.parent.name);
        Assert.Equal(10f, CableLengthUI.leftCableMaxLengthStatic);
        Assert.Equal("Rope", ui.leftCableNameText.text);
    }

    [Fact]
    public void R_with_no_spare_cable_plays_the_fault_sound_and_selects_nothing()
    {
        Build();
        Host.Tap("r");
        Assert.True(ui.selectionFault.isPlaying);
        // With only the held cables present, r finds nothing to select.
        Assert.False(ui.switchCheckLeft);
        Host.Tap("c");
        Assert.Equal(10f, CableLengthUI.leftCableMaxLengthStatic);
    }
}
