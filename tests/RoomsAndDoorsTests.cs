/*
 * Tests the room and door trigger scripts using a gravity-free player object that is moved by hand
 * between box triggers laid out along the x axis. After each move a frame is stepped so the
 * trigger callbacks run, then the asserts read active flags, the door lights and the animator's
 * character_nearby bool. Positions are chosen so the player sits inside a given trigger or at a
 * known distance from the door. The last test checks that an untagged rigidbody fires nothing and
 * that the start-time switch scripts set their objects without any player.
 */
using UnityEngine;
using Xunit;

public class RoomsAndDoorsTests : SceneTest
{
    [Fact]
    public void The_player_walking_through_turns_rooms_on_and_off_and_an_openable_door_opens_nearby()
    {
        GameObject player = null, nextRoom = null, lastRoom = null, door = null;
        ProximityDoorOpener opener = null;
        Host.Build(() =>
        {
            player = Player(new Vector3(0f, 1f, 0f));
            nextRoom = new GameObject("Room 2");
            nextRoom.SetActive(false);
            // Room 2 starts inactive, and only the Player-tagged body reaching x 5 should turn it
            // on.
            Trigger<ActivateNextRoom>("Enter Room 2", new Vector3(5f, 1f, 0f)).nextRoom = nextRoom;
            lastRoom = new GameObject("Room 1");
            door = new GameObject("Room 1 Door");
            // Leaving room 1 at x 10 turns that room off and turns its door object on.
            DeactivateLastRoom leave = Trigger<DeactivateLastRoom>("Leave Room 1", new Vector3(10f, 1f, 0f));
            leave.lastRoom = lastRoom;
            leave.doorObject = door;

            opener = Make<ProximityDoorOpener>("Door");
            opener.transform.position = new Vector3(20f, 1f, 0f);
            opener.gameObject.AddComponent<Animator>();
            opener.greenLight = new GameObject("Green Light");
            opener.redLight = new GameObject("Red Light");
            dooropenabletrigger openable = Trigger<dooropenabletrigger>("Door Openable", new Vector3(14f, 1f, 0f));
            openable.ProximityDoorOpener = opener;
            // With openagain set, the trigger marks the door openable rather than locking it.
            openable.openagain = true;
        });
        Host.Step();
        // At start the room 1 door object is off, and the door shows red until a trigger makes it
        // openable.
        Assert.False(door.activeSelf);
        Assert.True(opener.redLight.activeSelf);
        Assert.False(opener.greenLight.activeSelf);

        player.transform.position = new Vector3(5f, 1f, 0f);
        Host.Step();
        Assert.True(nextRoom.activeSelf);
        player.transform.position = new Vector3(10f, 1f, 0f);
        Host.Step();
        Assert.False(lastRoom.activeSelf);
        Assert.True(door.activeSelf);

        player.transform.position = new Vector3(14f, 1f, 0f);
        Host.Step();
        Assert.True(opener.openable);
        // At x 16 the door is 4 units away: the lights turn green but the animator flag stays
        // false.
        player.transform.position = new Vector3(16f, 1f, 0f);
        // Two steps let the light change settle before it is read.
        Host.Step(2);
        Assert.True(opener.greenLight.activeSelf);
        Assert.False(opener.redLight.activeSelf);
        Assert.False(opener.GetComponent<Animator>().GetBool("character_nearby"));
        // At x 18, 2 units from the door, the flag turns true; at x 24, 4 units away on the far
        // side, it is false again.
        player.transform.position = new Vector3(18f, 1f, 0f);
        Host.Step();
        Assert.True(opener.GetComponent<Animator>().GetBool("character_nearby"));
        player.transform.position = new Vector3(24f, 1f, 0f);
        Host.Step();
        Assert.False(opener.GetComponent<Animator>().GetBool("character_nearby"));
    }

    [Fact]
    public void A_trigger_that_is_not_openagain_locks_the_door_and_lights_follow_SwitchToGreen()
    {
        GameObject player = null;
        ProximityDoorOpener opener = null;
        RedOrGreen lights = null;
        Host.Build(() =>
        {
            player = Player(new Vector3(0f, 1f, 0f));
            opener = Host.Placeholders(Make<ProximityDoorOpener>("Door"));
            opener.gameObject.AddComponent<Animator>();
            opener.transform.position = new Vector3(2f, 1f, 0f);
            // Starting openable and 2 units from the player, the door's animator flag is already
            // true after the first step.
            opener.openable = true;
            // openagain is left unset, so passing this trigger clears openable.
            Trigger<dooropenabletrigger>("Door Lock", new Vector3(10f, 1f, 0f)).ProximityDoorOpener = opener;
            lights = Host.Placeholders(Make<RedOrGreen>("Lights"));
            Trigger<SwitchToGreen>("Go Green", new Vector3(20f, 1f, 0f)).redOrGreen = lights;
            Trigger<SwitchToGreen>("Go Red", new Vector3(30f, 1f, 0f)).redOrGreen = lights;
            // Only Go Green sets greenIsTrue, so the trigger at x 30 switches the lights back to
            // red.
            GameObject.Find("Go Green").GetComponent<SwitchToGreen>().greenIsTrue = true;
        });
        Host.Step();
        Assert.True(opener.GetComponent<Animator>().GetBool("character_nearby"));
        Assert.True(lights.redLight.activeSelf);

        player.transform.position = new Vector3(10f, 1f, 0f);
        Host.Step();
        Assert.False(opener.openable);
        player.transform.position = new Vector3(20f, 1f, 0f);
        // Two steps are used each time so the light swap is visible before the asserts.
        Host.Step(2);
        Assert.True(lights.greenLight.activeSelf);
        Assert.False(lights.redLight.activeSelf);
        player.transform.position = new Vector3(30f, 1f, 0f);
        Host.Step(2);
        Assert.True(lights.redLight.activeSelf);
    }

    [Fact]
    public void Something_not_tagged_Player_changes_nothing_and_start_switches_set_their_objects()
    {
        GameObject box = null, nextRoom = null, walls = null, child = null;
        Host.Build(() =>
        {
            box = new GameObject("Crate");
            // Gravity is off so the crate stays where it is put; its collider touches the trigger,
            // but it has no Player tag.
            box.AddComponent<Rigidbody>().useGravity = false;
            box.AddComponent<BoxCollider>();
            nextRoom = new GameObject("Room 2");
            nextRoom.SetActive(false);
            Trigger<ActivateNextRoom>("Enter Room 2", new Vector3(5f, 1f, 0f)).nextRoom = nextRoom;
            walls = new GameObject("Walls");
            walls.SetActive(false);
            Make<TurnOnWalls>("Wall Switch").wallsAndCeiling = walls;
            child = new GameObject("Child");
            Make<TurnOffChildObjectAtStart>("Child Switch").childToTurnOff = child;
        });
        // Moved into the room 2 trigger after the build, yet the room must stay off.
        box.transform.position = new Vector3(5f, 1f, 0f);
        Host.Step();
        Assert.False(nextRoom.activeSelf);
        // The walls and the child are set by their switch scripts at start, with no player
        // involved.
        Assert.True(walls.activeSelf);
        Assert.False(child.activeSelf);
    }
}
