/*
 * Toggles a full freeze through Time.timeScale on the pause key, but only pauses while both
 * NewBehaviourScript waiting flags are set; otherwise it shows a refusal message that clears
 * itself after timerMax seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PauseButton : MonoBehaviour

{
	public bool isPaused;
	public Text paused;
	public float timerCounter;
	public float timerMax;
	public bool timerRunning;
	public AudioSource pauseNope;
	public AudioSource pauseAndUnpause;

	void Start ()
	{
		paused.text = "";
		paused.fontSize = 50;
	}
	
	void Update ()
	{
		if (Input.GetKeyDown(KeyboardInputs.pauseKey)) 
		{
			if (isPaused) 
			{
				Time.timeScale = 1;
				isPaused = false;
				paused.text = "";
				timerRunning = false;
				pauseAndUnpause.Play();
			}

			else if (NewBehaviourScript.leftIsWaiting && NewBehaviourScript.rightIsWaiting && !isPaused)
			{
				Time.timeScale = 0;
				paused.fontSize = 50;
				isPaused = true;
				paused.text = "Paused";
				timerRunning = false;
				pauseAndUnpause.Play();
			}

			else
			{
				paused.fontSize = 20;
				paused.text = "Can't pause unless both hookshots are locked in";
				timerRunning = true;
				timerCounter = Time.time;
				pauseNope.Play();
			}
		}
		
		// Time.time is scaled time; a refusal at 10 with timerMax 2 clears on the first frame at
		// or after 12.
		if (timerRunning && Time.time >= (timerCounter + timerMax))
		{
			timerRunning = false;
			paused.text = "";
		}
	}
}
