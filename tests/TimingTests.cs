/*
 * Checks the level timer. StartTimer counts on screen, and a goal trigger stops the timer and
 * records first, best and latest times with a message. The tests also cover the time format, the
 * timing screen text under another culture, the teleport counter, and switching levels through
 * start positions. Timer and Timing look their objects up on every read, so they follow a change
 * of current level. Run performs one timed run at the fixed step of 0.02 seconds and ends it by
 * moving the player into the goal.
 */
using System.Globalization;
using UnityEngine;
using Xunit;

public class TimingTests : LevelTest
{
    /// <summary>
    /// Looked up by name on each access rather than cached.
    /// </summary>
    GameTimer Timer { get { return GameObject.Find("Base Scripts").GetComponent<GameTimer>(); } }
    /// <summary>
    /// Follows the static current timing object, so it changes when a start position makes another
    /// level current.
    /// </summary>
    LevelTimingObject Timing { get { return GameTimer.currentlLevelTimingObject.GetComponent<LevelTimingObject>(); } }

    /// <summary>
    /// A trigger box at x = 10 carrying PauseTimer; moving the player there is what stops the
    /// timer.
    /// </summary>
    void AddGoal()
    {
        Host.Build(() =>
        {
            BoxCollider goal = Level.Add<BoxCollider>("Goal", null, new Vector3(10f, 1f, 0f));
            goal.isTrigger = true;
            goal.gameObject.AddComponent<PauseTimer>();
        });
    }

    /// <summary>
    /// Moves the player off the goal, starts the timer and steps round(seconds / 0.02) + 1 frames,
    /// e.g. 1.5 s gives 76 steps. It reads currentTime, then enters the goal so the run is
    /// recorded. The returned value is what the best and latest checks compare against.
    /// </summary>
    float Run(float seconds)
    {
        level.player.transform.position = new Vector3(0f, 1f, 0f);
        // Lets the move away from the goal take effect before timing restarts.
        Host.Step();
        Timer.StartTimer();
        // One extra frame, matching the 101 frames that yield 2 seconds below.
        Host.Step(1 + (int)System.Math.Round(seconds / 0.02f));
        float time = GameTimer.currentTime;
        level.player.transform.position = new Vector3(10f, 1f, 0f);
        Host.Step();
        return time;
    }

    [Fact]
    public void A_timed_run_counts_on_screen_and_the_goal_stops_it_with_first_best_and_latest_times()
    {
        Play();
        AddGoal();
        Assert.True(Timing.currentLevel);
        Assert.Same(GameObject.Find("Base Scripts").transform, Timing.transform.parent);
        Assert.Equal("00:00", Timer.onScreenTimer.text);

        Timer.StartTimer();
        // 101 frames of 0.02 s come to 2.0 s, so one of those frames adds no time.
        Host.Step(101);
        Assert.True(GameTimer.timerRunning);
        Assert.Equal(2f, GameTimer.currentTime, 3);
        Assert.Equal(Timer.getDisplayTimeFromFloat(GameTimer.currentTime), Timer.onScreenTimer.text);

        level.player.transform.position = new Vector3(10f, 1f, 0f);
        Host.Step();
        Assert.False(GameTimer.timerRunning);
        Assert.Equal("Well Done!", GameTimer.timeMessage);
        Assert.True(Timing.completedLevel);
        // On the first completion, best equals first.
        Assert.Equal(GameTimer.timeFirstStatic, GameTimer.timeBestStatic);
        Host.Step();
        Assert.True(GameTimer.currentLevelCompleted);

        float faster = Run(1.5f);
        // A faster run reports the gain in the 00:00.xx form.
        Assert.StartsWith("New best time by 00:00.", GameTimer.timeMessage);
        Assert.Equal(faster, GameTimer.timeBestStatic, 3);
        Assert.Equal(faster, GameTimer.timeLatestStatic, 3);

        // At 3 s this run is slower than the 1.5 s best, so only the latest time changes.
        float slower = Run(3f);
        Assert.Equal("You can do better.", GameTimer.timeMessage);
        Assert.Equal(faster, GameTimer.timeBestStatic, 3);
        Assert.Equal(slower, GameTimer.timeLatestStatic, 3);
    }

    [Fact]
    public void Times_show_as_minutes_seconds_and_hundredths()
    {
        Play();
        // 65.25 s is one minute and 5.25 s; zero is shown without hundredths.
        Assert.Equal("01:05.25", Timer.getDisplayTimeFromFloat(65.25f));
        Assert.Equal("00:07.50", Timer.getDisplayTimeFromFloat(7.5f));
        Assert.Equal("00:00", Timer.getDisplayTimeFromFloat(0f));
    }

    [Fact]
    public void The_timing_screen_shows_current_latest_best_first_and_the_message()
    {
        TimingScreen screen = null;
        Host.Build(() => screen = Host.Placeholders(Make<TimingScreen>("Timing Screen")));
        GameTimer.timeCurrentStatic = 3.25f;
        GameTimer.timeLatestStatic = 61f;
        GameTimer.timeBestStatic = 60.5f;
        GameTimer.timeFirstStatic = 70f;
        GameTimer.timeMessage = "Well Done!";
        Host.Step();
        // Lines run current, latest, best, first, then the message; 61 s reads 01:01.00.
        Assert.Equal("00:03.25\n01:01.00\n01:00.50\n01:10.00\nWell Done!", screen.timingScreenText.text);

        CultureInfo culture = CultureInfo.CurrentCulture;
        // German culture uses a decimal comma, yet the expected text keeps the dot. The original
        // culture is restored in finally so other tests are unaffected.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try
        {
            Host.Step();
            Assert.Equal("00:03.25\n01:01.00\n01:00.50\n01:10.00\nWell Done!", screen.timingScreenText.text);
        }
        finally { CultureInfo.CurrentCulture = culture; }
    }

    [Fact]
    public void The_teleport_count_shows_never_below_zero_and_deleteListOfCheckpoints_clears_the_lists()
    {
        Play();
        GameTimer.teleportCount = 3;
        Host.Step();
        Assert.Equal("3", Timer.teleportCounter.text);
        // A negative count is shown as 0.
        GameTimer.teleportCount = -2;
        Host.Step();
        Assert.Equal("0", Timer.teleportCounter.text);

        Timer.checkpointNamesText.text = "1\n";
        // Invoked by name through SendMessage on the Base Scripts object.
        GameObject.Find("Base Scripts").SendMessage("deleteListOfCheckpoints");
        Assert.Equal("", Timer.checkpointNamesText.text);
    }

    [Fact]
    public void Enabling_another_start_position_moves_the_player_and_makes_its_level_current()
    {
        Play();
        PlayerStartPosition second = null;
        LevelTimingObject level2 = null;
        Host.Build(() =>
        {
            second = Make<PlayerStartPosition>("Start Position 2");
            second.startCube = new GameObject("Start Cube 2");
            second.startCube.transform.position = new Vector3(30f, 1f, 0f);
            level2 = Make<LevelTimingObject>("Level 2 Timing");
            level2.levelNumber = 2;
            level2.lastTimeMessage = "Try level 2";
            second.levelTimingObject = level2.gameObject;
            // Built inactive so that activating it below runs its enable logic during the test.
            second.gameObject.SetActive(false);
        });
        second.gameObject.SetActive(true);
        // The player is moved onto the start cube at x = 30.
        Assert.True(level.player.transform.position == new Vector3(30f, 1f, 0f));
        Assert.Same(level2.gameObject, GameTimer.currentlLevelTimingObject);
        Assert.Equal(2, LaunchMethodUI.currentLevelIntStatic);
        Assert.Equal("Try level 2", GameTimer.timeMessage);
        Assert.True(level2.currentLevel);
    }
}
