/*
 * Tests level completion, resets and scene loaders against scenes registered with the host as
 * build callbacks. Register builds Level 1 with a goal trigger at x 10 that names Level 2 and
 * holds the Level 1 timing object, loads it, steps two frames and taps escape to leave the start
 * screen. Tests then move the player into the goal or call loader methods, and check which scene
 * is loaded, which objects survive, and how the static and timing state changed.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class SceneLoadingTests : LevelTest
{
    /// <summary>
    /// Assigned inside the Level 1 build callback, so after each reload it refers to the newest
    /// goal.
    /// </summary>
    LoadNextScene goal;

    void Register()
    {
        Host.RegisterScene("Level 1", () =>
        {
            // Rebuilt on every load of Level 1, so level.player points to a new object after each
            // reload.
            level = Level.Build();
            Host.Build(() =>
            {
                BoxCollider box = Level.Add<BoxCollider>("Goal", null, new Vector3(10f, 1f, 0f));
                box.isTrigger = true;
                goal = box.gameObject.AddComponent<LoadNextScene>();
                goal.nextSceneName = "Level 2";
                goal.currentlLevelTimingObject = GameObject.Find("Level 1 Timing");
            });
        });
        Host.RegisterScene("Level 2", () => new GameObject("Level 2 Marker"));
        Host.LoadScene("Level 1");
        Host.Step(2);
        // Escape starts the game from the paused start screen so that triggers and input take
        // effect.
        Host.Tap("escape");
    }

    [Fact]
    public void The_player_entering_the_goal_with_both_projectiles_waiting_loads_the_next_scene()
    {
        Register();
        LevelTimingObject timing = GameObject.Find("Level 1 Timing").GetComponent<LevelTimingObject>();
        // Set nonzero so that the reset to 0 on finishing the level can be seen.
        GoToLastCheckPoint.lastCheckpointOrderNumber = 3;
        level.player.transform.position = new Vector3(10f, 1f, 0f);
        Host.Step();
        // Finishing moves the timing flags from the current level to the previous level.
        Assert.False(timing.currentLevel);
        Assert.True(timing.previousLevel);
        Assert.Equal(0, GoToLastCheckPoint.lastCheckpointOrderNumber);
        Assert.Equal("Level 2", Host.LoadedScene);
        Assert.NotNull(GameObject.Find("Level 2 Marker"));
        Assert.Null(GameObject.Find("RigidBodyFPSController"));
        // Unity's == reports a destroyed object as null, so this checks that the old player was
        // destroyed by the scene change.
        Assert.True(level.player == null);
    }

    [Fact]
    public void The_goal_with_a_projectile_out_loads_nothing()
    {
        Register();
        // The click fires a projectile, so the goal refuses to load the next scene.
        Host.Tap("mouse0");
        level.player.transform.position = new Vector3(10f, 1f, 0f);
        Host.Step(2);
        Assert.Equal("Level 1", Host.LoadedScene);
        Assert.NotNull(GameObject.Find("RigidBodyFPSController"));
    }

    [Fact]
    public void LevelReset_clicks_and_the_ResetObject_button_reload_the_first_scene()
    {
        Register();
        GameObject first = level.player;
        LevelReset reset = null;
        Host.Build(() => reset = Make<LevelReset>("Reset Button"));
        // Calls the click handler directly with a pointer event on the current event system, which
        // causes the reload on the next step.
        reset.OnPointerClick(new PointerEventData(EventSystem.current));
        Host.Step();
        Assert.True(first == null);
        Assert.Equal("Level 1", Host.LoadedScene);
        GameObject second = level.player;
        Assert.NotNull(second);

        Host.Build(() =>
        {
            GameObject forced = new GameObject("Forced Reset");
            forced.AddComponent<GUITexture>();
            forced.AddComponent<ForcedReset>();
        });
        // Tapping the ResetObject input reloads once more, destroying the second player and
        // building a new one.
        Host.Tap("ResetObject");
        Assert.True(second == null);
        Assert.NotNull(level.player);
    }

    static SceneAndURLLoader Loader()
    {
        SceneAndURLLoader loader = null;
        Host.Build(() =>
        {
            loader = Make<SceneAndURLLoader>("Scene Loader");
            // The pause menu is made a child of the loader object.
            Make<PauseMenu>("Pause Menu", loader.gameObject);
        });
        return loader;
    }

    [Fact]
    public void SceneAndURLLoader_turns_the_pause_menu_off_loads_the_scene_and_opens_addresses()
    {
        Register();
        SceneAndURLLoader loader = Loader();
        // Time is stopped first; SceneLoad restores timeScale to 1 at once, while the scene itself
        // changes on the next step.
        Time.timeScale = 0f;
        loader.SceneLoad("Level 2");
        Assert.Equal(1f, Time.timeScale);
        Host.Step();
        Assert.Equal("Level 2", Host.LoadedScene);

        loader.LoadURL("http://localhost/help");
        Assert.Equal("http://localhost/help", Host.OpenedURL);
    }

    [Fact]
    public void A_scene_name_not_registered_loads_nothing_and_is_logged()
    {
        Register();
        SceneAndURLLoader loader = Loader();
        loader.SceneLoad("Nowhere");
        Host.Step();
        Assert.Equal("Level 1", Host.LoadedScene);
        // The unknown name appears quoted in a logged error, and Level 1 stays loaded.
        Assert.Contains(Host.Errors, e => e.Contains("'Nowhere'"));
    }

    [Fact]
    public void MenuSceneLoader_makes_its_menu_once()
    {
        GameObject menu = null;
        MenuSceneLoader loader = null;
        Host.Build(() =>
        {
            menu = new GameObject("Menu");
            loader = Make<MenuSceneLoader>("Menu Loader");
            loader.menuUI = menu;
        });
        Host.Step(3);
        // After three frames exactly one Menu(Clone) exists, so the loader does not create the
        // menu again on later frames.
        Assert.Single(Object.FindObjectsOfType<Transform>(), t => t.name == "Menu(Clone)");
    }
}
