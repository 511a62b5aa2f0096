/*
 * Runs one tutorial panel. Start writes a title, a text block, up to four step lines and an
 * optional goal line into assigned UI Text elements. Update then checks each unfinished step every
 * frame, either against its key (press or hold) or against a specialInput condition read from
 * other classes' static flags. Each finished step is counted once in stepsCompleted and
 * recoloured. When the count reaches stepsToComplete, the title gets "Complete!", doorBlocker is
 * deactivated and the panel is hidden two seconds later. goalReached is only read here, so
 * something else has to set it for the goal to count.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialObjectScript : MonoBehaviour
{ //used for things like IDS doors etc
    /// <summary>
    /// Gates all step checks in Update. Start sets it true and completion sets it false.
    /// </summary>
    public bool runSteps;
    public int orderNumber;
    public string onScreenTextBlock;
    public string tutorialTitle;

    public int stepsToComplete;
    /// <summary>
    /// Once this is true, Update keeps runSteps false on every frame, because the count stays
    /// reached.
    /// </summary>
    public bool completedAllSteps;
    public bool specialInputs;
    public bool doStepsInOrder;
    public bool step1Complete;
    public bool step2Complete;
    public bool step3Complete;
    public bool step4Complete;
    public bool step1PressOrHold; //false = press, true = hold
    public bool step2PressOrHold; //false = press, true = hold
    public bool step3PressOrHold; //false = press, true = hold
    public bool step4PressOrHold; //false = press, true = hold
    public bool specialInput1;//used for more complicated inputs in the func specialInput i.e. need to hold a key with the rope swing sticking to a specific place etc
    public bool specialInput2;//used for more complicated inputs in the func specialInput i.e. need to hold a key with the rope swing sticking to a specific place etc
    public bool specialInput3;//used for more complicated inputs in the func specialInput i.e. need to hold a key with the rope swing sticking to a specific place etc
    public bool specialInput4;//used for more complicated inputs in the func specialInput i.e. need to hold a key with the rope swing sticking to a specific place etc
    public int specialInput1Number;
    public int specialInput2Number;
    public int specialInput3Number;
    public int specialInput4Number;

    /// <summary>
    /// Raised once per finished step and once for the goal, and compared against stepsToComplete at
    /// the end of every Update.
    /// </summary>
    public int stepsCompleted;

    public bool goalReached;

    /// <summary>
    /// Keeps the goal from being counted again on later frames while goalReached stays true.
    /// </summary>
    bool goalReachedAdded;
    public bool requiresReachingGoal;

    public string step1Text;
    public string step1KeyName;
    public string step1KeyString;

    public string step2Text;
    public string step2KeyName;
    public string step2KeyString;

    public string step3Text;
    public string step3KeyName;
    public string step3KeyString;

    public string step4Text;
    public string step4KeyName;
    public string step4KeyString;

    public string step5Text;
    public string step5KeyName;
    public string step5KeyString;

    public GameObject baseScripts;
    public GameObject tutorialTextsOnScreen;
    public GameObject doorBlocker;

    /// <summary>
    /// Public loop counter reused by both setup loops in Start.
    /// </summary>
    public int i;

    KeyboardInputs keyboardInputs;

    public Text onScreenTitleText;
    public Text onScreenTextBlockText;
    public Text onScreenTextStep1;
    public Text onScreenTextStep2;
    public Text onScreenTextStep3;
    public Text onScreenTextStep4;
    public Text onScreenTextStep5;
    /// <summary>
    /// Colour applied to a finished step line and to the title on completion. Finished lines also
    /// shrink from font size 25 to 20.
    /// </summary>
    public Color32 completedStep;
    /// <summary>
    /// Time.time of the first frame after completion. The panel is hidden once two seconds have
    /// passed since then.
    /// </summary>
    float timeOfCompletion;
    bool completedTimerRunning;

    /// <summary>
    /// Start runs only once per component, so when a finished tutorial is re-enabled, this is what
    /// keeps its steps from running again.
    /// </summary>
    void OnEnable()
    {
        if (completedAllSteps)
        {
            runSteps = false;
        }
    }

    void Start()
    {
        // Every label starts white and empty, so only configured steps show text and none begins
        // in the completed colour.
        onScreenTitleText.color = Color.white;
        onScreenTextBlockText.color = Color.white;
        onScreenTextStep1.color = Color.white;
        onScreenTextStep2.color = Color.white;
        onScreenTextStep3.color = Color.white;
        onScreenTextStep4.color = Color.white;
        onScreenTextStep5.color = Color.white;
        onScreenTitleText.text = "";
        onScreenTextBlockText.text = "";
        onScreenTextStep1.text = "";
        onScreenTextStep2.text = "";
        onScreenTextStep3.text = "";
        onScreenTextStep4.text = "";
        onScreenTextStep5.text = "";

        onScreenTextStep1.fontSize = 25;
        onScreenTextStep2.fontSize = 25;
        onScreenTextStep3.fontSize = 25;
        onScreenTextStep4.fontSize = 25;
        onScreenTextStep5.fontSize = 25;

        // The KeyboardInputs component is found by this exact hierarchy path. If the object is
        // renamed or moved, Find returns null and the GetComponent call below fails.
        baseScripts = GameObject.Find("/Character/UI and Base Scripts/Base Scripts");
        runSteps = true;
        stepsCompleted = 0;
        keyboardInputs = baseScripts.GetComponent<KeyboardInputs>();


        i = 0;
        // Each pass fills one step line, with i from 0 to 3 mapping to steps 1 to 4. A step with
        // empty text keeps its blank label.
        while (i < 4)
        {
            if (i == 0 && step1Text != "")
            {
                onScreenTextStep1.text = step1Text;
                if (step1KeyName != "")
                {
                    // Reflection reads the KeyboardInputs field whose name is step1KeyName, so the
                    // name must exactly match a public field holding a string key name. The result
                    // is shown to the player and also used by Update's key checks.
                    step1KeyString = (string)keyboardInputs.GetType().GetField(step1KeyName).GetValue(keyboardInputs);
                    onScreenTextStep1.text = step1Text + " = " + step1KeyString;
                }
                if (doStepsInOrder)
                {
                    // With doStepsInOrder, the label gets a number prefix. For example, step text
                    // "Jump" with key string "space" gives "1. Jump = space".
                    onScreenTextStep1.text = (i + 1).ToString() + ". " + onScreenTextStep1.text;
                }
            }
            if (i == 1 && step2Text != "")
            {
                onScreenTextStep2.text = step2Text;
                if (step2KeyName != "")
                {
                    // Same field lookup as step 1, this time against step2KeyName.
                    step2KeyString = (string)keyboardInputs.GetType().GetField(step2KeyName).GetValue(keyboardInputs);
                    onScreenTextStep2.text = step2Text + " = " + step2KeyString;
                }
                if (doStepsInOrder)
                {
                    onScreenTextStep2.text = (i + 1).ToString() + ". " + onScreenTextStep2.text;
                }
            }
            if (i == 2 && step3Text != "")
            {
                onScreenTextStep3.text = step3Text;
                if (step3KeyName != "")
                {
                    step3KeyString = (string)keyboardInputs.GetType().GetField(step3KeyName).GetValue(keyboardInputs);
                    onScreenTextStep3.text = step3Text + " = " + step3KeyString;
                }
                if (doStepsInOrder)
                {
                    onScreenTextStep3.text = (i + 1).ToString() + ". " + onScreenTextStep3.text;
                }
            }
            if (i == 3 && step4Text != "")
            {
                onScreenTextStep4.text = step4Text;
                if (step4KeyName != "")
                {
                    step4KeyString = (string)keyboardInputs.GetType().GetField(step4KeyName).GetValue(keyboardInputs);
                    onScreenTextStep4.text = step4Text + " = " + step4KeyString;
                }
                if (doStepsInOrder)
                {
                    onScreenTextStep4.text = (i + 1).ToString() + ". " + onScreenTextStep4.text;
                }
            }
            i += 1;
        }

        //to make sure we don't put down 5 points when the 2nd or 3rd steps are empty
        i = 0;
        while (i < 4)
        {
            if (i == 1)
            {
                if (i + 1 > stepsToComplete)
                {
                    onScreenTextStep2.text = "";
                }
            }
            if (i == 2)
            {
                if (i + 1 > stepsToComplete)
                {
                    onScreenTextStep3.text = "";
                }
            }
            if(i == 3)
            {
                if (i + 1 > stepsToComplete)
                {
                    onScreenTextStep4.text = "";
                }
            }
            i += 1;
        }

        if (requiresReachingGoal)
        {
            stepsToComplete += 1;
            onScreenTextStep5.text = step5Text;
        }

        onScreenTitleText.text = tutorialTitle;
        onScreenTextBlockText.text = onScreenTextBlock;

    }

    /// <summary>
    /// Maps a code to a live condition read from other classes' static flags. Any code not listed,
    /// or a listed code whose condition is false, returns false. The condition is read on the frame
    /// the step is tested, so the state only has to hold for that one frame.
    /// </summary>
    bool specialInput(int specialInputNumber)
    {
        // Codes 101 to 104 test whether the up, down, left or right flag of
        // WhatIsVisibleUpDownLeftRight is set.
        if(specialInputNumber == 101)
        {
            if(WhatIsVisibleUpDownLeftRight.upIsVisible == true)
            {
                return true;
            }
        }
        if (specialInputNumber == 102)
        {
            if (WhatIsVisibleUpDownLeftRight.downIsVisible == true)
            {
                return true;
            }
        }
        if (specialInputNumber == 103)
        {
            if (WhatIsVisibleUpDownLeftRight.leftIsVisible == true)
            {
                return true;
            }
        }
        if (specialInputNumber == 104)
        {
            if (WhatIsVisibleUpDownLeftRight.rightIsVisible == true)
            {
                return true;
            }
        }
        // Codes 151 to 153 test the left side's shooting, sticking and returning flags, and codes
        // 156 to 158 test the same flags for the right side.
        if (specialInputNumber == 151)
        {
            if (NewBehaviourScript.leftIsShooting == true)
            {
                return true;
            }
        }
        if (specialInputNumber == 152)
        {
            if (NewBehaviourScript.leftIsSticking == true)
            {
                return true;
            }
        }
        if (specialInputNumber == 153)
        {
            if (NewBehaviourScript.leftIsReturning == true)
            {
                return true;
            }
        }
        if (specialInputNumber == 156)
        {
            if (NewBehaviourScript.rightIsShooting == true)
            {
                return true;
            }
        }
        if (specialInputNumber == 157)
        {
            if (NewBehaviourScript.rightIsSticking == true)
            {
                return true;
            }
        }
        if (specialInputNumber == 158)
        {
            if (NewBehaviourScript.rightIsReturning == true)
            {
                return true;
            }
        }
        // Code 202 needs both conditions in the same frame: not grounded while the left side is
        // sticking.
        if (specialInputNumber == 202)
        {
            if (NewBehaviourScript.IsGrounded == false && NewBehaviourScript.leftIsSticking == true)
            {
                return true;
            }
        }
        if (specialInputNumber == 203)
        {
            if (RopeWork.leftWindingUp == true)
            {
                return true;
            }
        }
        if (specialInputNumber == 204)
        {
            if (RopeWork.rightWindingUp == true)
            {
                return true;
            }
        }
        if (specialInputNumber == 205)
        {
            if (NewBehaviourScript.pushingBackFromWall == true)
            {
                return true;
            }
        }
        if (specialInputNumber == 206)
        {
            if (RopeWork.leftWindingDown == true)
            {
                return true;
            }
        }
        if (specialInputNumber == 207)
        {
            if (RopeWork.rightWindingDown == true)
            {
                return true;
            }
        }
        if (specialInputNumber == 208)
        {
            // Code 208 holds only while neither side is sticking.
            if (NewBehaviourScript.leftIsSticking == false && NewBehaviourScript.rightIsSticking == false)
            {
                return true;
            }
        }
        return false;
    }

    void Update()
    {
        // Keeps the text panel active while steps run. Once runSteps is false, the panel is no
        // longer re-activated here, so the delayed hide below stays in effect.
        if (runSteps)
        {
            tutorialTextsOnScreen.transform.gameObject.SetActive(true);
        }
        if (runSteps)
        {
            if (goalReached)
            {
                if (goalReachedAdded == false)
                {
                    stepsCompleted += 1;
                    goalReachedAdded = true;
                    onScreenTextStep5.color = completedStep;
                    onScreenTextStep5.fontSize = 20;
                }
            }
            // A step whose text is empty is never tested and so never completes. With
            // doStepsInOrder, that also keeps every later step locked.
            if (step1Text != "")
            {
                if (step1Complete == false)
                {
                    if (specialInput1 == false)
                    {
                        // A press needs the frame the key goes down, while a hold accepts any
                        // frame the key is down. So a key already held when the step opens counts
                        // for a hold step but not for a press step.
                        if ((Input.GetKeyDown(step1KeyString) && step1PressOrHold == false)
                        || (Input.GetKey(step1KeyString) && step1PressOrHold == true)
                        )
                        {
                            step1Complete = true;
                        }
                    }
                    else //run specialInputFunction for more complicated inputs i.e. need to press a key while rope swing sticking etc.
                    {
                        if (specialInput(specialInput1Number))
                        {
                            step1Complete = true;
                        }
                    }
                    // This sits inside the step1Complete == false check, so the count and
                    // restyling happen only on the frame the step completes.
                    if (step1Complete)
                    {
                        stepsCompleted += 1;
                        onScreenTextStep1.color = completedStep;
                        onScreenTextStep1.fontSize = 20;
                    }
                }
            }
            if (step2Text != "")
            {
                // With doStepsInOrder, step 2 opens only after step 1 is complete, and steps 3 and
                // 4 follow the same chain. Because the checks run in order, a step that completes
                // can open the next one in the same frame.
                if ((doStepsInOrder && step1Complete) || doStepsInOrder == false)
                {
                    if (step2Complete == false)
                    {
                        if (specialInput2 == false)
                        {
                            if ((Input.GetKeyDown(step2KeyString) && step2PressOrHold == false)
                            || (Input.GetKey(step2KeyString) && step2PressOrHold == true))
                            {
                                step2Complete = true;
                            }
                        }
                        else //run specialInputFunction for more complicated inputs i.e. need to press a key while rope swing sticking etc.
                        {
                            if (specialInput(specialInput2Number))
                            {
                                step2Complete = true;
                            }
                        }
                        if (step2Complete)
                        {
                            stepsCompleted += 1;
                            onScreenTextStep2.color = completedStep;
                            onScreenTextStep2.fontSize = 20;
                        }
                    }
                }
            }
            if (step3Text != "")
            {
                if ((doStepsInOrder && step2Complete) || doStepsInOrder == false)
                {
                    if (step3Complete == false)
                    {
                        if (specialInput3 == false)
                        {
                            if ((Input.GetKeyDown(step3KeyString) && step3PressOrHold == false)
                            || (Input.GetKey(step3KeyString) && step3PressOrHold == true))
                            {
                                step3Complete = true;
                            }
                        }
                        else //run specialInputFunction for more complicated inputs i.e. need to press a key while rope swing sticking etc.
                        {
                            if (specialInput(specialInput3Number))
                            {
                                step3Complete = true;
                            }
                        }
                        if (step3Complete)
                        {
                            stepsCompleted += 1;
                            onScreenTextStep3.color = completedStep;
                            onScreenTextStep3.fontSize = 20;
                        }
                    }
                }
            }
            if (step4Text != "")
            {
                if ((doStepsInOrder && step3Complete) || doStepsInOrder == false)
                {
                    if (step4Complete == false)
                    {
                        if (specialInput4 == false)
                        {
                            if ((Input.GetKeyDown(step4KeyString) && step4PressOrHold == false)
                            || (Input.GetKey(step4KeyString) && step4PressOrHold == true))
                            {
                                step4Complete = true;
                            }
                        }
                        else //run specialInputFunction for more complicated inputs i.e. need to press a key while rope swing sticking etc.
                        {
                            if (specialInput(specialInput4Number))
                            {
                                step4Complete = true;
                            }
                        }
                        if (step4Complete)
                        {
                            stepsCompleted += 1;
                            onScreenTextStep4.color = completedStep;
                            onScreenTextStep4.fontSize = 20;
                        }
                    }
                }
            }
        }

        // This runs even when runSteps is false. With stepsToComplete 0 and no goal, the first
        // Update already finishes the tutorial.
        if (stepsCompleted >= stepsToComplete)
        {
            // Guarded so that "Complete!" is appended and doorBlocker deactivated only once.
            if (completedAllSteps == false)
            {
                onScreenTitleText.color = completedStep;
                onScreenTitleText.text = onScreenTitleText.text + "\n Complete!";
                doorBlocker.transform.gameObject.SetActive(false);
            }
            completedAllSteps = true;
            runSteps = false;
        }
        if (completedAllSteps && !runSteps)
        {
            // The timestamp is taken once, on the first frame where the tutorial is finished and
            // its steps are stopped.
            if (completedTimerRunning == false)
            {
                timeOfCompletion = Time.time;
                completedTimerRunning = true;
            }
            if (completedTimerRunning && Time.time > timeOfCompletion + 2f)
            {
                tutorialTextsOnScreen.transform.gameObject.SetActive(false);
            }
        }
    }
}
