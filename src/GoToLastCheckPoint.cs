/*
 * A trigger volume that handles the player's return after a fall or crash. On entry it either
 * resets the whole level or moves the player to the static last checkpoint position with velocity
 * zeroed. It can also play a crash sound and fade the screen. It then raises the static
 * GoToTheCheckPoint event, counting a teleport only for non-reset volumes. Each frame it also
 * polls the reset key and shows the shared checkpoint number on a TextMeshPro label.
 */
using UnityEngine;
using TMPro;

public class GoToLastCheckPoint : MonoBehaviour
{
    public bool resetLevel;
    public GameObject playerOB;
    public Rigidbody playerRB;
    public TextMeshPro meshText1;

    public static event ResetAProjectile GoToTheCheckPoint;
    public delegate void ResetAProjectile();

    public bool destroyRobotWithSmash;
    public bool displayTextUpdate;
    public GameObject robotCrashDestroyObject;
    public AudioSource robotCrashDestroy;

    public Checkpoints cp;

    public GameObject startPositionObject;

    public FadeUICanvas fadeToBlack;

    public static string numberToDisplay;
    public static Vector3 lastCheckpointPositionStatic = new Vector3();

    public static int lastCheckpointOrderNumber = new int();

    void Start()
    {
        playerOB = GameObject.FindWithTag("Player");
        fadeToBlack = GameObject.FindWithTag("BlackCanvas").GetComponent<FadeUICanvas>();
        playerRB = playerOB.GetComponent<Rigidbody>();
        robotCrashDestroyObject = GameObject.Find("RobotCrashDestroy");
        robotCrashDestroy = robotCrashDestroyObject.GetComponent<AudioSource>();
        numberToDisplay = "";
        
        // Each instance writes the start position here, so the respawn point begins at the level
        // start.
        lastCheckpointPositionStatic = startPositionObject.transform.position;
    }

    private void OnEnable()
    {
        // Subscribing here and unsubscribing in OnDisable keeps disabled objects from receiving
        // checkpoint events.
        OneCheckPoint.OnTriggered += UpdateText;
    }

    // Update is called once per frame
    void Update()
    {
        // This overwrites the label every frame, so text set by UpdateText shows only until the
        // next Update.
        meshText1.text = numberToDisplay;

        if (Input.GetKey(KeyboardInputs.resetLevelKey))
        {
            resetLevelFunction();
        }

    }

    private void OnDisable()
    {
            OneCheckPoint.OnTriggered -= UpdateText;
    }

    private void UpdateText()
    {
        if (displayTextUpdate == true)
        {
            meshText1.text = cp.displayMeshText;
        }

    }

    void resetLevelFunction()
    {
        // A reset happens only when both NewBehaviourScript waiting flags are set and the level is
        // completed. Otherwise both the key and the trigger do nothing.
        if (NewBehaviourScript.rightIsWaiting && NewBehaviourScript.leftIsWaiting && GameTimer.currentLevelCompleted)
            {
            GameTimer.timerRunning = false;
            playerRB.velocity = Vector3.zero;
            lastCheckpointOrderNumber = 0;
            GameTimer.currentTime = 0f;
            playerOB.transform.position = startPositionObject.transform.position;
            GameTimer.teleportCount = 0;
            // This calls any deleteListOfCheckpoints method on the object named "Base Scripts",
            // such as the one in GameTimer, to clear the on-screen checkpoint lists.
            GameObject.Find("Base Scripts").SendMessage("deleteListOfCheckpoints");
            
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            // The checkpoint object is looked up on each entry rather than cached.
            cp = GameObject.Find("LastCheckpoint").GetComponent<Checkpoints>();

            if (resetLevel == true)
            {
                resetLevelFunction();
            }

            else
            {
                playerRB.velocity = Vector3.zero;
                playerOB.transform.position = lastCheckpointPositionStatic;
            }

            if (destroyRobotWithSmash)
            {
                robotCrashDestroy.Play();
                fadeToBlack.FadeMe();
            }

            // The event is raised, and a teleport counted, only when it has subscribers. Reset
            // volumes never add to the count.
            if (GoToTheCheckPoint != null)
            {
                if (resetLevel == false)
                {
                    GameTimer.teleportCount += 1;
                }
                GoToTheCheckPoint();
            }
        }
    }

}
