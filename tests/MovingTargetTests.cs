/*
 * Checks what happens when a hand is stuck to a moving target. RigidTargetBlocker places its
 * blocker pane and turns or nudges a rigid target. MakePlayerRBSwing carries the player on a chain
 * swing behind a fast mine cart, ChainSectionAlign follows its pivot, and trackKinematic times
 * kinematic switches. The builders set up the objects by hand and set the stuck state through
 * static flags. Each frame lasts 0.02 s, as the trackKinematic test shows: 10 frames give 0.2 s.
 */
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;
using Xunit;

public class MovingTargetTests : LevelTest
{
    RigidTargetBlocker blocker;
    PlayerBlocker rope;
    Rigidbody target;
    GameObject player;

    void BuildRigidTarget()
    {
        Host.Build(() =>
        {
            player = new GameObject("Player");
            player.AddComponent<Rigidbody>().useGravity = false;
            target = Make<Rigidbody>("Rigid Target");
            target.useGravity = false;
            target.transform.position = new Vector3(0f, 0f, 6f);
            GameObject sphere = Make<SphereCollider>("Sphere", target.gameObject).gameObject;
            GameObject projectile = new GameObject("Left Projectile");
            // The projectile sits 0.5 in front of the target, matching the 0.5 set as the rigid
            // target offset below.
            projectile.transform.position = new Vector3(0f, 0f, 5.5f);

            GameObject ropeObject = new GameObject("Left Player Blocker");
            rope = ropeObject.AddComponent<PlayerBlocker>();
            // The rope blocker is kept inactive, so Unity runs none of its updates, and the tests
            // set its locked and tight flags directly.
            ropeObject.SetActive(false);

            blocker = Make<RigidTargetBlocker>("Left Rigid Target Blocker");
            blocker.leftOrRight = true;
            blocker.leftPlayerBlocker = ropeObject;
            blocker.playerRB = player.GetComponent<Rigidbody>();
            blocker.targetsRigidbody = target;
            blocker.targetSphere = sphere;
            blocker.thisProjectile = projectile;
            blocker.blockerParent = new GameObject("Rigid Blocker Parent");
            blocker.blockerPane = new GameObject("Rigid Blocker Pane");
            blocker.blockerPane.transform.SetParent(blocker.blockerParent.transform, false);
            blocker.paneCollider = blocker.blockerPane.AddComponent<BoxCollider>();
        });
        CableLengthUI.leftCableMaxLengthStatic = 10f;
        CableLengthUI.leftCurrentLengthStatic = 5.2f;
        NewBehaviourScript.leftRigidTargetOffSet = 0.5f;
    }

    [Fact]
    public void Stuck_to_a_rigid_target_the_blocker_follows_the_player_and_a_still_target_skips_up_once_a_second()
    {
        BuildRigidTarget();
        NewBehaviourScript.leftStuckToRigidBodyTarget = true;
        player.transform.position = new Vector3(1f, 0f, 0f);
        Host.Step();
        Assert.True(blocker.blockerParent.transform.position == player.transform.position);
        // The blocker parent is expected at the player, facing the target.
        Assert.True((blocker.blockerParent.transform.forward - (target.position - player.transform.position).normalized).magnitude < 1e-3f);
        Assert.False(blocker.paneCollider.enabled);

        player.transform.position = Vector3.zero;
        rope.thisRopeLocked = true;
        // With the rope locked, the 56 frames so far (about 1.1 s) turn the pane collider on and
        // give the still target one upward skip of 1.
        Host.Step(55);
        Assert.True(blocker.paneCollider.enabled);
        // The pane sits at the current length plus the offset: 5.2 + 0.5 = 5.7.
        Assert.Equal(5.2f + 0.5f, blocker.blockerPane.transform.localPosition.z, 3);
        Assert.Equal(1f, target.velocity.y, 3);

        target.velocity = Vector3.zero;
        // 25 frames (0.5 s) after the skip is too soon for another one; 30 more (1.1 s in all)
        // bring it.
        Host.Step(25);
        Assert.Equal(0f, target.velocity.y);
        Host.Step(30);
        Assert.Equal(1f, target.velocity.y, 3);
    }

    [Fact]
    public void The_pane_collider_turns_on_beyond_the_max_length_and_off_when_not_stuck_and_a_moving_target_does_not_skip()
    {
        BuildRigidTarget();
        NewBehaviourScript.leftStuckToRigidBodyTarget = true;
        target.velocity = new Vector3(0.5f, 0f, 0f);
        // A 5 m maximum, below the 5.2 m current length, turns the collider on even though the
        // rope is not locked.
        CableLengthUI.leftCableMaxLengthStatic = 5f;
        Host.Step();
        Assert.True(blocker.paneCollider.enabled);
        // The target already moves along x, so it gets no skip.
        Assert.Equal(0f, target.velocity.y);

        NewBehaviourScript.leftStuckToRigidBodyTarget = false;
        Host.Step();
        Assert.False(blocker.paneCollider.enabled);
    }

    [Fact]
    public void A_tight_rope_turns_the_target_by_its_own_inertia_alike_at_any_frame_rate()
    {
        BuildRigidTarget();
        NewBehaviourScript.leftStuckToRigidBodyTarget = true;
        rope.thisRopeLocked = rope.thisRopeTight = true;
        player.transform.position = new Vector3(0f, 6f, 0f);
        target.inertiaTensor = new Vector3(1f, 1f, 4f);
        Quaternion turned = Quaternion.Euler(0f, 90f, 0f);
        target.transform.rotation = turned;
        // The projectile and the player lie 45 degrees apart seen from the target, about world x,
        // which is the target's own z axis.
        float expected = 4f * Mathf.PI / 4f;
        // The expected value is 4 × π/4 = π: the tensor's 4 about the target's z axis times 45
        // degrees in radians.
        Host.Step();
        Assert.Equal(expected, target.angularVelocity.x, 3);

        target.angularVelocity = Vector3.zero;
        target.transform.rotation = turned;
        // Two frames of 0.01 s must give nearly the same spin as one default frame.
        Host.Step(2, 0.01f);
        Assert.InRange(target.angularVelocity.x, expected * 0.98f, expected * 1.01f);
    }

    MakePlayerRBSwing swing;
    GameObject cart;

    void BuildMineCart()
    {
        Host.Build(() =>
        {
            player = new GameObject("Player") { tag = "Player" };
            // The pivot is at the origin and the player 5 m below it, farther than the 4 m cable
            // length set after the build.
            player.transform.position = new Vector3(0f, -5f, 0f);
            player.AddComponent<Rigidbody>().useGravity = false;
            player.AddComponent<CapsuleCollider>();
            player.AddComponent<RigidbodyFirstPersonController>();

            swing = Make<MakePlayerRBSwing>("Left Swing");
            swing.leftOrRight = true;
            swing.playerObject = player;
            swing.playerRB = player.GetComponent<Rigidbody>();
            swing.pivotPoint = new GameObject("Pivot");
            cart = new GameObject("Mine Cart Sphere");
            swing.mineCartSphereTarget = cart;
            swing.swingReferenceSphere = new GameObject("Swing Reference");
            swing.swingReferenceSphere.transform.position = new Vector3(0f, -1f, 0f);
            ChainSectionAlign section = Make<ChainSectionAlign>("Lower Swing Section");
            // The chain section starts kinematic; carrying the player makes it dynamic, and the
            // release makes it kinematic again.
            section.gameObject.AddComponent<Rigidbody>().isKinematic = true;
            section.nextUpBottomPivot = swing.pivotPoint;
            section.playerRB = swing.playerRB;
            section.swingSphere = new GameObject("Swing Sphere");
            section.swingSphere.transform.SetParent(section.transform, false);
            section.swingCollider = section.gameObject.AddComponent<BoxCollider>();
            swing.lowerSwingSection = section.gameObject;
            Host.Placeholders(swing);
        });
        NewBehaviourScript.leftStuckToMineCartTarget = true;
        CableLengthUI.leftCurrentLengthStatic = 4f;
    }

    [Fact]
    public void A_fast_mine_cart_carries_the_airborne_player_on_the_swing_and_releases_it_with_its_last_velocity()
    {
        BuildMineCart();
        for (int i = 0; i < 10; i++)
        {
            // 0.5 per 0.02 s frame moves the cart at 25 m/s.
            cart.transform.position += Vector3.right * 0.5f;
            Host.Step();
        }
        Assert.True(swing.playerRB.isKinematic);
        Assert.False(swing.lowerSwingSection.GetComponent<Rigidbody>().isKinematic);
        Assert.True(player.transform.position.y > -5f);
        // While carried, the player is kinematic and has risen, but by less than 0.6.
        Assert.True(player.transform.position.y < -4.4f);

        // With the cart stopped, three more frames release the player with an upward velocity and
        // make the section kinematic again.
        Host.Step(3);
        Assert.False(swing.playerRB.isKinematic);
        Assert.True(swing.addedForceOnRelease);
        Assert.True(swing.playerRB.velocity.y > 0f);
        Assert.True(swing.lowerSwingSection.GetComponent<Rigidbody>().isKinematic);
    }

    [Fact]
    public void A_slow_mine_cart_or_a_player_within_the_cable_length_is_not_carried()
    {
        BuildMineCart();
        for (int i = 0; i < 10; i++)
        {
            // 0.1 per frame, which is 5 m/s, is too slow to carry the player.
            cart.transform.position += Vector3.right * 0.1f;
            Host.Step();
        }
        Assert.False(swing.playerRB.isKinematic);
        // At y -4 the player is exactly the 4 m cable length from the pivot, so even a fast cart
        // does not carry it.
        player.transform.position = new Vector3(0f, -4f, 0f);
        for (int i = 0; i < 10; i++)
        {
            cart.transform.position += Vector3.right * 0.5f;
            Host.Step();
        }
        Assert.False(swing.playerRB.isKinematic);
    }

    [Fact]
    public void A_shot_stuck_to_a_still_mine_cart_gives_its_pivot_no_speed()
    {
        // Builds the full level and adds the swing to the left projectile's blocker before play
        // starts with escape.
        level = Level.Build();
        Host.Build(() =>
        {
            level.left.playerBlockerObject.SetActive(true);
            level.left.playerBlockerObject.AddComponent<PlayerBlocker>().enabled = false;
            swing = level.left.playerBlockerObject.AddComponent<MakePlayerRBSwing>();
            swing.leftOrRight = true;
            swing.playerObject = level.player;
            swing.playerRB = level.player.GetComponent<Rigidbody>();
            swing.parentProjectile = level.left.gameObject;
            swing.bottomPivot = new GameObject("Bottom Pivot");
            swing.swingReferenceSphere = new GameObject("Swing Reference");
            cart = new GameObject("Mine Cart");
            cart.transform.SetParent(new GameObject("Mine Cart Parent").transform, false);
            cart.transform.position = new Vector3(0f, 1f, 3.5f);
            BoxCollider side = Level.Add<BoxCollider>("Mine Cart Side", cart.transform, new Vector3(0f, 0f, -0.5f));
            side.size = new Vector3(2f, 2f, 0.5f);
            // The side is tagged Green, the left hand's starting material, so the shot sticks to
            // it.
            side.gameObject.layer = 20;
            side.gameObject.tag = "Green";
        });
        Host.Step(2);
        Host.Tap("escape");
        Stick(true);
        Assert.True(NewBehaviourScript.leftStuckToMineCartTarget);
        // The swing targets the cart object itself, not the side the shot hit.
        Assert.Same(cart, swing.mineCartSphereTarget);
        Host.Step();
        Assert.True(swing.velocityOfPivot < 0.01f, swing.velocityOfPivot + "");
        Assert.True(Host.Errors.Count == 0, string.Join("\n", Host.Errors));
    }

    [Fact]
    public void A_kinematic_chain_section_follows_its_pivot_and_hangs_toward_the_player()
    {
        BuildMineCart();
        NewBehaviourScript.leftStuckToMineCartTarget = false;
        ChainSectionAlign section = swing.lowerSwingSection.GetComponent<ChainSectionAlign>();
        swing.pivotPoint.transform.position = new Vector3(2f, 1f, 0f);
        player.transform.position = new Vector3(2f, -2f, 3f);
        Host.Step();
        // The section is expected at the pivot, with its swing sphere at the player to within 1
        // mm.
        Assert.True(section.transform.position == swing.pivotPoint.transform.position);
        Assert.True((section.swingSphere.transform.position - player.transform.position).magnitude < 1e-3f);
    }

    [Fact]
    public void TrackKinematic_times_the_last_switch()
    {
        trackKinematic track = null;
        Host.Build(() => track = Host.Placeholders(Make<trackKinematic>("Tracked")));
        track.thisRB = track.gameObject.AddComponent<Rigidbody>();
        Host.Step(5);
        track.thisRB.isKinematic = true;
        Host.Step();
        // The switch is timed at 0.1 s, and the time since the switch restarts at 0.
        Assert.Equal(0.1f, track.timeOfLastSwitch, 4);
        Assert.Equal(0f, track.timeSinceSwitch);
        Host.Step(10);
        // 10 frames later 0.2 s have passed, 0.02 s per frame.
        Assert.Equal(0.2f, track.timeSinceSwitch, 3);
    }
}
