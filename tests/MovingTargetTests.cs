using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;
using Xunit;

public class MovingTargetTests : SceneTest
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
            projectile.transform.position = new Vector3(0f, 0f, 5.5f);

            GameObject ropeObject = new GameObject("Left Player Blocker");
            rope = ropeObject.AddComponent<PlayerBlocker>();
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
        CableLengthUI.leftCurrentLengthStatic = 5f;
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
        Assert.True((blocker.blockerParent.transform.forward - (target.position - player.transform.position).normalized).magnitude < 1e-3f);
        Assert.False(blocker.paneCollider.enabled);

        player.transform.position = Vector3.zero;
        rope.thisRopeLocked = true;
        Host.Step(55);
        Assert.True(blocker.paneCollider.enabled);
        Assert.Equal(5f + 0.8660254f, blocker.blockerPane.transform.localPosition.z, 3);
        Assert.Equal(1f, target.velocity.y, 3);

        target.velocity = Vector3.zero;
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
        CableLengthUI.leftCableMaxLengthStatic = 5f;
        Host.Step();
        Assert.True(blocker.paneCollider.enabled);
        Assert.Equal(0f, target.velocity.y);

        NewBehaviourScript.leftStuckToRigidBodyTarget = false;
        Host.Step();
        Assert.False(blocker.paneCollider.enabled);
    }

    MakePlayerRBSwing swing;
    GameObject cart;

    void BuildMineCart()
    {
        Host.Build(() =>
        {
            player = new GameObject("Player") { tag = "Player" };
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
            cart.transform.position += Vector3.right * 0.5f;
            Host.Step();
        }
        Assert.True(swing.playerRB.isKinematic);
        Assert.False(swing.lowerSwingSection.GetComponent<Rigidbody>().isKinematic);
        Assert.True(player.transform.position.y > -5f);
        Assert.True(player.transform.position.y < -4.4f);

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
            cart.transform.position += Vector3.right * 0.1f;
            Host.Step();
        }
        Assert.False(swing.playerRB.isKinematic);
        player.transform.position = new Vector3(0f, -4f, 0f);
        for (int i = 0; i < 10; i++)
        {
            cart.transform.position += Vector3.right * 0.5f;
            Host.Step();
        }
        Assert.False(swing.playerRB.isKinematic);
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
        Assert.Equal(0.1f, track.timeOfLastSwitch, 4);
        Assert.Equal(0f, track.timeSinceSwitch);
        Host.Step(10);
        Assert.Equal(0.2f, track.timeSinceSwitch, 3);
    }
}
