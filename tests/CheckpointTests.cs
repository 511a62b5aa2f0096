/*
 * Starts a level with Play, then adds checkpoint, respawn, fade-canvas and crash-sound objects
 * through Host.Build. It drives the player into those triggers by setting its position and
 * stepping a frame. The tests then read the static state of GoToLastCheckPoint and GameTimer, the
 * texts those scripts fill, the player's position and velocity, the waiting flags of both hands,
 * the black canvas's alpha and whether the crash sound plays. Every test calls Play before
 * AddCheckpoints, because the fields below are only filled inside the Build callback.
 */
using UnityEngine;
using Xunit;

public class CheckpointTests : LevelTest
{
    GoToLastCheckPoint respawn;
    CanvasGroup black;
    AudioSource crash;

    void AddCheckpoints()
    {
        Host.Build(() =>
        {
            Level.Add<Checkpoints>("LastCheckpoint").playerRB = level.player;
            // Triggers are placed by x along one line: checkpoint 1 at 10, the respawn at 20 and
            // checkpoint 0 at 30, so MoveTo picks a trigger by x alone.
            OneCheckPoint first = Host.Placeholders(Trigger<OneCheckPoint>("Checkpoint 1", new Vector3(10f, 1f, 0f)));
            first.checkpointOrderNumber = 1;
            first.displayText = "1";
            first.reportTimeAndTeleportations = true;
            // This checkpoint's order number is never set. The lower-order test relies on that
            // value not replacing checkpoint 1.
            OneCheckPoint earlier = Host.Placeholders(Trigger<OneCheckPoint>("Checkpoint 0", new Vector3(30f, 1f, 0f)));
            earlier.displayText = "0";
            respawn = Host.Placeholders(Trigger<GoToLastCheckPoint>("Respawn", new Vector3(20f, 1f, 0f)));
            // The L test expects a full reset to put the player at (0, 1, 0), the start this
            // respawn is given by name.
            respawn.startPositionObject = GameObject.Find("Start Cube");
            GameObject canvas = new GameObject("Black Canvas") { tag = "BlackCanvas" };
            black = canvas.AddComponent<CanvasGroup>();
            // The canvas starts clear, so the smash test can see it jump to fully black and then
            // fade.
            black.alpha = 0f;
            canvas.AddComponent<FadeUICanvas>();
            crash = Level.Add<AudioSource>("RobotCrashDestroy");
        });
    }

    void MoveTo(float x)
    {
        level.player.transform.position = new Vector3(x, 1f, 0f);
        // One frame after the teleport lets the triggers react to the player's new position.
        Host.Step();
    }

    [Fact]
    public void A_checkpoint_is_remembered_and_a_respawn_puts_the_player_back_there_with_both_projectiles_reset()
    {
        Play();
        AddCheckpoints();
        MoveTo(10f);
        Assert.Equal(1, GoToLastCheckPoint.lastCheckpointOrderNumber);
        Assert.Equal("1", GoToLastCheckPoint.numberToDisplay);
        Host.Step();
        Assert.Equal("1", respawn.meshText1.text);
        GameTimer timer = GameObject.Find("Base Scripts").GetComponent<GameTimer>();
        Assert.Equal("1\n", timer.checkpointNamesText.text);
        Assert.Equal("1", timer.currentCheckpoint.text);

        // The left mouse button sends the left hand out, so it stops waiting. The respawn further
        // down must set it waiting again.
        Host.Tap("mouse0");
        Host.Step(3);
        Assert.False(NewBehaviourScript.leftIsWaiting);
        // A nonzero velocity is set so that a zero velocity after the respawn shows the respawn
        // cleared it.
        level.player.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 0.01f);
        MoveTo(20f);
        Assert.True(level.player.transform.position == new Vector3(10f, 1f, 0f));
        Assert.True(level.player.GetComponent<Rigidbody>().velocity == Vector3.zero);
        Assert.Equal(1, GameTimer.teleportCount);
        Assert.True(NewBehaviourScript.leftIsWaiting);
        Assert.True(level.left.isWaiting);
        // This respawn has destroyRobotWithSmash left off, so the crash sound must stay silent.
        Assert.False(crash.isPlaying);
    }

    [Fact]
    public void A_checkpoint_of_a_lower_order_number_changes_nothing()
    {
        Play();
        AddCheckpoints();
        MoveTo(10f);
        MoveTo(30f);
        Assert.Equal(1, GoToLastCheckPoint.lastCheckpointOrderNumber);
        Assert.Equal("1", GoToLastCheckPoint.numberToDisplay);
        Assert.True(GoToLastCheckPoint.lastCheckpointPositionStatic == new Vector3(10f, 1f, 0f));
    }

    [Fact]
    public void A_smashing_respawn_plays_its_sound_and_fades_the_black_canvas_out_from_two_seconds_on()
    {
        Play();
        AddCheckpoints();
        respawn.destroyRobotWithSmash = true;
        MoveTo(20f);
        Assert.True(crash.isPlaying);
        Assert.Equal(1f, black.alpha);
        // After 95 more frames the canvas is still fully black, and 20 frames later it is partly
        // faded. The test's name puts the start of the fade at two seconds.
        Host.Step(95);
        Assert.Equal(1f, black.alpha);
        Host.Step(20);
        Assert.InRange(black.alpha, 0.01f, 0.99f);
        Host.Step(60);
        Assert.True(black.alpha <= 0f);
    }

    [Fact]
    public void L_resets_a_completed_level_to_the_start_and_does_nothing_before_the_goal()
    {
        Play();
        AddCheckpoints();
        MoveTo(10f);
        GameTimer timer = GameObject.Find("Base Scripts").GetComponent<GameTimer>();
        // Before the level is completed, L must leave the player and the remembered checkpoint as
        // they were.
        Host.Tap("l");
        Assert.True(level.player.transform.position == new Vector3(10f, 1f, 0f));
        Assert.Equal(1, GoToLastCheckPoint.lastCheckpointOrderNumber);

        timer.StartTimer();
        Host.Step(10);
        // The level is marked completed and the teleport count set to 2, so the reset below
        // visibly brings both back to zero.
        GameTimer.currentlLevelTimingObject.GetComponent<LevelTimingObject>().completedLevel = true;
        GameTimer.teleportCount = 2;
        Host.Step();
        Host.Tap("l");
        Assert.True(level.player.transform.position == new Vector3(0f, 1f, 0f));
        Assert.False(GameTimer.timerRunning);
        Assert.Equal(0f, GameTimer.currentTime);
        Assert.Equal(0, GameTimer.teleportCount);
        Assert.Equal(0, GoToLastCheckPoint.lastCheckpointOrderNumber);
        Assert.Equal("", timer.checkpointNamesText.text);
    }
}
