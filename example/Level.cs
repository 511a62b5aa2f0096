/*
 * Builds a small playable scene in code: a floor, a tagged wall, and a character root that holds
 * the HUD and menus, a rigidbody player with a camera, and a hand, projectile and cable for each
 * side. Build runs Make inside Host.Build, so all the references are wired before any script
 * wakes. Make must keep its order: MakeUI first, then the player and camera, then MakeHand, whose
 * hands hang from the camera and read the player, then the body and rope scripts, which take the
 * hands. At the end, Host.Placeholders gives blank values to the script references that are still
 * null.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;

/// <summary>
/// One small level built from the game's scripts, as a Unity scene would hold them: the player on
/// a floor, both hands with their projectiles and cables, the HUD and menus, and a wall ahead
/// tagged with the first material.
/// </summary>
public class Level
{
    /// <summary>
    /// Make and its helpers fill these handles, so callers can read them after Build returns, for
    /// example the HUD texts, the pause menu and the help overlay.
    /// </summary>
    public GameObject player, camera, wall, helpOverlay;
    public StickToSurface left, right;
    public LaunchMethodUI launchMethodUI;
    public PauseMenuCanvas pauseMenu;
    public UIData uiData;
    public RopeWork ropeWork;
    public NewBehaviourScript body;
    public RigidbodyFirstPersonController controller;
    public GameObject launcherUI;

    /// <summary>
    /// Parents with worldPositionStays false, so localPosition is measured from the parent, or from
    /// the world when parent is null, and then returns the component T that was added.
    /// </summary>
    public static T Add<T>(string name, Transform parent, Vector3 localPosition) where T : Component
    {
        GameObject g = new GameObject(name);
        g.transform.SetParent(parent, false);
        g.transform.localPosition = localPosition;
        return g.AddComponent<T>();
    }
    public static T Add<T>(string name, Transform parent = null) where T : Component
    {
        return Add<T>(name, parent, Vector3.zero);
    }

    /// <summary>
    /// The level is returned only after Host.Build has run Make and finished the build, so every
    /// field is set by the time the caller sees it.
    /// </summary>
    public static Level Build()
    {
        Level level = new Level();
        Host.Build(() => level.Make());
        return level;
    }

    void Make()
    {
        // The floor is 1 unit thick and centred at y -0.5, so its top lies at y 0; it is 40 by 40
        // around the origin.
        BoxCollider floor = Add<BoxCollider>("Floor", null, new Vector3(0f, -0.5f, 0f));
        floor.size = new Vector3(40f, 1f, 40f);
        // The wall is 6 wide, 6 high and 2 deep, centred at (0, 1.5, 6), so it spans z 5 to 7 in
        // front of the player. Its tag matches the tag of the first material slot, which both
        // hands select at the start.
        BoxCollider wallBox = Add<BoxCollider>("Wall", null, new Vector3(0f, 1.5f, 6f));
        wallBox.size = new Vector3(6f, 6f, 2f);
        wall = wallBox.gameObject;
        wall.tag = "Green";

        // The character root sits at the origin. MakeUI can run before the player exists because
        // it needs none of the player objects.
        Transform character = new GameObject("Character").transform;
        Transform ui = new GameObject("UI and Base Scripts").transform;
        ui.SetParent(character, false);
        MakeUI(ui);

        // The player stands 1 unit above the root, at world (0, 1, 0) on the floor. Freezing
        // rotation stops physics from tipping the body, and the player object and its sphere share
        // layer 9.
        player = new GameObject("RigidBodyFPSController") { tag = "Player", layer = 9 };
        player.transform.SetParent(character, false);
        player.transform.localPosition = new Vector3(0f, 1f, 0f);
        player.AddComponent<Rigidbody>().freezeRotation = true;
        player.AddComponent<CapsuleCollider>();
        controller = player.AddComponent<RigidbodyFirstPersonController>();
        SphereCollider playerSphere = Add<SphereCollider>("Player Sphere", player.transform);
        playerSphere.gameObject.layer = 9;
        // The camera sits 0.6 above the player, at world y 1.6. Both hands are parented to it, so
        // it must exist before MakeHand runs.
        camera = Add<Camera>("Main Camera", player.transform, new Vector3(0f, 0.6f, 0f)).gameObject;
        camera.tag = "MainCamera";

        left = MakeHand("Left", true, character);
        right = MakeHand("Right", false, character);

        // The body script shares the controller's camera, rigidbody and capsule and takes both
        // hand containers and projectiles, so the hands must be built first.
        body = player.AddComponent<NewBehaviourScript>();
        body.cam = camera.GetComponent<Camera>();
        body.playerRB = player.GetComponent<Rigidbody>();
        body.playerHitBox = player;
        body.m_Capsule = player.GetComponent<CapsuleCollider>();
        body.leftHand = left.thisHandContainer;
        body.rightHand = right.thisHandContainer;
        body.leftProjectile = left.gameObject;
        body.rightProjectile = right.gameObject;

        // Each blocker is an unparented object with one child pane, which places it at the root of
        // the hierarchy.
        ropeWork = Add<RopeWork>("Rope Work", character);
        ropeWork.playerRB = player;
        ropeWork.projectileLeft = left.gameObject;
        ropeWork.projectileRight = right.gameObject;
        ropeWork.playerSphere = playerSphere.gameObject;
        ropeWork.blockerObjectLeft = new GameObject("Left Player Blocker");
        ropeWork.blockerPaneLeft = new GameObject("Left Blocker Pane");
        ropeWork.blockerPaneLeft.transform.SetParent(ropeWork.blockerObjectLeft.transform, false);
        ropeWork.blockerObjectRight = new GameObject("Right Player Blocker");
        ropeWork.blockerPaneRight = new GameObject("Right Blocker Pane");
        ropeWork.blockerPaneRight.transform.SetParent(ropeWork.blockerObjectRight.transform, false);
        ropeWork.blockerObjectMiddle = new GameObject("Middle Player Blocker");
        ropeWork.blockerPaneMiddle = new GameObject("Middle Blocker Pane");
        ropeWork.blockerPaneMiddle.transform.SetParent(ropeWork.blockerObjectMiddle.transform, false);

        // The start cube copies the player's world position, (0, 1, 0) here, so it must be set
        // after the player is placed. This script and its timing object are made before the final
        // fill, so only their other null references get blanks.
        PlayerStartPosition start = Add<PlayerStartPosition>("Start Position");
        start.startCube = new GameObject("Start Cube");
        start.startCube.transform.position = player.transform.position;
        start.levelTimingObject = Add<LevelTimingObject>("Level 1 Timing").gameObject;

        // Item already gave the launchers and cables theirs, with no level timing object.
        foreach (MonoBehaviour script in Object.FindObjectsOfType<MonoBehaviour>())
            if (!(script is LauncherSettings)) Host.Placeholders(script);
    }

    /// <summary>
    /// Builds one side: a hand under the camera, a container 0.2 ahead of it, and a projectile in
    /// the container that carries StickToSurface, wired to the camera, the player, its own cable
    /// line and its blocker. isLeft picks mouse button 0 or 1 and blocker layer 11 or 12.
    /// </summary>
    StickToSurface MakeHand(string side, bool isLeft, Transform character)
    {
        GameObject hand = new GameObject(side + " Hand");
        hand.transform.SetParent(camera.transform, false);
        GameObject container = new GameObject(side + " Hand Container");
        container.transform.SetParent(hand.transform, false);
        container.transform.localPosition = new Vector3(0f, 0f, 0.2f);

        GameObject projectile = new GameObject(side + " Projectile") { layer = 14 };
        projectile.transform.SetParent(container.transform, false);
        projectile.AddComponent<Rigidbody>();
        projectile.AddComponent<SphereCollider>().radius = 0.1f;
        StickToSurface s = projectile.AddComponent<StickToSurface>();
        s.leftOrRight = isLeft;
        s.mouseButtonNumber = isLeft ? 0 : 1;
        s.speedofreturn = 20f;
        s.rb = projectile.GetComponent<Rigidbody>();
        s.thisProjectile = projectile;
        s.projectileRenderObject = Add<MeshRenderer>(side + " Projectile Render", projectile.transform).gameObject;
        // The cable's line renderer hangs from the character root, not from the projectile, so it
        // does not follow the projectile's transform.
        s.thisLineRender = Add<LineRenderer>(side + " Cable Line", character);
        s.cam = camera.GetComponent<Camera>();
        s.thisHand = hand;
        s.thisHandContainer = container;
        s.characterParent = character.gameObject;
        s.playerCH = player;
        s.playerRB = player.GetComponent<Rigidbody>();
        // The pane that stops a missed shot at the cable's end, on the layer a bump into it is not heard.
        s.projectileBlockerObject = new GameObject(side + " Projectile Blocker");
        // The pane sits 10.2 along its blocker's local z, is 50 by 50 wide and 0.1 thick, and
        // belongs to an unparented blocker object.
        BoxCollider pane = Add<BoxCollider>(side + " Projectile Blocker Pane", s.projectileBlockerObject.transform, new Vector3(0f, 0f, 10.2f));
        pane.size = new Vector3(50f, 50f, 0.1f);
        pane.gameObject.layer = isLeft ? 11 : 12;
        s.projectileBlockerPane = pane.gameObject;
        return s;
    }

    static Text Label(string name, Transform parent) { return Add<Text>(name, parent); }

    /// <summary>
    /// Builds everything under ui: the input and timer scripts, four material slots, the launcher
    /// HUD with two button lists, the held launchers and cables, the pause menu and the help
    /// overlay. It sets uiData, launchMethodUI, launcherUI, pauseMenu and helpOverlay.
    /// </summary>
    void MakeUI(Transform ui)
    {
        GameObject baseScripts = new GameObject("Base Scripts");
        baseScripts.transform.SetParent(ui, false);
        baseScripts.AddComponent<KeyboardInputs>();
        baseScripts.AddComponent<GameTimer>();

        GameObject materials = new GameObject("Material UI");
        materials.transform.SetParent(ui, false);
        uiData = materials.AddComponent<UIData>();
        // Slot i takes tags[i], so material1 is the Green slot, which matches the wall's tag.
        string[] tags = { "Green", "Pink", "Orange", "Turquoise" };
        GameObject[] slots = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            slots[i] = new GameObject("Material " + (i + 1)) { tag = tags[i] };
            slots[i].transform.SetParent(materials.transform, false);
        }
        uiData.material1 = slots[0]; uiData.material2 = slots[1]; uiData.material3 = slots[2]; uiData.material4 = slots[3];
        uiData.leftMaterialNumber = 1;
        uiData.rightMaterialNumber = 1;
        uiData.leftMaterialUpKey = "up";
        uiData.leftMaterialDownKey = "down";
        // The right hand steps up with the right arrow key and down with the left arrow key.
        uiData.rightMaterialUpKey = "right";
        uiData.rightMaterialDownKey = "left";
        uiData.selectedFontSize = 20;
        uiData.unselectedFontSize = 14;

        launcherUI = new GameObject("Launcher UI");
        launcherUI.transform.SetParent(ui, false);
        launchMethodUI = launcherUI.AddComponent<LaunchMethodUI>();
        LaunchMethodUI l = launchMethodUI;
        l.leftCableNameText = Label("Left Cable Name", ui); l.rightCableNameText = Label("Right Cable Name", ui);
        l.leftCableMaxLengthText = Label("Left Max Length", ui); l.rightCableMaxLengthText = Label("Right Max Length", ui);
        l.leftCurrentLengthText = Label("Left Current Length", ui); l.rightCurrentLengthText = Label("Right Current Length", ui);
        l.leftCableTightText = Label("Left Tight", ui); l.rightCableTightText = Label("Right Tight", ui);
        l.leftCableStuckText = Label("Left Stuck", ui); l.rightCableStuckText = Label("Right Stuck", ui);
        l.leftCableLockedText = Label("Left Locked", ui); l.rightCableLockedText = Label("Right Locked", ui);
        l.readyIndicatorLeft = Add<MeshRenderer>("Left Ready Indicator", ui).gameObject;
        l.readyIndicatorRight = Add<MeshRenderer>("Right Ready Indicator", ui).gameObject;
        l.selectedLeftColour = new Color32(0, 0, 255, 255);
        l.selectedRightColour = new Color32(255, 0, 0, 255);
        l.unselectedColour = new Color32(255, 255, 255, 255);
        foreach (string list in new[] { "Launcher List New", "Cable List New" })
        {
            GameObject lines = new GameObject(list);
            lines.transform.SetParent(ui, false);
            // maxLines is read from the LaunchMethodUI just as it was added, before any script
            // wakes. Each list gets buttons named 1 to maxLines, and none when maxLines is 0 or
            // less.
            for (int n = 1; n <= l.maxLines; n++)
            {
                Button button = Add<Button>(n.ToString(), lines.transform);
                button.gameObject.AddComponent<Image>();
                // Each button points back at the launcher UI object, and the Label gives it a
                // child Text.
                button.gameObject.AddComponent<ButtonSelectsCurrentObject>().LaunchMethodUI = launcherUI;
                Label("Text", button.transform);
            }
        }
        // Each side holds one Spring launcher with strength 20 and one Rope cable with length 10,
        // all four under the launcher UI object.
        Item("Left Launcher", launcherUI.transform, true, false, true, "Spring", 20f);
        Item("Right Launcher", launcherUI.transform, false, true, true, "Spring", 20f);
        Item("Left Cable", launcherUI.transform, true, false, false, "Rope", 10f);
        Item("Right Cable", launcherUI.transform, false, true, false, "Rope", 10f);

        GameObject pauseCanvas = new GameObject("Pause Menu Canvas");
        pauseCanvas.transform.SetParent(ui, false);
        pauseMenu = pauseCanvas.AddComponent<PauseMenuCanvas>();
        pauseMenu.pauseMenuUI = new GameObject("Pause Menu");
        pauseMenu.pauseMenuUI.transform.SetParent(pauseCanvas.transform, false);
        // The paused message sits on the canvas itself, while the continue text sits inside the
        // pause menu object.
        pauseMenu.paused = Label("Paused Message", pauseCanvas.transform);
        pauseMenu.continueText = Label("Continue", pauseMenu.pauseMenuUI.transform);
        pauseMenu.timerMax = 2f;

        helpOverlay = new GameObject("Help Overlay");
        helpOverlay.transform.SetParent(ui, false);
        // The help overlay object is kept apart from its HelpOverlayUI script, which only holds a
        // reference to it.
        Add<HelpOverlayUI>("Help", ui).helpOverlayGameObject = helpOverlay;
    }

    /// <summary>A launcher or cable under the given parent: held in a hand when one is named.</summary>
    public static LauncherSettings Item(string name, Transform parent, bool leftHand, bool rightHand, bool launcher, string displayName, float value)
    {
        // The flags come in exclusive pairs from one bool: launcher or cable, and spring type or
        // cable type. value becomes launcherStrength for a launcher and cableLength for a cable.
        LauncherSettings item = Add<LauncherSettings>(name, parent);
        item.gameObject.AddComponent<MeshRenderer>();
        item.gameObject.AddComponent<BoxCollider>().isTrigger = true;
        item.isLauncher = launcher;
        item.isCable = !launcher;
        item.launcherTypeSpring1 = launcher;
        item.cableTypeCable1 = !launcher;
        item.heldByPlayer = leftHand || rightHand;
        item.leftHand = leftHand;
        item.rightHand = rightHand;
        item.displayName = displayName;
        if (launcher) item.launcherStrength = value; else item.cableLength = value;
        // The fill only touches references that are still null, so the fields set above survive
        // it; levelTimingObject is then cleared back to null after it was given a blank.
        Host.Placeholders(item).levelTimingObject = null;
        return item;
    }
}
