/*
 * Checks standalone scripts, each built fresh inside Host.Build. They cover rope drawing, stoppers
 * along the hand lines, a cylinder pointer, a ring builder and a spinner, camera switching, tag
 * search, saving a transform, and objects that outlive a scene reload. The rest are event system
 * creation, hand animation keys, TextMesh Pro input validators and an alpha click mask. Most tests
 * step a few frames, then read public fields or the resulting transforms and renderers. The static
 * flags on NewBehaviourScript stand for the hands' state wherever a script reads them.
 */
using System.IO;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class VisualsAndUtilitiesTests : SceneTest
{
    [Fact]
    public void The_rope_hangs_in_fifteen_sections_from_its_anchor_with_the_weight_at_its_end()
    {
        Rope3 rope = null;
        Transform weight = null;
        Host.Build(() =>
        {
            rope = Make<Rope3>("Rope");
            rope.gameObject.AddComponent<LineRenderer>();
            rope.whatTheRopeIsConnectedTo = new GameObject("Anchor").transform;
            rope.whatTheRopeIsConnectedTo.position = new Vector3(0f, 10f, 0f);
            weight = new GameObject("Weight").transform;
            rope.whatIsHangingFromTheRope = weight;
        });
        // 100 frames let the rope settle before its points are read.
        Host.Step(100);
        LineRenderer line = rope.GetComponent<LineRenderer>();
        Assert.Equal(15, line.positionCount);
        Assert.Equal(0.2f, line.startWidth);
        // The first point sits exactly at the anchor at (0, 10, 0).
        Assert.True(line.GetPosition(0) == new Vector3(0f, 10f, 0f));
        for (int i = 1; i < 15; i++)
        {
            // Each of the 14 gaps is 0.45 to 0.65 long and each point is lower than the one
            // before, so the rope hangs downward.
            Assert.InRange(Vector3.Distance(line.GetPosition(i - 1), line.GetPosition(i)), 0.45f, 0.65f);
            Assert.True(line.GetPosition(i).y < line.GetPosition(i - 1).y);
        }
        // The weight sits on the last of the 15 points, straight below the anchor, facing up.
        Assert.True(weight.position == line.GetPosition(14));
        Assert.Equal(0f, weight.position.x, 3);
        Assert.True((weight.forward - Vector3.up).magnitude < 1e-3f);
    }

    [Fact]
    public void While_the_left_hand_sticks_a_PlayerSphere_is_placed_at_the_projectile_and_q_shortens_it()
    {
        LeftLineRender render = null, right = null;
        Host.Build(() =>
        {
            Player(new Vector3(0f, 1f, 0f));
            render = Host.Placeholders(Make<LeftLineRender>("Left Line Render"));
            // Only this render is marked as the left hand; the right one keeps the default value.
            render.leftOrRight = true;
            render.thisProjectile.transform.position = new Vector3(0f, 1f, 8f);
            render.thisHand.transform.position = new Vector3(0f, 1f, 0.5f);
            right = Host.Placeholders(Make<LeftLineRender>("Right Line Render"));
            right.thisProjectile.transform.position = new Vector3(0f, 1f, 8f);
        });
        Host.Step();
        // While both hands wait, no stoppers exist.
        Assert.False(render.playerstopperexists || render.stopperexists);

        // Both hands stop waiting and the left sticks. On the next frame the left render places a
        // PlayerSphere at the projectile, and both renders place a BallSphere.
        NewBehaviourScript.leftIsWaiting = false;
        NewBehaviourScript.rightIsWaiting = false;
        NewBehaviourScript.leftIsSticking = true;
        Host.Step();
        Assert.True(render.playerstopperexists);
        Assert.Equal("PlayerSphere(Clone)", render.playerStopper.name);
        Assert.True(render.playerStopper.transform.position == new Vector3(0f, 1f, 8f));
        GameObject[] stoppers = { render.projectileStopper, right.projectileStopper };
        Assert.Equal("BallSphere(Clone)", stoppers[0].name);
        Assert.True(right.stopperexists);
        // A further frame keeps the same stoppers instead of making new ones.
        Host.Step();
        Assert.Same(stoppers[0], render.projectileStopper);
        Assert.Same(stoppers[1], right.projectileStopper);

        render.thisProjectile.transform.position = new Vector3(0f, 1f, 9f);
        Host.Step();
        // The projectile moves to z = 9, but the player sphere follows by only 2 × 0.02 = 0.04 per
        // frame, reaching z = 8.04.
        Assert.Equal(8f + 2f * 0.02f, render.playerStopper.transform.position.z, 4);

        Host.SetInput("q");
        Host.Step(10);
        // Holding q for 10 frames shrinks the z scale by 0.015 each frame: 1 − 0.15 = 0.85.
        Assert.Equal(1f - 0.15f, render.playerStopper.transform.localScale.z, 3);
        Host.SetInput("y");
        Host.Step(20);
        // Holding y grows it back, ending above 1 but by at most one 0.015 step.
        Assert.True(render.playerStopper.transform.localScale.z <= 1f + 0.015f);
        Assert.True(render.playerStopper.transform.localScale.z > 1f);
    }

    [Fact]
    public void The_cylinder_points_at_the_hand_while_the_projectile_is_out_and_hides_while_it_waits()
    {
        PointCylinderAtHand pointer = null;
        Host.Build(() =>
        {
            pointer = Host.Placeholders(Make<PointCylinderAtHand>("Cylinder Pivot"));
            pointer.leftOrRight = false;
            pointer.cylinder = Make<MeshRenderer>("Cylinder", pointer.gameObject).gameObject;
            pointer.thisHand.transform.position = new Vector3(5f, 0f, 0f);
            // The hand is at +x and the waiting point at −z, so the two states face different
            // ways.
            pointer.pointHereWhenWaiting.transform.position = new Vector3(0f, 0f, -5f);
        });
        Host.Step();
        Assert.False(pointer.cylinder.GetComponent<Renderer>().enabled);
        // The right hand still waits, so the cylinder is hidden and the pivot faces the waiting
        // point at −z.
        Assert.True((pointer.transform.forward - -Vector3.forward).magnitude < 1e-4f);

        NewBehaviourScript.rightIsWaiting = false;
        Host.Step();
        Assert.True(pointer.cylinder.GetComponent<Renderer>().enabled);
        // Once the hand stops waiting, the cylinder shows and the pivot turns to the hand at +x.
        Assert.True((pointer.transform.forward - Vector3.right).magnitude < 1e-4f);
    }

    [Fact]
    public void The_ring_gets_its_sections_each_turned_a_further_step_about_z()
    {
        InstantiateCircle circle = null;
        Host.Build(() =>
        {
            circle = Make<InstantiateCircle>("Ring Builder");
            circle.centerOfShip = new GameObject("Center Of Ship");
            circle.centerOfPlatformRing = new GameObject("Platform Ring");
            circle.platformSector = new GameObject("Sector");
            circle.numberOfSections = 3;
            // Three sections at 90 degrees each give z angles 0, 90 and 180.
            circle.degreesPerTurn = 90f;
        });
        Host.Step();
        Transform ring = circle.centerOfPlatformRing.transform;
        Assert.Equal(3, ring.childCount);
        Assert.Equal("Sector(Clone)", ring.GetChild(0).name);
        Assert.Equal(0f, ring.GetChild(0).eulerAngles.z, 3);
        Assert.Equal(90f, ring.GetChild(1).eulerAngles.z, 3);
        Assert.Equal(180f, ring.GetChild(2).eulerAngles.z, 3);
    }

    [Fact]
    public void SpinFree_turns_its_object_or_its_parent_about_up_either_way()
    {
        SpinFree own = null, parent = null;
        Host.Build(() =>
        {
            own = Make<SpinFree>("Spinner");
            own.spin = true;
            own.speed = 50f;
            parent = Make<SpinFree>("Child Spinner", new GameObject("Spun Parent"));
            parent.spin = true;
            parent.spinParent = true;
            parent.clockwise = false;
            parent.speed = 50f;
        });
        // 10 frames at 50 degrees per second × 0.02 s give 10 degrees. The counter-clockwise
        // parent reaches −10, read as 350, and its child shares that angle.
        Host.Step(10);
        Assert.Equal(10f, own.transform.eulerAngles.y, 2);
        Assert.Equal(350f, parent.transform.parent.eulerAngles.y, 2);
        Assert.Equal(350f, parent.transform.eulerAngles.y, 2);
        // With spin off, the angle holds at 10.
        own.spin = false;
        Host.Step(10);
        Assert.Equal(10f, own.transform.eulerAngles.y, 2);
    }

    [Fact]
    public void NextCamera_shows_the_next_object_and_its_name_wrapping_around()
    {
        CameraSwitch cameras = null;
        GameObject a = null, b = null;
        Host.Build(() =>
        {
            cameras = Make<CameraSwitch>("Camera Switch");
            a = new GameObject("Camera A");
            b = new GameObject("Camera B");
            cameras.objects = new[] { a, b };
            cameras.text = Make<Text>("Camera Name");
        });
        // Right after building, the first object's name is shown.
        Assert.Equal("Camera A", cameras.text.text);
        cameras.NextCamera();
        Assert.Equal("Camera B", cameras.text.text);
        Assert.False(a.activeSelf);
        Assert.True(b.activeSelf);
        // Past the last object the switch wraps to the first, with only the shown one active.
        cameras.NextCamera();
        Assert.Equal("Camera A", cameras.text.text);
        Assert.True(a.activeSelf);
        Assert.False(b.activeSelf);
    }

    [Fact]
    public void The_searcher_lists_the_children_with_its_tag_at_any_depth()
    {
        GameObjectSearcher searcher = null;
        Host.Build(() =>
        {
            searcher = Make<GameObjectSearcher>("Searcher");
            searcher.searchTag = "Enemy";
            GameObject near = new GameObject("Near") { tag = "Enemy" };
            near.transform.SetParent(searcher.transform);
            GameObject middle = new GameObject("Middle");
            middle.transform.SetParent(searcher.transform);
            GameObject deep = new GameObject("Deep") { tag = "Enemy" };
            deep.transform.SetParent(middle.transform);
            // Outside is tagged but not under the searcher, so it is excluded; untagged Middle is
            // skipped, but its child Deep is found.
            new GameObject("Outside") { tag = "Enemy" };
        });
        Host.Step();
        Assert.Equal(new[] { "Near", "Deep" }, searcher.actors.ConvertAll(g => g.name).ToArray());
    }

    [Fact]
    public void A_saved_position_rotation_and_scale_are_restored()
    {
        PositionSave save = null;
        Host.Build(() => save = Make<PositionSave>("Saved"));
        save.transform.position = new Vector3(1f, 2f, 3f);
        save.transform.rotation = Quaternion.Euler(0f, 45f, 0f);
        save.transform.localScale = new Vector3(2f, 2f, 2f);
        // Position, rotation and scale are all saved and restored together.
        save.SavePosition();
        save.transform.position = Vector3.zero;
        save.transform.rotation = Quaternion.identity;
        save.transform.localScale = Vector3.one;
        save.RestorePosition();
        Assert.True(save.transform.position == new Vector3(1f, 2f, 3f));
        Assert.True(save.transform.rotation == Quaternion.Euler(0f, 45f, 0f));
        Assert.True(save.transform.localScale == new Vector3(2f, 2f, 2f));
    }

    [Fact]
    public void The_first_camera_UI_and_sky_loaded_after_time_zero_outlive_a_scene_reload_whose_new_copies_destroy_themselves()
    {
        // The Level scene makes the camera, UI and sky objects plus a forced reset object.
        Host.RegisterScene("Level", () =>
        {
            Make<destroyCameraWhenNewCameraEnters>("Camera");
            Make<destroyUIWhenNewCameraEnters>("UI");
            Make<DestroySkyBoxWhenNewEnters>("Sky");
            GameObject forced = new GameObject("Forced Reset");
            forced.AddComponent<GUITexture>();
            forced.AddComponent<ForcedReset>();
        });
        // Frames run before the load so the scene arrives after time zero.
        Host.Step(3);
        Host.LoadScene("Level");
        Host.Step(5);
        GameObject[] first = { GameObject.Find("Camera"), GameObject.Find("UI"), GameObject.Find("Sky") };
        GameObject reset = GameObject.Find("Forced Reset");
        // After the reset input, the reset object is gone and only the first copy of each of the
        // three scripts remains.
        Host.Tap("ResetObject");
        Host.Step();
        Assert.True(reset == null);
        Assert.Same(first[0], Assert.Single(Object.FindObjectsOfType<destroyCameraWhenNewCameraEnters>()).gameObject);
        Assert.Same(first[1], Assert.Single(Object.FindObjectsOfType<destroyUIWhenNewCameraEnters>()).gameObject);
        Assert.Same(first[2], Assert.Single(Object.FindObjectsOfType<DestroySkyBoxWhenNewEnters>()).gameObject);
    }

    [Fact]
    public void An_EventSystem_is_made_only_when_none_exists()
    {
        Host.Build(() => Make<EventSystemChecker>("Checker"));
        EventSystem made = Object.FindObjectOfType<EventSystem>();
        Assert.NotNull(made);
        // The created EventSystem's input module is forced active.
        Assert.True(made.GetComponent<StandaloneInputModule>().forceModuleActive);
        // A second checker finds the existing EventSystem and adds none.
        Host.Build(() => Make<EventSystemChecker>("Checker 2"));
        Assert.Single(Object.FindObjectsOfType<EventSystem>());
    }

    [Fact]
    public void Keys_1_and_2_set_the_hand_animation()
    {
        TempTriggerHandAnimation hand = null;
        Host.Build(() => hand = Host.Placeholders(Make<TempTriggerHandAnimation>("Hand")));
        // Key 1 sets startAnimation true; key 2 sets it false.
        Host.Tap("1");
        Assert.True(hand.handLifter.GetBool("startAnimation"));
        Host.Tap("2");
        Assert.False(hand.handLifter.GetBool("startAnimation"));
    }

    [Fact]
    public void Digits_pass_the_validators_and_typing_a_number_formats_it_as_a_phone_number()
    {
        TMP_InputValidator digits = ScriptableObject.CreateInstance<TMP_DigitValidator>();
        string text = "12";
        int caret = 2;
        Assert.Equal('7', digits.Validate(ref text, ref caret, '7'));
        Assert.Equal(3, caret);
        Assert.Equal("127", text);
        // A non-digit returns char 0 and leaves text and caret unchanged.
        Assert.Equal((char)0, digits.Validate(ref text, ref caret, 'a'));
        Assert.Equal(3, caret);
        Assert.Equal("127", text);

        TMP_InputValidator phone = ScriptableObject.CreateInstance<TMP_PhoneNumberValidator>();
        text = "";
        caret = 0;
        // Each digit is accepted while the validator rebuilds the text as (123) 456-7890; the
        // caret ends at 14, its length.
        foreach (char c in "1234567890") Assert.Equal(c, phone.Validate(ref text, ref caret, c));
        Assert.Equal("(123) 456-7890", text);
        Assert.Equal(14, caret);
        // Once the number is full, a '-' is rejected and the text is kept.
        Assert.Equal((char)0, phone.Validate(ref text, ref caret, '-'));
        Assert.Equal("(123) 456-7890", text);
    }

    /// <summary>
    /// A 4 × 4 texture whose columns 2 and 3 are opaque and 0 and 1 fully transparent (i % 4 is the
    /// column), on a centered sprite.
    /// </summary>
    static AlphaButtonClickMask Mask(bool readable)
    {
        AlphaButtonClickMask mask = null;
        Host.Build(() =>
        {
            Texture2D texture = new Texture2D(4, 4) { isReadable = readable };
            Color32[] pixels = new Color32[16];
            for (int i = 0; i < 16; i++) pixels[i] = new Color32(255, 255, 255, (byte)(i % 4 >= 2 ? 255 : 0));
            texture.SetPixels32(pixels);
            Image image = Make<Image>("Button");
            image.sprite = Sprite.Create(texture, new Rect(0, 0, 4, 4), new Vector2(0.5f, 0.5f));
            mask = image.gameObject.AddComponent<AlphaButtonClickMask>();
        });
        Host.Step();
        return mask;
    }

    [Fact]
    public void Clicks_pass_only_where_the_sprite_is_opaque()
    {
        AlphaButtonClickMask mask = Mask(true);
        // The point at +x lands on the opaque right half and the point at −x on the transparent
        // left half.
        Assert.True(mask.IsRaycastLocationValid(new Vector2(25f, 0f), null));
        Assert.False(mask.IsRaycastLocationValid(new Vector2(-25f, 0f), null));
    }

    [Fact]
    public void An_unreadable_texture_is_reported_at_start()
    {
        // Console output is captured to read the error logged at start, then stdout is restored in
        // finally.
        TextWriter stdout = System.Console.Out;
        StringWriter log = new StringWriter();
        System.Console.SetOut(log);
        Host.Quiet = false;
        try { Mask(false); }
        finally { System.Console.SetOut(stdout); }
        Assert.Contains("Error: This script need an Image with a readbale Texture2D to work.", log.ToString());
    }
}
