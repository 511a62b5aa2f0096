/*
 * Drives the pause menu and the pause button with simulated key taps and frame steps, then checks
 * the static pause flag, Time.timeScale, the cursor and the menu texts after each input. The start
 * screen counts as paused, so the first escape both starts the game and unpauses it; after that p
 * toggles pause. With a projectile out, p refuses to pause and shows a message that clears after a
 * set time. Each test builds its own world before any input, so no state carries over between
 * tests.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PauseTests : LevelTest
{
    [Fact]
    public void The_game_starts_paused_on_the_start_screen_until_escape_and_p_pauses_and_resumes_it()
    {
        level = Level.Build();
        // Two frames run before the start-screen state is read, so the menu's start-up code has
        // already set pause, time scale and cursor.
        Host.Step(2);
        PauseMenuCanvas menu = level.pauseMenu;
        Assert.True(PauseMenuCanvas.GameIsPaused);
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal("Start Game", menu.continueText.text);
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        Assert.True(Cursor.visible);
        Assert.False(KeyboardInputs.mouseClicksInGameAllowed);
        Assert.True(menu.pauseMenuUI.activeSelf);

        Host.Tap("escape");
        Assert.False(PauseMenuCanvas.GameIsPaused);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        Assert.False(Cursor.visible);
        Assert.True(KeyboardInputs.mouseClicksInGameAllowed);
        Assert.False(menu.pauseMenuUI.activeSelf);
        Assert.Equal("Resume Game", menu.continueText.text);
        // The panel alpha is compared to three decimal places because colour channels are floats.
        Assert.Equal(0.8f, menu.panel.color.a, 3);

        Host.Tap("p");
        Assert.True(PauseMenuCanvas.GameIsPaused);
        Assert.Equal(0f, Time.timeScale);
        Host.Tap("p");
        Assert.False(PauseMenuCanvas.GameIsPaused);
        Assert.Equal("Resume Game", menu.continueText.text);
    }

    [Fact]
    public void P_with_a_projectile_out_shows_why_it_cannot_pause_and_clears_it_after_timerMax()
    {
        Play();
        Host.Tap("mouse0");
        Host.Tap("p");
        Assert.False(PauseMenuCanvas.GameIsPaused);
        Assert.Equal("Can't pause unless both projectiles are fully retracted", level.pauseMenu.paused.text);
        Assert.True(level.pauseMenu.pauseNope.isPlaying);
        // After 90 frames the refusal text is still shown; after 20 more, 110 in all, it is empty,
        // so the timeout falls between those two frame counts.
        Host.Step(90);
        Assert.Equal("Can't pause unless both projectiles are fully retracted", level.pauseMenu.paused.text);
        Host.Step(20);
        Assert.Equal("", level.pauseMenu.paused.text);
    }

    [Fact]
    public void L_before_the_goal_says_the_goal_must_be_reached_first()
    {
        Play();
        Host.Tap("l");
        Assert.Equal("Must reach the goal before resetting", level.pauseMenu.paused.text);
    }

    [Fact]
    public void While_paused_the_keyboard_and_mouse_labels_follow_KeyboardInputs_and_quit_asks_to_quit()
    {
        level = Level.Build();
        PauseMenuCanvas menu = level.pauseMenu;
        // Set before the first step so the menu label shows 2.5 with two decimals, as "2.50".
        KeyboardInputs.mouseSensitivity = 2.5f;
        Host.Step();
        Assert.Equal(Color.white, menu.germanKeyboard.color);
        Assert.Equal(Color.gray, menu.englishKeyboard.color);
        Assert.Equal("Invert Mouse", menu.mouseInverted.text);
        Assert.Equal("2.50", menu.mouseValue.text);

        GameObject.Find("Base Scripts").GetComponent<KeyboardInputs>().EnglishKeyBoard();
        KeyboardInputs.invertedMouse = true;
        Host.Step();
        Assert.Equal(Color.gray, menu.germanKeyboard.color);
        Assert.Equal(Color.white, menu.englishKeyboard.color);
        Assert.Equal("Un-Invert Mouse", menu.mouseInverted.text);

        menu.QuitGame();
        Assert.True(Host.QuitRequested);
    }

    [Fact]
    public void PauseButton_pauses_only_with_both_projectiles_waiting()
    {
        PauseButton button = null;
        Host.Build(() =>
        {
            // timerMax is cut to 1 so the refusal message at the end of the test clears within the
            // 55 steps below.
            button = Host.Placeholders(Make<PauseButton>("Pause Button"));
            button.timerMax = 1f;
        });
        Host.Tap("p");
        Assert.True(button.isPaused);
        Assert.Equal("Paused", button.paused.text);
        Assert.Equal(0f, Time.timeScale);
        Host.Tap("p");
        Assert.False(button.isPaused);
        Assert.Equal(1f, Time.timeScale);

        // Clearing the right hand's waiting flag stands for a projectile being out, so the next p
        // is refused instead of pausing.
        NewBehaviourScript.rightIsWaiting = false;
        Host.Tap("p");
        Assert.False(button.isPaused);
        Assert.Equal("Can't pause unless both hookshots are locked in", button.paused.text);
        Host.Step(55);
        Assert.Equal("", button.paused.text);
    }
}
