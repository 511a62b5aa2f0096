/*
 * Builds a small scene for each test with Host.Build and checks three scripts. The first is the
 * crosshair, which switches to a distance marker when its ray hits within a hand's cable length.
 * The second is a target that swaps to its outlined material while a hand of its colour can reach
 * it. The third is StickyOrUnsticky, which swaps a tag and a material. The scripts read static
 * fields, such as cable lengths and current hand materials, that are set after the build, and
 * every change is followed by Host.Step before the assertions.
 */
using UnityEngine;
using Xunit;

public class CrosshairAndOutlineTests : SceneTest
{
    [Fact]
    public void A_hit_within_a_hands_cable_length_shows_that_hands_distance_crosshair()
    {
        CrosshairDistanceRaycast crosshair = null;
        GameObject camera = null;
        Host.Build(() =>
        {
            GameObject player = new GameObject("Player");
            camera = new GameObject("Camera") { tag = "MainCamera" };
            camera.AddComponent<Camera>();
            // With a box of unit size, the wall's near face is half a unit in front of its centre
            // at 6.5, which gives the 6 m hit asserted below.
            Make<BoxCollider>("Wall").transform.position = new Vector3(0f, 0f, 6.5f);
            crosshair = Host.Placeholders(Make<CrosshairDistanceRaycast>("Crosshair"));
            crosshair.playerRB = player.AddComponent<Rigidbody>();
            player.GetComponent<Rigidbody>().useGravity = false;
        });
        // The left reach of 10 covers the 6 m hit, so the left hand shows the distance crosshair.
        // The right reach of 5 does not, so the right hand keeps its default one.
        CableLengthUI.leftCableMaxLengthStatic = 10f;
        CableLengthUI.rightCableMaxLengthStatic = 5f;
        Host.Step();
        Assert.Equal(6f, crosshair.hitPointDistance, 3);
        Assert.True(crosshair.distanceIndicatorCrosshair.activeSelf);
        Assert.False(crosshair.defaultCrosshair.activeSelf);
        Assert.False(crosshair.distanceIndicatorCrosshairRight.activeSelf);
        Assert.True(crosshair.defaultCrosshairRight.activeSelf);
        Assert.True(crosshair.distanceIndicatorOn);

        // Turned 180 degrees, the camera looks away from the wall, nothing is hit, and the
        // crosshair falls back to default.
        camera.transform.rotation = Quaternion.Euler(0f, 180f, 0f);
        Host.Step();
        Assert.True(crosshair.defaultCrosshair.activeSelf);
        Assert.False(crosshair.distanceIndicatorCrosshair.activeSelf);
        Assert.False(crosshair.distanceIndicatorOn);
    }

    /// <summary>
    /// Builds a green ColorSelector at the given position. It gets a child named "Sphere Collider"
    /// with a renderer and collider, found later by that name, and an Outline object, made with the
    /// target's object, that also carries a renderer and collider.
    /// </summary>
    ColorSelector Target(Vector3 position, out TurnOffAtStart outline)
    {
        ColorSelector target = Make<ColorSelector>("Target");
        target.transform.position = position;
        target.green = true;
        GameObject sphere = new GameObject("Sphere Collider");
        // Passing false keeps the zero local position, so the sphere sits exactly at the target's
        // position.
        sphere.transform.SetParent(target.transform, false);
        sphere.AddComponent<MeshRenderer>();
        sphere.AddComponent<SphereCollider>();
        outline = Make<TurnOffAtStart>("Outline", target.gameObject);
        outline.gameObject.AddComponent<MeshRenderer>();
        outline.gameObject.AddComponent<SphereCollider>();
        Host.Placeholders(target);
        return target;
    }

    [Fact]
    public void A_target_shows_its_outline_while_a_hand_with_its_material_can_reach_it()
    {
        ColorSelector target = null;
        TurnOffAtStart outline = null;
        OutlineOnCorrectDistance legacy = null;
        Host.Build(() =>
        {
            new GameObject("RigidBodyFPSController");
            // The target is 8 m along z from the origin, where the only other object is made. The
            // reaches below are chosen on either side of that distance.
            target = Target(new Vector3(0f, 0f, 8f), out outline);
            legacy = Make<OutlineOnCorrectDistance>("Legacy Outline", target.gameObject);
            legacy.gameObject.AddComponent<MeshRenderer>();
        });
        // The left hand is green with a reach of 10, at least the 8 m to the target, so the target
        // is expected to be outlined.
        UIData.currentLeftMaterial = "Green";
        UIData.currentRightMaterial = "Blue";
        LaunchMethodUI.leftCableMaxLengthStatic = 10f;
        LaunchMethodUI.rightCableMaxLengthStatic = 10f;
        Host.Step();
        MeshRenderer sphere = target.transform.Find("Sphere Collider").GetComponent<MeshRenderer>();
        Assert.Equal("Green", sphere.tag);
        // The separate outline and legacy renderers end up switched off, and the outline is shown
        // only through the sphere's material.
        Assert.False(outline.GetComponent<MeshRenderer>().enabled);
        Assert.False(outline.GetComponent<SphereCollider>().enabled);
        Assert.False(legacy.GetComponent<MeshRenderer>().enabled);
        Assert.Same(target.greenOutlined, sphere.material);

        // The left reach drops to 5, below 8, and the right hand is blue, so no hand qualifies and
        // the normal material returns.
        LaunchMethodUI.leftCableMaxLengthStatic = 5f;
        Host.Step();
        Assert.Same(target.greenNormal, sphere.material);

        // The right hand turns green with a reach of 10, which is enough to outline the target
        // again.
        UIData.currentRightMaterial = "Green";
        Host.Step();
        Assert.Same(target.greenOutlined, sphere.material);

        // With neither hand green, even a reach of 50 leaves the target unoutlined.
        UIData.currentLeftMaterial = "Blue";
        UIData.currentRightMaterial = "Blue";
        LaunchMethodUI.leftCableMaxLengthStatic = 50f;
        Host.Step();
        Assert.Same(target.greenNormal, sphere.material);
    }

    [Fact]
    public void StickyOrUnsticky_swaps_the_tag_and_material_while_not_sticky_and_back()
    {
        StickyOrUnsticky sticky = null;
        GameObject sphere = null;
        // The sphere's first material is kept here so the test can check that the same instance is
        // put back.
        Material original = new Material();
        Host.Build(() =>
        {
            sphere = new GameObject("Sphere Collider") { tag = "Green" };
            sticky = Host.Placeholders(Make<StickyOrUnsticky>("Sticky"));
            sticky.SphereColliderObject = sphere;
            sticky.materialRenderer = sphere.AddComponent<MeshRenderer>();
            sticky.materialRenderer.material = original;
        });
        // The first frame starts the script before stickyOrNot is changed, so the swap is made by
        // a script that has already started.
        Host.Step();
        sticky.stickyOrNot = false;
        Host.Step();
        Assert.Equal("Unsticky", sphere.tag);
        Assert.Same(sticky.unstickyMaterial, sticky.materialRenderer.material);
        sticky.stickyOrNot = true;
        Host.Step();
        // Turning sticky back on restores the original tag and the very same Material instance.
        Assert.Equal("Green", sphere.tag);
        Assert.Same(original, sticky.materialRenderer.material);
    }
}
