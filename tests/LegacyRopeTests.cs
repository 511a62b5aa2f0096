/*
 * Drives the left PlayerBlocker and ReleaseImpulse on a hand-built scene: a floor, a player at
 * (0,1,0) and a projectile 8 m ahead at (0,1,8). Pane reads the blocker pane's local z, which the
 * tests compare with a cable length plus SphereSize. Distance is the distance from the player to
 * the projectile. StickAndLift flags the hand as stuck, steps, then raises the player 2 m, which
 * the first test shows locks the cable. MakeTight then moves the player out along the cable until
 * only a given margin is left to the pane.
 */
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;
using Xunit;

public class LegacyRopeTests : SceneTest
{
    const float SphereSize = 0.8660254f;
    PlayerBlocker blocker;
    ReleaseImpulse release;
    GameObject player, projectile;

    void Build()
    {
        // This is set before the build, so the loose pane starts at 10 + SphereSize, about 10.866.
        CableLengthUI.leftCableMaxLengthStatic = 10f;
        Host.Build(() =>
        {
            Make<BoxCollider>("Floor").size = new Vector3(40f, 1f, 40f);
            // A 1 m thick box centred at y -0.5 puts the floor's top at y 0.
            GameObject.Find("Floor").transform.position = new Vector3(0f, -0.5f, 0f);
            player = new GameObject("Player") { tag = "Player", layer = 9 };
            player.transform.position = new Vector3(0f, 1f, 0f);
            player.AddComponent<Rigidbody>().useGravity = false;
            player.AddComponent<CapsuleCollider>();
            player.AddComponent<RigidbodyFirstPersonController>();
            projectile = new GameObject("Left Projectile");
            projectile.transform.position = new Vector3(0f, 1f, 8f);

            blocker = Make<PlayerBlocker>("Left Player Blocker");
            blocker.leftOrRight = true;
            blocker.projectile = projectile;
            blocker.playerCharacter = player;
            blocker.playerRB = player.GetComponent<Rigidbody>();
            blocker.m_Capsule = player.GetComponent<CapsuleCollider>();
            blocker.blockerPane = new GameObject("Blocker Pane");
            blocker.blockerPane.transform.SetParent(blocker.transform, false);
            blocker.frictionObject = new GameObject("Friction Object");
            blocker.frictionPane = new GameObject("Friction Pane");
            blocker.frictionPane.transform.SetParent(blocker.frictionObject.transform, false);
            blocker.blockerCube = Make<BoxCollider>("Blocker Cube").gameObject;
            blocker.blockerCube.SetActive(false);
            blocker.playerSphere = Make<MeshRenderer>("Player Sphere", player).gameObject;
            blocker.playerSphere.AddComponent<SphereCollider>().enabled = false;
            Host.Placeholders(blocker);

            release = Host.Placeholders(Make<ReleaseImpulse>("Release Impulse"));
            release.playerRB = player.transform;
            release.leftProjectile = projectile.transform;
            release.blockerPaneLeft = blocker.blockerPane;
        });
        Host.Step();
    }

    float Pane { get { return blocker.blockerPane.transform.localPosition.z; } }
    float Distance { get { return Vector3.Distance(player.transform.position, projectile.transform.position); } }

    void StickAndLift()
    {
        NewBehaviourScript.leftIsWaiting = false;
        NewBehaviourScript.leftIsSticking = true;
        Host.Step();
        player.transform.position += Vector3.up * 2f;
        Host.Step(2);
    }

    void MakeTight(float shortOfPane = SphereSize)
    {
        // Puts the player on the line from the projectile through the player, at Pane -
        // shortOfPane from the projectile; for example, a pane at 8.886 with the default margin
        // gives 8.02 m.
        player.transform.position = projectile.transform.position + (player.transform.position - projectile.transform.position).normalized * (Pane - shortOfPane);
        Host.Step();
    }

    [Fact]
    public void A_stuck_cable_snaps_its_pane_past_the_player_locks_in_the_air_and_q_reels_in_when_tight()
    {
        Build();
        Assert.Equal(10f + SphereSize, Pane, 3);
        Assert.False(CableLengthUI.leftCableLockedStatic);

        NewBehaviourScript.leftIsWaiting = false;
        NewBehaviourScript.leftIsSticking = true;
        Host.Step();
        // Stuck 8 m from the player, the pane is expected at 8 + 0.866 + 0.02 = 8.886.
        Assert.Equal(8f + SphereSize + 0.02f, Pane, 3);
        Assert.False(blocker.thisRopeLocked);

        player.transform.position = new Vector3(0f, 1f, 2f);
        Host.Step();
        // Walking 2 m closer shortens it to 6 + 0.866 + 0.1 = 6.966, a larger margin than right
        // after sticking.
        Assert.Equal(6f + SphereSize + 0.1f, Pane, 3);

        player.transform.position += Vector3.up * 2f;
        Host.Step(2);
        Assert.True(CableLengthUI.leftCableLockedStatic);
        MakeTight();
        Assert.True(CableLengthUI.leftCableTightStatic);
        Assert.True(NewBehaviourScript.leftIsTight);
        // The reported length is the pane distance less SphereSize.
        Assert.Equal(Pane - SphereSize, CableLengthUI.leftCurrentLengthStatic, 3);

        float before = Pane;
        Host.SetInput("q");
        Host.Step(10);
        Assert.True(Pane < before - 0.5f);
        Assert.True(release.leftWindingUpLastFrameCheck);
    }

    [Fact]
    public void A_hook_stuck_off_axis_snaps_its_pane_past_the_player_and_shows_the_players_distance()
    {
        Build();
        // Where a shot aimed at the crosshair hits a wall 7 m ahead, 0.6 above the player.
        projectile.transform.position = new Vector3(0f, 1.6f, 7f);
        Host.Step();
        NewBehaviourScript.leftIsWaiting = false;
        NewBehaviourScript.leftIsSticking = true;
        Host.Step(2);
        // The player is sqrt(49 + 0.36), about 7.026 m, away, so the shown length should be about
        // 7.046 and the pane that plus 0.866, short of the 10 m end.
        Assert.Equal(Distance + SphereSize + 0.02f, Pane, 3);
        Assert.False(blocker.endOfCable);
        Assert.Equal(Distance + 0.02f, CableLengthUI.leftCurrentLengthStatic, 3);
    }

    [Fact]
    public void Y_pays_the_cable_out_to_its_max_length()
    {
        Build();
        StickAndLift();
        Host.SetInput("y");
        // Holding y for 300 frames must pay out exactly to the 10 m maximum and stop there, with
        // the cable still locked.
        Host.Step(300);
        Assert.Equal(10f + SphereSize, Pane, 3);
        Assert.True(blocker.endOfCable);
        Assert.True(CableLengthUI.leftCableLockedStatic);
    }

    [Fact]
    public void V_on_a_tight_cable_yanks_the_player_toward_the_anchor()
    {
        Build();
        StickAndLift();
        // A margin of 0.4 instead of SphereSize leaves the player about 0.47 m farther out than a
        // plain tight cable.
        MakeTight(0.4f);
        Vector3 toAnchor = (projectile.transform.position - player.transform.position).normalized;
        Host.SetInput("v");
        Host.Step();
        Vector3 velocity = player.GetComponent<Rigidbody>().velocity;
        Assert.Equal(0.6f, Vector3.Dot(velocity, toAnchor), 2);
    }

    [Fact]
    public void Releasing_while_reeling_arms_the_unhook_impulse_and_the_click_is_recorded()
    {
        Build();
        StickAndLift();
        MakeTight();
        Host.SetInput("q");
        Host.Step(3);
        // Adds mouse0 while q is still held, which is expected to record the click and the release
        // distance less the player sphere radius.
        Host.SetInput("q", "mouse0");
        Host.Step();
        Assert.True(release.leftClick);
        Assert.Equal(Distance - ReleaseImpulse.playerSphereColliderRadius, release.distanceOnReleaseLeft, 3);

        // Clearing the stuck flag unhooks the hand; the next frame should apply a release impulse
        // and send the pane back to 10.866.
        NewBehaviourScript.leftIsSticking = false;
        Host.Step();
        Assert.True(blocker.unhookedLastUpdate);
        Assert.True(blocker.unhookReleaseImpulseForce > 0f);
        Assert.Equal(10f + SphereSize, Pane, 3);
    }

    [Fact]
    public void ReleaseImpulse_tracks_the_direction_of_travel()
    {
        Build();
        for (int i = 0; i < 10; i++)
        {
            player.transform.position += Vector3.right * 0.1f;
            // Moving 0.1 along x each frame gives a travel direction of unit x.
            Host.Step();
        }
        Assert.Equal(1f, release.directionOfTravel.x, 3);
    }

    [Fact]
    public void Reel_keys_on_a_loose_cable_change_nothing()
    {
        Build();
        // Neither q nor y does anything before the hand sticks.
        Host.SetInput("q");
        Host.Step(5);
        Host.SetInput("y");
        Host.Step(5);
        Assert.Equal(10f + SphereSize, Pane, 3);
        Assert.False(CableLengthUI.leftCableLockedStatic);
    }
}
