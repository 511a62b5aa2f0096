/*
 * Drives one key tile of the on-screen control guide. The keyFunction string selects which branch
 * runs. While KeyboardInputs.refreshOnscreenKeyGuideTexts is true, the branch copies the key name
 * and the upper and lower hint strings into its labels; for "reeloutleft" the key name first
 * follows the keyboard layout. Every frame, the branch sets each hint's alpha to faded or full
 * from NewBehaviourScript's grounded, sticking, tight and waiting flags, so the hint for the
 * current situation stands out. OnEnable sets the refresh flag, and while it stays true every tile
 * rewrites its texts each frame.
 */
using UnityEngine;
using TMPro;

public class KeyGuideKey : MonoBehaviour
{
    /// <summary>
    /// Faded and full differ only slightly, at 0.9 against 1.
    /// </summary>
    private float fadedSmallText = 0.9f;
    private float fullSmallText = 1f;

    public string keyFunction;
    public string keyNameString;
    public string upper;
    public string lower;

    public TextMeshProUGUI keyNameText;
    public TextMeshProUGUI upperText;
    public TextMeshProUGUI lowerText;


    void OnEnable()
    {
        // Sizes and alphas are reset on every enable. A hint that a branch never brightens stays
        // at the faded value.
        keyNameText.fontSize = 40;
        upperText.fontSize = 15;
        lowerText.fontSize = 15;

        upperText.alpha = fadedSmallText;
        lowerText.alpha = fadedSmallText;

        // Enabling any tile asks all tiles to rewrite their texts.
        KeyboardInputs.refreshOnscreenKeyGuideTexts = true;
    }

    void lowerTextFaded()
    {
        lowerText.alpha = fadedSmallText;
    }
    void lowerTextFull()
    {
        lowerText.alpha = fullSmallText;
    }

    void upperTextFaded()
    {
        upperText.alpha = fadedSmallText;
    }
    void upperTextFull()
    {
        upperText.alpha = fullSmallText;
    }

    void Update()
    {
        // Matching is exact and case-sensitive. A keyFunction matching no branch leaves the tile
        // as OnEnable set it.
        if (keyFunction == "forward")
        {
            if (KeyboardInputs.refreshOnscreenKeyGuideTexts)
            {
                keyNameText.text = keyNameString;
                upperText.text = upper;
                lowerText.text = lower;

            }
            // On the ground the upper hint is emphasised. In the air the lower one is.
            if (NewBehaviourScript.IsGrounded)
            {
                upperTextFull();
                lowerTextFaded();
            }
            else
            {
                upperTextFaded();
                lowerTextFull();
            }
        }

        if (keyFunction == "left")
        {
            if (KeyboardInputs.refreshOnscreenKeyGuideTexts)
            {
                keyNameText.text = keyNameString;
                upperText.text = upper;

                KeyboardInputs.leftStopSwingingKeyKnown = true;

                if (KeyboardInputs.leftStopSwingingKeyKnown)
                {
                    lowerText.text = lower;
                }
                else
                {
                    lowerText.text = "";
                }

            }
            if (NewBehaviourScript.IsGrounded)
            {
                upperTextFull();
                lowerTextFaded();
            }
            else
            {
                upperTextFaded();
                // In the air, the lower hint brightens only when the left hand both sticks and is
                // tight.
                if (NewBehaviourScript.leftIsSticking && NewBehaviourScript.leftIsTight)
                {
                    lowerTextFull();
                }
                else
                {
                    lowerTextFaded();
                }
            }
        }

        if (keyFunction == "right")
        {
            if (KeyboardInputs.refreshOnscreenKeyGuideTexts)
            {
                keyNameText.text = keyNameString;
                upperText.text = upper;

                KeyboardInputs.rightStopSwingingKeyKnown = true;

                if (KeyboardInputs.rightStopSwingingKeyKnown)
                {
                    lowerText.text = lower;
                }
                else
                {
                    lowerText.text = "";
                }

            }
            if (NewBehaviourScript.IsGrounded)
            {
                upperTextFull();
                lowerTextFaded();
            }
            else
            {
                upperTextFaded();
                // This is the right-hand counterpart, using rightIsSticking and rightIsTight.
                if (NewBehaviourScript.rightIsSticking && NewBehaviourScript.rightIsTight)
                {
                    lowerTextFull();
                }
                else
                {
                    lowerTextFaded();
                }
            }
        }

        if (keyFunction == "back")
        {
            if (KeyboardInputs.refreshOnscreenKeyGuideTexts)
            {
                keyNameText.text = keyNameString;
                upperText.text = upper;

                KeyboardInputs.pushBackOffWallKnown = true;

                if (KeyboardInputs.pushBackOffWallKnown)
                {
                    lowerText.text = lower;
                }
                else
                {
                    lowerText.text = "";
                }

            }
            // The back tile follows the same ground and air split as forward.
            if (NewBehaviourScript.IsGrounded)
            {
                upperTextFull();
                lowerTextFaded();
            }
            else
            {
                upperTextFaded();
                lowerTextFull();
            }
        }

        if (keyFunction == "reelinleft")
        {
            if (KeyboardInputs.refreshOnscreenKeyGuideTexts)
            {
                keyNameText.text = keyNameString;
                upperText.text = upper;

                KeyboardInputs.leftWindUpKeyKnown = true;

                if (KeyboardInputs.leftWindUpKeyKnown)
                {
                    lowerText.text = lower;
                }
                else
                {
                    lowerText.text = "";
                }

            }
            // Reel tiles change only the lower hint, brightening it while that hand sticks. The
            // upper hint keeps its OnEnable alpha.
            if (NewBehaviourScript.leftIsSticking)
            {
                lowerTextFull();
            }
            else
            {
                lowerTextFaded();
            }
        }

        if (keyFunction == "reelinright")
        {
            if (KeyboardInputs.refreshOnscreenKeyGuideTexts)
            {
                keyNameText.text = keyNameString;
                upperText.text = upper;

                KeyboardInputs.rightWindUpKeyKnown = true;

                if (KeyboardInputs.rightWindUpKeyKnown)
                {
                    lowerText.text = lower;
                }
                else
                {
                    lowerText.text = "";
                }

            }
            if (NewBehaviourScript.rightIsSticking)
            {
                lowerTextFull();
            }
            else
            {
                lowerTextFaded();
            }
        }

        if (keyFunction == "reeloutleft")
        {
            if (KeyboardInputs.refreshOnscreenKeyGuideTexts)
            {

                // The displayed name follows the layout: "Y" for German and "Z" for English. The
                // English test runs second, so it wins if both flags are set. If neither is set,
                // the inspector value stays.
                if (KeyboardInputs.germanKeyboard)
                {
                    keyNameString = "Y";
                }
                if (KeyboardInputs.englishKeyboard)
                {
                    keyNameString = "Z";
                }

                keyNameText.text = keyNameString;
                upperText.text = upper;

                KeyboardInputs.leftWindDownKeyKnown = true;

                if (KeyboardInputs.leftWindDownKeyKnown)
                {
                    lowerText.text = lower;
                }
                else
                {
                    lowerText.text = "";
                }

            }
            if (NewBehaviourScript.leftIsSticking)
            {
                lowerTextFull();
            }
            else
            {
                lowerTextFaded();
            }
        }

        if (keyFunction == "reeloutright")
        {
            if (KeyboardInputs.refreshOnscreenKeyGuideTexts)
            {
                keyNameText.text = keyNameString;
                upperText.text = upper;

                KeyboardInputs.rightWindDownKeyKnown = true;

                if (KeyboardInputs.rightWindDownKeyKnown)
                {
                    lowerText.text = lower;
                }
                else
                {
                    lowerText.text = "";
                }

            }
            if (NewBehaviourScript.rightIsSticking)
            {
                lowerTextFull();
            }
            else
            {
                lowerTextFaded();
            }
        }

        if (keyFunction == "sprint")
        {
            if (KeyboardInputs.refreshOnscreenKeyGuideTexts)
            {
                keyNameText.text = keyNameString;
                upperText.text = upper;

                KeyboardInputs.sprintKnown = true;
                if (KeyboardInputs.sprintKnown)
                {
                    lowerText.text = lower;
                }
                else
                {
                    lowerText.text = "";
                }
            }
            // Sprint brightens its lower hint on the ground. Its upper hint is never changed after
            // OnEnable.
            if (NewBehaviourScript.IsGrounded)
            {
                lowerTextFull();
            }
            else
            {
                lowerTextFaded();
            }
        }

        if (keyFunction == "jump")
        {
            if (KeyboardInputs.refreshOnscreenKeyGuideTexts)
            {
                keyNameText.text = keyNameString;


                KeyboardInputs.sprintKnown = true;
                if (KeyboardInputs.sprintKnown)
                {
                    upperText.text = upper;
                }
                else
                {
                    upperText.text = "";
                }

                KeyboardInputs.doublecablereleaseKnown = true;
                if (KeyboardInputs.doublecablereleaseKnown)
                {
                    lowerText.text = lower;
                }
                else
                {
                    lowerText.text = "";
                }
            }
            // Jump changes only the upper hint. Its lower hint stays at the faded value from
            // OnEnable.
            if (NewBehaviourScript.IsGrounded)
            {
                upperTextFull();
            }
            else
            {
                upperTextFaded();
            }
        }

        if (keyFunction == "pause")
        {
            if (KeyboardInputs.refreshOnscreenKeyGuideTexts)
            {
                keyNameText.text = keyNameString;
                upperText.text = upper;
                lowerText.text = lower;
            }
            // The pause hint is full only when both hands are waiting, the same hand condition
            // that a level reset requires.
            if (NewBehaviourScript.rightIsWaiting && NewBehaviourScript.leftIsWaiting)
            {
                lowerTextFull();
            }
            else
            {
                lowerTextFaded();
            }
        }

        if (keyFunction == "resetLevel")
        {
            if (KeyboardInputs.refreshOnscreenKeyGuideTexts)
            {
                keyNameText.text = keyNameString;
                upperText.text = upper;
                lowerText.text = lower;
            }
            // This flag is set every frame while the tile exists, whether or not a refresh is
            // pending.
            KeyboardInputs.resetLevelKnown = true;

            if (NewBehaviourScript.rightIsWaiting && NewBehaviourScript.leftIsWaiting)
            {
                lowerTextFull();
            }
            else
            {
                lowerTextFaded();
            }

        }

    }



}
