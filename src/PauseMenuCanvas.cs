/*
 * Drives the in-game menu: it opens paused on an opaque start screen and toggles pausing by
 * freezing Time.timeScale, freeing the cursor and blocking in-game clicks. It refuses to pause,
 * and answers the reset key, with a timed message while either NewBehaviourScript waiting flag is
 * unset. The static GameIsPaused is the flag other code can read. The first Resume turns the start
 * screen into the regular semi-transparent pause screen. While paused, each frame refreshes the
 * keyboard, mouse-inversion and sensitivity labels from KeyboardInputs.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PauseMenuCanvas : MonoBehaviour
{
    public Image panel;
    public bool startScreen = true;
    public static bool GameIsPaused;
    public GameObject pauseMenuUI;
    public AudioSource pauseAndUnpause;
    public AudioSource pauseNope;
    public Text paused;
    public float timerCounter;
    public float timerMax;
    public bool timerRunning;
    public Text continueText;
    public Text germanKeyboard;
    public Text englishKeyboard;
    public Text mouseInverted;
    public Text mouseValue;
    public bool pausedAfterFirstFrame = true;
    public bool pauseNextFrame = false;
    
    void Start ()
    {
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;
        // Pause runs here with pauseNextFrame still false, so the pause sound plays at startup.
        Pause();
        paused.text = "";
        paused.fontSize = 20;
        continueText.text = "Start Game";
        panel.color = new Color (panel.color.r,panel.color.g,panel.color.b, 1f);
    }
	
	void Update ()
	{
        // Set on the first Update through pausedAfterFirstFrame, so on the second frame Pause runs
        // again without sound and the flag is cleared; after that this branch never fires again.
        if (pauseNextFrame)
        {
            Pause();
            pauseNextFrame = false;
        }

		if (Input.GetKeyDown(KeyboardInputs.pauseKey) || Input.GetKeyDown(KeyCode.Escape)) 
		{
			if (GameIsPaused) 
			{
				Resume();
			}

            else if(NewBehaviourScript.leftIsWaiting && NewBehaviourScript.rightIsWaiting)
            {
                Pause();
            }

            else
            {
                paused.text = "Can't pause unless both projectiles are fully retracted";
                timerRunning = true;
                timerCounter = Time.time;
                pauseNope.Play();
            }
		}

        // Both checks run independently; when both fail, the second message overwrites the first
        // and the refusal sound plays twice.
        if (Input.GetKeyDown(KeyboardInputs.resetLevelKey))
        {
            if (!NewBehaviourScript.rightIsWaiting || !NewBehaviourScript.leftIsWaiting)
            {
                paused.text = "Can't reset unless both projectiles are fully retracted";
                timerRunning = true;
                timerCounter = Time.time;
                pauseNope.Play();
            }

            if (!GameTimer.currentLevelCompleted)
            {
                paused.text = "Must reach the goal before resetting";
                timerRunning = true;
                timerCounter = Time.time;
                pauseNope.Play();
            }
        }

        // Time.time stops advancing while timeScale is 0, so a message set during a pause stays
        // until the game resumes.
        if (timerRunning && Time.time >= (timerCounter + timerMax))
        {
            timerRunning = false;
            paused.text = "";
        }

        if (GameIsPaused)
        {
			//keyboard type
			if (KeyboardInputs.germanKeyboard)
            {
				germanKeyboard.color = Color.white;
            }

			else
			{
				germanKeyboard.color = Color.gray;
			}

			if (KeyboardInputs.englishKeyboard)
			{
				englishKeyboard.color = Color.white;
			}

			else
			{
				englishKeyboard.color = Color.gray;
			}

            if(KeyboardInputs.invertedMouse)
            {
                mouseInverted.text = "Un-Invert Mouse";
            }

            else
            {
                mouseInverted.text = "Invert Mouse";
            }

            // The custom format drops a zero integer part and keeps two decimals: 0.5 shows as
            // .50, 1.25 as 1.25.
            mouseValue.text = KeyboardInputs.mouseSensitivity.ToString("#.00");
        }

        if (pausedAfterFirstFrame)
        {
            pauseNextFrame = true;
            pausedAfterFirstFrame = false;
        }
    }

	public void Resume()
	{
		pauseMenuUI.SetActive(false);
		Time.timeScale = 1;
		GameIsPaused = false;
		Cursor.lockState = CursorLockMode.Locked;
		Cursor.visible = false;
		KeyboardInputs.mouseClicksInGameAllowed = true;
		pauseAndUnpause.Play();

        // True only until the first Resume, which is the press of Start Game.
        if (startScreen)
        {
            startScreenToPauseScreen();
        }
	}

	void Pause()
	{
		pauseMenuUI.SetActive(true);
		Time.timeScale = 0;
		GameIsPaused = true;
		Cursor.lockState = CursorLockMode.Confined;
		Cursor.lockState = CursorLockMode.None;
		Cursor.visible = true;
		KeyboardInputs.mouseClicksInGameAllowed = false;

        if (!pauseNextFrame)
        {
            pauseAndUnpause.Play();
        }
    }
		
   public void LoadMenu()
   {
        Debug.Log("Loading Menu...");
   }

   public void QuitGame()
   {
        Debug.Log("Quitting Game...");
        Application.Quit();
   }

    void startScreenToPauseScreen()
    {
        startScreen = false;
        panel.color = new Color(panel.color.r, panel.color.g, panel.color.b, 0.8f);
        continueText.text = "Resume Game";
        continueText.fontSize = 35;
    }
}
