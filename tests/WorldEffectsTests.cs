/*
 * Checks objects that act on the world. Elevator and mine cart triggers start their animators when
 * the player enters. A gravity switch moves between normal gravity and a force from a sphere, two
 * attractors pull on each other, and a key switches the sky and its night objects. Each test
 * builds its objects in Host.Build, steps frames of 0.02 s, and checks velocities, forces,
 * animator bools or active flags.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using Xunit;

public class WorldEffectsTests : SceneTest
{
    [Fact]
    public void The_player_entering_activates_the_elevator_whose_animator_follows_and_its_texts_say_Up()
    {
        GameObject player = null;
        TurnOnElevator trigger = null;
        StartElevator elevator = null;
        Host.Build(() =>
        {
            player = Player(new Vector3(0f, 1f, 0f));
            trigger = Host.Placeholders(Trigger<TurnOnElevator>("Elevator Trigger", new Vector3(10f, 1f, 0f)));
            trigger.elevator = true;
            // The elevator is built under the trigger object.
            elevator = Make<StartElevator>("Elevator", trigger.gameObject);
            elevator.gameObject.AddComponent<Animator>();
        });
        Host.Step();
        // The animator bool stays false until the player enters.
        Assert.False(elevator.GetComponent<Animator>().GetBool("activated"));
        player.transform.position = new Vector3(10f, 1f, 0f);
        Host.Step(2);
        Assert.True(elevator.activated);
        Assert.True(elevator.GetComponent<Animator>().GetBool("activated"));
        Assert.Equal("Up", trigger.elevatorOnText1.text);
        Assert.Equal("Up", trigger.elevatorOnText4.text);
    }

    [Fact]
    public void A_mine_cart_trigger_starts_its_cart_but_something_off_the_player_layer_does_not()
    {
        GameObject crate = null, player = null;
        TurnOnElevator trigger = null;
        StartMineCart cart = null;
        Host.Build(() =>
        {
            player = Player(Vector3.zero);
            crate = new GameObject("Crate");
            // The crate has a body and a collider, so it can touch the trigger, yet it is not the
            // player and the cart stays off.
            crate.AddComponent<Rigidbody>().useGravity = false;
            crate.AddComponent<BoxCollider>();
            trigger = Host.Placeholders(Trigger<TurnOnElevator>("Cart Trigger", new Vector3(10f, 1f, 0f)));
            trigger.minecart = true;
            cart = Make<StartMineCart>("Mine Cart", trigger.gameObject);
            cart.gameObject.AddComponent<Animator>();
        });
        Host.Step();
        crate.transform.position = new Vector3(10f, 1f, 0f);
        Host.Step(2);
        Assert.False(cart.activated);
        player.transform.position = new Vector3(10f, 1f, 0f);
        Host.Step(2);
        Assert.True(cart.GetComponent<Animator>().GetBool("activated"));
    }

    [Fact]
    public void Zero_switches_to_sphere_gravity_pushing_the_body_away_from_the_sphere_and_nine_switches_back()
    {
        Rigidbody body = null;
        GameObject sphere = null;
        Host.Build(() =>
        {
            Make<SwitchGravityType>("Gravity Switch");
            sphere = new GameObject("GravityPointSphere");
            sphere.AddComponent<Rigidbody>().isKinematic = true;
            body = Make<Rigidbody>("Body");
            body.mass = 2f;
            body.transform.position = new Vector3(0f, 0f, 5f);
            body.gameObject.AddComponent<NewGravity>();
            MoveGravitySphere follow = Make<MoveGravitySphere>("Sphere Follower");
            follow.playerCH = body.gameObject;
            follow.gravityCenterSphere = sphere;
        });
        Host.Step();
        Assert.True(body.useGravity);
        // Under normal gravity one step gives a velocity of −9.81 × 0.02.
        Assert.Equal(-9.81f * 0.02f, body.velocity.y, 4);

        // The body sits 3 above the sphere's line; the follower brings the sphere to the body's z,
        // so the push is straight up.
        body.transform.position = new Vector3(0f, 3f, 5f);
        Host.Tap("0");
        body.velocity = Vector3.zero;
        Host.Step();
        Assert.False(SwitchGravityType.normalGravity);
        Assert.False(body.useGravity);
        // Mass 2 × 9.8 = 19.6.
        Assert.Equal(19.6f, body.GetComponent<NewGravity>().thisForce, 3);
        Assert.True(sphere.transform.position.z == body.transform.position.z);
        Assert.True(body.velocity.y > 0f && body.velocity.x == 0f);
        // 19.6 / 2 = 9.8 m/s², over one 0.02 s step gives a speed of 0.196.
        Assert.Equal(9.8f * 0.02f, body.velocity.magnitude, 3);

        Host.Tap("9");
        // Key 9 sets normalGravity at once, and the body's gravity returns after a frame.
        Assert.True(SwitchGravityType.normalGravity);
        Host.Step();
        Assert.True(body.useGravity);
    }

    [Fact]
    public void Attractors_pull_each_other_by_G_m1_m2_over_r_squared()
    {
        Attractor a = null, b = null;
        Host.Build(() =>
        {
            a = Make<Attractor>("A");
            a.rb = a.gameObject.AddComponent<Rigidbody>();
            a.rb.useGravity = false;
            b = Make<Attractor>("B");
            b.rb = b.gameObject.AddComponent<Rigidbody>();
            b.rb.useGravity = false;
            b.rb.mass = 2f;
            b.transform.position = new Vector3(10f, 0f, 0f);
            // Both attractors share the same player body (a) and sphere body (b).
            a.playerRB = b.playerRB = a.rb;
            a.gravitySphereRB = b.gravitySphereRB = b.rb;
        });
        Host.Step();
        // G = 667.4, so the force is 667.4 × 1 × 2 / 10² = 13.348, and a's velocity after one step
        // is 13.348 × 0.02. B is expected to stay still.
        Assert.Equal(667.4f * 2f / 100f, a.thisForce, 3);
        Assert.Equal(667.4f * 2f / 100f * 0.02f, a.rb.velocity.x, 3);
        Assert.Equal(0f, b.rb.velocity.x);
    }

    [Fact]
    public void The_blue_sky_shows_at_start_and_j_switches_to_space_with_the_night_objects_and_back()
    {
        SwitchSkyboxAndBackground sky = null;
        GameObject stars = null, moon = null;
        Host.Build(() =>
        {
            stars = Make<TurnOffWithBlueSky>("Stars").gameObject;
            moon = Make<TurnOffWithBlueSky>("Moon").gameObject;
            sky = Host.Placeholders(Make<SwitchSkyboxAndBackground>("Sky"));
        });
        Host.Step();
        // At start the blue sky shows and the night objects are off.
        Assert.Same(sky.blueSkyBox, RenderSettings.skybox);
        Assert.False(stars.activeSelf || moon.activeSelf);
        // Each press of j swaps the skybox and the night objects' active state.
        Host.Tap("j");
        Assert.Same(sky.spaceSkyBox, RenderSettings.skybox);
        Assert.True(stars.activeSelf && moon.activeSelf);
        Host.Tap("j");
        Assert.Same(sky.blueSkyBox, RenderSettings.skybox);
        Assert.False(stars.activeSelf);
    }
}
