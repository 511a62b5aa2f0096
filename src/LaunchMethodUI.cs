/*
 * Runs the player's launcher and cable loadout screen. It keeps two button lists of stowed items
 * and lets each hand pick a pending replacement by key, by mouse click or by an automatic
 * better-item check, then swaps that item into the hand once the hand is free. Items are
 * GameObjects tagged "Launcher" or "Cable", and their LauncherSettings flags (heldByPlayer,
 * leftHand, rightHand, selectedInUILeft, selectedInUIRight) are the shared state: each selection
 * step rewrites those flags, recomputes the per-hand switchCheck flags and redraws the list.
 * Update reads one-shot request flags, static fields this class never sets and
 * NewBehaviourScript's waiting and sticking flags. It drives a lift, switch and lower hand
 * animation sequence and writes per-frame status text for each cable.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System.Linq;
using UnityStandardAssets.Characters.FirstPerson;

/// <summary>
/// Relies on named scene objects: list buttons reached by the paths "Launcher List New/n" and
/// "Cable List New/n", each with a child "Text" and a ButtonSelectsCurrentObject component, and a
/// Player-tagged object that carries a RigidbodyFirstPersonController.
/// </summary>
public class LaunchMethodUI : MonoBehaviour
{
    public static int currentLevelIntStatic;

    public static bool movePickupsFromPlayerIntoLevel;

    public bool nothingSelected = true;

    /// <summary>
    /// Highest list line number that refreshCableList clears; list lines are numbered from 1.
    /// </summary>
    public int maxLines = 5;

    bool anythingChanged = true;

    /// <summary>
    /// Per-frame requests to start a hand animation; Update clears them at its start and acts on
    /// them near its end.
    /// </summary>
    bool playChangerAnimationLeft;
    bool playChangerAnimationRight;

    /// <summary>
    /// Raised when a hand animation starts and cleared at its switch moment.
    /// </summary>
    bool notAnimatedDownYetLeft;
    bool notAnimatedDownYetRight;

    /// <summary>
    /// Static end-of-animation signals that this class only reads: Update frees the hand's clicks
    /// when one is true and then resets it.
    /// </summary>
    public static bool endChangerAnimationLeft;
    public static bool endChangerAnimationRight;

    /// <summary>
    /// Static switch-moment signals that this class only reads; while the hand animation is
    /// playing, Update applies the cached labels when one is true and then resets it.
    /// </summary>
    public static bool momentOfSwitchInChangerAnimationLeft;
    public static bool momentOfSwitchInChangerAnimationRight;

    /// <summary>
    /// True from the frame a hand lift starts until the matching end signal arrives.
    /// </summary>
    bool playingChangerAnimationLeft;
    bool playingChangerAnimationRight;

    public bool waitThenSwapCableLeft;
    public bool waitThenSwapLauncherLeft;

    public bool waitThenSwapCableRight;
    public bool waitThenSwapLauncherRight;

    public Animator leftHandChangeAnimator;
    public Animator leftLauncherSwitchAnimator;
    public Animator leftCableSwitchAnimator;

    public Animator rightHandChangeAnimator;
    public Animator rightLauncherSwitchAnimator;
    public Animator rightCableSwitchAnimator;

    public GameObject launcherBoxExampleObject;

    public GameObject FPC;
    /// <summary>
    /// Found in Start through the "Player" tag; disabled while the mouse selector is open.
    /// </summary>
    private RigidbodyFirstPersonController rbfpc;

    /// <summary>
    /// Shown only while the cursor is free for the selector; lockedMouseOnly is shown only while it
    /// is locked.
    /// </summary>
    public GameObject unlockedMouseOnly;
    public GameObject unlockedMouseOnly2;
    public GameObject lockedMouseOnly;

    /// <summary>
    /// True in any frame that ends with at least one pending selection, set together with the
    /// instance field below.
    /// </summary>
    public static bool cancelOrConfirmHighlighted;

    public bool cancelOrConfirmHighlightedCheck;

    /// <summary>
    /// True while the cursor is free for clicking list buttons.
    /// </summary>
    public bool mouseSelectorActive;
    /// <summary>
    /// One-shot requests that Update handles and then resets; confirm requests are cleared at the
    /// end of every frame.
    /// </summary>
    public bool cancelSelectionThisUpdate;
    public bool confirmSelectionThisUpdate;
    public bool refreshSelectionThisUpdate;
    public bool deactivateMouseSelectorNextUpdate;
    /// <summary>
    /// Set when the cursor is relocked, so that the controller is re-enabled on the following
    /// frame.
    /// </summary>
    public bool delayForMouseLook;

    /// <summary>
    /// 1-based list line picked by mouse click, where 0 means no click; the next selection step
    /// turns it into a list index and resets it.
    /// </summary>
    public int selectNextFromMouseClickInt;
    /// <summary>
    /// One-shot flags that make Update step the selection of one hand and kind as if its swap key
    /// were pressed.
    /// </summary>
    public bool selectNextFromMouseClickLeftLauncher;
    public bool selectNextFromMouseClickRightLauncher;
    public bool selectNextFromMouseClickLeftCable;
    public bool selectNextFromMouseClickRightCable;

    /// <summary>
    /// When true, the next Update rebuilds both lists once; the use-up methods set it.
    /// </summary>
    public static bool checkForNewObjectLaunch;

    /// <summary>
    /// Type and strength (or cable length) of the item currently in the hand, used for the
    /// better-item comparison.
    /// </summary>
    public int compareLauncherType;
    public float compareLauncherStrength;
    /// <summary>
    /// Set when an automatic better pick is marked; Update treats it as a confirm for that hand and
    /// kind until the switch happens.
    /// </summary>
    public bool yesSwitchItIsBetterLauncherLeft;
    public bool yesSwitchItIsBetterLauncherRight;
    public bool yesSwitchItIsBetterCableLeft;
    public bool yesSwitchItIsBetterCableRight;

    /// <summary>
    /// Static requests to run the better-item check once for a hand and kind; Update clears each
    /// after use.
    /// </summary>
    public static bool switchInLeftLauncherIfBetter;
    public static bool switchInRightLauncherIfBetter;
    public static bool switchInLeftCableIfBetter;
    public static bool switchInRightCableIfBetter;

    /// <summary>
    /// Index in the sorted stowed list that the next selection step tries to pick.
    /// </summary>
    public int selectNextCableInt;

    /// <summary>
    /// Ever-growing stamp given to items leaving a hand; higher stamps sort first in the lists.
    /// </summary>
    public static int nextUsedCounterLauncher;

    /// <summary>
    /// Scratch result of the last tag search, reused by most methods.
    /// </summary>
    public GameObject[] allCablesAvailable;
    public GameObject[] allCablesHeld;
    /// <summary>
    /// Stowed items of the tag handled last, in the sorted order that list line numbers follow.
    /// </summary>
    public List<GameObject> allCablesHeldList;

    bool playRightSelectSound;
    bool playLeftSelectSound;

    public UnityEngine.UI.Text cableListText;
    public UnityEngine.UI.Text thisText;
    public UnityEngine.UI.Button thisButton;

    /// <summary>
    /// Current 1-based list line while refreshCableList writes buttons.
    /// </summary>
    public int lineNumber;

    public string newString;

    public AudioSource changleSelectionSFX;
    public AudioSource switchInCableSFX;

    /// <summary>
    /// Played when a selection step changes nothing and on every cancel press.
    /// </summary>
    public AudioSource selectionFault;

    /// <summary>
    /// Colours for list entries picked for the right hand, the left hand, or neither.
    /// </summary>
    public Color32 selectedRightColour;
    public Color32 selectedLeftColour;
    public Color32 selectedColour;

    public Color32 unselectedColour;

    /// <summary>
    /// Pending-selection state per hand and kind; each is true only while a stowed item carries
    /// that hand's selection.
    /// </summary>
    public bool switchCheckCableLeft;
    public bool switchCheckCableRight;
    public bool switchCheckLauncherLeft;
    public bool switchCheckLauncherRight;

    /// <summary>
    /// Strength of the launcher now in each hand, updated when one is switched in.
    /// </summary>
    public static float leftSpringStrength;
    public static float rightSpringStrength;

    public static bool leftSpring;
    public static bool rightSpring;

    public UnityEngine.UI.Text leftLauncherNameText;
    public UnityEngine.UI.Text rightLauncherNameText;

    public UnityEngine.UI.Text leftLauncherStrengthText;
    public UnityEngine.UI.Text rightLauncherStrengthText;

    public UnityEngine.UI.Text leftCableMaxLengthText;
    public UnityEngine.UI.Text rightCableMaxLengthText;

    /// <summary>
    /// Length of the cable now in each hand, shown with an "m" suffix every frame.
    /// </summary>
    public static float leftCableMaxLengthStatic;
    public static float rightCableMaxLengthStatic;

    /// <summary>
    /// Current cable lengths that this class only displays.
    /// </summary>
    public static float leftCurrentLengthStatic;
    public static float rightCurrentLengthStatic;

    /// <summary>
    /// Copied from the item's singleUse setting when it is switched into a hand.
    /// </summary>
    public static bool leftLauncherSingleUse;
    public static bool rightLauncherSingleUse;

    public static bool leftLauncherSingleUseAndUsed;
    public static bool rightLauncherSingleUseAndUsed;

    /// <summary>
    /// Only while the hand's cable is single use does Update react to the matching used flag below.
    /// </summary>
    public static bool leftCableSingleUse;
    public static bool rightCableSingleUse;

    public bool leftCableSingleUseCheck;
    /// <summary>
    /// When true together with the single-use flag and a waiting hand, Update throws the cable away
    /// and switches in the next one.
    /// </summary>
    public static bool leftCableSingleUseAndUsed;
    public static bool rightCableSingleUseAndUsed;

    public UnityEngine.UI.Text leftCableTightText;
    public UnityEngine.UI.Text rightCableTightText;

    public UnityEngine.UI.Text leftCableStuckText;
    public UnityEngine.UI.Text rightCableStuckText;

    public UnityEngine.UI.Text leftCableLockedText;
    public UnityEngine.UI.Text rightCableLockedText;

    /// <summary>
    /// Status flags that this class only displays as "Tight" and "Locked" texts.
    /// </summary>
    public static bool leftCableTightStatic;
    public static bool rightCableTightStatic;

    public static bool leftCableLockedStatic;
    public static bool rightCableLockedStatic;

    /// <summary>
    /// Per-frame copies of the static tight flags.
    /// </summary>
    public bool leftCableTight;
    public bool rightCableTight;


    public float leftCableCurrentLength;
    public UnityEngine.UI.Text leftCurrentLengthText;

    public float rightCableCurrentLength;
    public UnityEngine.UI.Text rightCurrentLengthText;

    public UnityEngine.UI.Text leftCableNameText;
    public UnityEngine.UI.Text rightCableNameText;

    public float leftCableRemainingLength;

    public float rightCableRemainingLength;

    public string leftStrengthUpKey;
    public string rightStrengthUpKey;

    private int checkNextLeftNumber = 1;
    private int checkNextRightNumber;

    private int checkPreviousLeftNumber;
    private int checkPreviousRightNumber;

    bool foundNextLeftNumber;
    bool foundNextRightNumber;

    public static int leftToolSelected = 1;

    public static int leftSpringSelected = 1;

    public static float leftSpring1Strength = 20f;
    public static bool leftSpring1Available = true;

    public static float leftSpring2Strength = 25f;
    public static bool leftSpring2Available = true;

    public static float leftSpring3Strength = 10f;
    public static bool leftSpring3Available = true;

    public static float leftChargePercent;
    public static bool leftNeedsCharging;
    public static bool leftAir;

    public static float rightChargePercent;
    public static bool rightNeedsCharging;

    public static int leftAirSelected = 1;

    public static float leftAir1Strength = 2f;
    public static bool leftAir1Available = true;

    public static float leftAir2Strength = 10f;
    public static bool leftAir2Available = true;

    public static float leftAir3Strength = 25f;
    public static bool leftAir3Available = true;

    public static float leftAirStrength;

    public static bool leftSpringKnown;
    public static bool leftSpringAvailable;
    public static bool leftSpringDepletable;
    public static int leftSpringRemaining;

    public static bool leftAirKnown;
    public static bool leftAirAvailable;
    public static bool leftAirDepletable;
    public static int leftAirRemaining;

    public static bool leftRicketKnown;
    public static bool leftRocketAvailable;
    public static bool leftRocketDepletable;
    public static int leftRocketRemaining;

    public int leftSpringSelectedDebug;

    /// <summary>
    /// Materials swapped onto each hand's ready indicator: off while a hand animation runs, on when
    /// it ends.
    /// </summary>
    public Material readyIndicatorOn;
    public Material readyIndicatorOff;

    public GameObject readyIndicatorLeft;
    public GameObject readyIndicatorRight;

    /// <summary>
    /// The TMP hand labels show the cached strings, which are built at switch-in but written to the
    /// labels only in Start and at the animation's switch moment.
    /// </summary>
    public TextMeshPro cableTextLeft;
    public TextMeshPro launcherTextLeft;
    string cableTextStringLeft;
    string launcherTextStringLeft;

    public TextMeshPro cableTextRight;
    public TextMeshPro launcherTextRight;
    string cableTextStringRight;
    string launcherTextStringRight;

    /// <summary>
    /// Sets up the locked-mouse UI, finds the player controller, fills both lists and copies the
    /// items already in each hand into the HUD. The TMP hand labels are written directly here,
    /// because no switch animation runs at start.
    /// </summary>
    void Start()
    {
        unlockedMouseOnly.SetActive(false);
        unlockedMouseOnly2.SetActive(false);
        lockedMouseOnly.SetActive(true);

        rbfpc = GameObject.FindGameObjectWithTag("Player").GetComponent<RigidbodyFirstPersonController>();

        // Both spring flags start true.
        leftSpring = true;
        rightSpring = true;

        getSortedHeldList("Launcher");
        refreshCableList("Launcher");
        getSortedHeldList("Cable");
        refreshCableList("Cable");

        initiateLaunchersInHands();

        // Default max lengths, kept for a hand in which initiateCablesInHands finds no cable.
        leftCableMaxLengthStatic = 5f;
        rightCableMaxLengthStatic = 5f;
        initiateCablesInHands();

        cableTextLeft.text = cableTextStringLeft;
        launcherTextLeft.text = launcherTextStringLeft;

        cableTextRight.text = cableTextStringRight;
        launcherTextRight.text = launcherTextStringRight;
    }

    /// <summary>
    /// Rebuilds allCablesHeldList with the stowed items of one tag: children of this object that
    /// the player holds but that sit in neither hand. The select, cancel and refresh methods call
    /// it so that their list positions follow this order.
    /// </summary>
    void getSortedHeldList(string launcherOrCableOrMaterial)
    {
        allCablesAvailable = GameObject.FindGameObjectsWithTag(launcherOrCableOrMaterial);
        allCablesHeldList.Clear();

        foreach (GameObject thisObject in allCablesAvailable)
        {
            // Every object with the tag must carry LauncherSettings, because its flags are read
            // with no null check.
            if (thisObject.transform.parent == transform) if (thisObject.GetComponent<LauncherSettings>().heldByPlayer) if (thisObject.GetComponent<LauncherSettings>().leftHand == false) if (thisObject.GetComponent<LauncherSettings>().rightHand == false)
                    {
                        allCablesHeldList.Add(thisObject);
                    }
        }

        // OrderBy followed by Reverse gives descending lastUsedCounter, so the item most recently
        // taken out of a hand comes first; counters 3, 7 and 5 come out as 7, 5, 3. OrderBy is
        // stable, so equal counters end up in reverse search order.
        allCablesHeldList = allCablesHeldList.OrderBy(e => e.GetComponent<LauncherSettings>().lastUsedCounter).Reverse().ToList();
    }

    /// <summary>
    /// Copies the cable in each hand into the HUD at start: its length goes into the static max
    /// length, its name text gets a hand prefix, and a cached string is built for the TMP label.
    /// Only children of this object count. It also empties allCablesHeldList, which later calls
    /// rebuild.
    /// </summary>
    void initiateCablesInHands()
    {
        allCablesAvailable = GameObject.FindGameObjectsWithTag("Cable");
        allCablesHeldList.Clear();

        foreach (GameObject thisObject in allCablesAvailable)
        {
            if (thisObject.transform.parent == transform)
            {
                if (thisObject.GetComponent<LauncherSettings>().heldByPlayer) if (thisObject.GetComponent<LauncherSettings>().leftHand == true)
                    {
                        leftCableMaxLengthStatic = thisObject.GetComponent<LauncherSettings>().cableLength;

                        leftCableNameText.text = "";

                        // A cable flagged for both hands would show "Left Right " before its name.
                        if (thisObject.GetComponent<LauncherSettings>().leftHandOnly) leftCableNameText.text += "Left ";
                        if (thisObject.GetComponent<LauncherSettings>().rightHandOnly) leftCableNameText.text += "Right ";

                        leftCableNameText.text += thisObject.GetComponent<LauncherSettings>().displayName;

                        cableTextStringLeft = thisObject.GetComponent<LauncherSettings>().displayName;
                        cableTextStringLeft += " ";
                        // Cached as display name, space and length, for example "Hook 12".
                        cableTextStringLeft += thisObject.GetComponent<LauncherSettings>().cableLength;
                    }

                if (thisObject.GetComponent<LauncherSettings>().heldByPlayer) if (thisObject.GetComponent<LauncherSettings>().rightHand == true)
                    {
                        rightCableMaxLengthStatic = thisObject.GetComponent<LauncherSettings>().cableLength;

                        rightCableNameText.text = "";

                        if (thisObject.GetComponent<LauncherSettings>().leftHandOnly) rightCableNameText.text += "Left ";
                        if (thisObject.GetComponent<LauncherSettings>().rightHandOnly) rightCableNameText.text += "Right ";

                        rightCableNameText.text += thisObject.GetComponent<LauncherSettings>().displayName;

                        cableTextStringRight = thisObject.GetComponent<LauncherSettings>().displayName;
                        cableTextStringRight += " ";
                        cableTextStringRight += thisObject.GetComponent<LauncherSettings>().cableLength;
                    }
            }
        }
    }

    /// <summary>
    /// Same as the cable version, but sets the hand's spring strength and strength text. It does
    /// not require the launcher to be a child of this object.
    /// </summary>
    void initiateLaunchersInHands()
    {
        allCablesAvailable = GameObject.FindGameObjectsWithTag("Launcher");
        allCablesHeldList.Clear();

        foreach (GameObject thisObject in allCablesAvailable)
        {
            if (thisObject.GetComponent<LauncherSettings>().heldByPlayer) if (thisObject.GetComponent<LauncherSettings>().leftHand == true)
                {
                    leftSpringStrength = thisObject.GetComponent<LauncherSettings>().launcherStrength;

                    leftLauncherNameText.text = "";

                    if (thisObject.GetComponent<LauncherSettings>().leftHandOnly) leftLauncherNameText.text += "Left ";
                    if (thisObject.GetComponent<LauncherSettings>().rightHandOnly) leftLauncherNameText.text += "Right ";

                    leftLauncherNameText.text += thisObject.GetComponent<LauncherSettings>().displayName;
                    leftLauncherStrengthText.text = thisObject.GetComponent<LauncherSettings>().launcherStrength.ToString();

                    launcherTextStringLeft = thisObject.GetComponent<LauncherSettings>().displayName;
                    launcherTextStringLeft += " ";
                    launcherTextStringLeft += thisObject.GetComponent<LauncherSettings>().launcherStrength;
                }

            if (thisObject.GetComponent<LauncherSettings>().heldByPlayer) if (thisObject.GetComponent<LauncherSettings>().rightHand == true)
                {
                    rightSpringStrength = thisObject.GetComponent<LauncherSettings>().launcherStrength;

                    rightLauncherNameText.text = "";

                    if (thisObject.GetComponent<LauncherSettings>().leftHandOnly) rightLauncherNameText.text += "Left ";
                    if (thisObject.GetComponent<LauncherSettings>().rightHandOnly) rightLauncherNameText.text += "Right ";

                    rightLauncherNameText.text += thisObject.GetComponent<LauncherSettings>().displayName;
                    rightLauncherStrengthText.text = thisObject.GetComponent<LauncherSettings>().launcherStrength.ToString();

                    launcherTextStringRight = thisObject.GetComponent<LauncherSettings>().displayName;
                    launcherTextStringRight += " ";
                    launcherTextStringRight += thisObject.GetComponent<LauncherSettings>().launcherStrength;
                }
        }
    }

    /// <summary>
    /// Redraws one list, "Launcher" or "Cable", from a freshly sorted stowed list. Entry n goes to
    /// the button at line n, and the button is told which object it stands for. The label is the
    /// hand prefix, the display name, a space, then strength or length, for example "Left Hook 25".
    /// Left-selected entries are bold in the left colour, right-selected ones bold in the right
    /// colour (right wins if both), and the rest are plain in the unselected colour.
    /// </summary>
    void refreshCableList(string launcherOrCableOrMaterial)
    {
        getSortedHeldList(launcherOrCableOrMaterial);

        lineNumber = 1;

        int holdingNumber = 0;

        foreach (GameObject thisObject in allCablesHeldList)
        {
            // This prefix is kept only for a tag other than the two below.
            newString = "Launcher List/";

            if (launcherOrCableOrMaterial == "Launcher")
                newString = "Launcher List New/";

            if (launcherOrCableOrMaterial == "Cable")
                newString = "Cable List New/";

            newString = newString + lineNumber;

            // GameObject.Find returns null when no object has that path, so a button must exist
            // for each line number reached.
            thisButton = GameObject.Find(newString).GetComponent<UnityEngine.UI.Button>();

            thisButton.interactable = true;
            thisButton.image.enabled = true;

            newString = newString + "/Text/";

            thisText = GameObject.Find(newString).GetComponent<UnityEngine.UI.Text>();

            // Lets a click on this button refer back to the listed object.
            thisButton.GetComponent<ButtonSelectsCurrentObject>().currentAttachedObject = thisObject;

            thisText.text = "";

            if (thisObject.GetComponent<LauncherSettings>().leftHandOnly) thisText.text += "Left ";
            if (thisObject.GetComponent<LauncherSettings>().rightHandOnly) thisText.text += "Right ";

            thisText.text += thisObject.GetComponent<LauncherSettings>().displayName;
            thisText.text += " ";

            if (launcherOrCableOrMaterial == "Launcher")
                thisText.text += thisObject.GetComponent<LauncherSettings>().launcherStrength.ToString();

            if (launcherOrCableOrMaterial == "Cable")
                thisText.text += thisObject.GetComponent<LauncherSettings>().cableLength.ToString();

            if (thisObject.GetComponent<LauncherSettings>().selectedInUILeft == true)
            {
                thisText.fontStyle = FontStyle.Bold;
                thisText.color = selectedLeftColour;
            }

            if (thisObject.GetComponent<LauncherSettings>().selectedInUIRight == true)
            {
                thisText.fontStyle = FontStyle.Bold;
                thisText.color = selectedRightColour;
            }

            if (thisObject.GetComponent<LauncherSettings>().selectedInUIRight == false && thisObject.GetComponent<LauncherSettings>().selectedInUILeft == false)
            {
                thisText.fontStyle = FontStyle.Normal;
                thisText.color = unselectedColour;
            }

            lineNumber++;
            holdingNumber++;
        }

        if (lineNumber < maxLines)
        {
            while (lineNumber <= maxLines)
            {
                newString = "Launcher List/";

                if (launcherOrCableOrMaterial == "Launcher")
                    newString = "Launcher List New/";

                if (launcherOrCableOrMaterial == "Cable")
                    newString = "Cable List New/";

                newString = newString + lineNumber;

                thisButton = GameObject.Find(newString).GetComponent<UnityEngine.UI.Button>();
                thisButton.GetComponent<ButtonSelectsCurrentObject>().currentAttachedObject = null;

                newString = newString + "/Text/";

                thisButton.interactable = false;
                thisButton.image.enabled = false;

                thisText = GameObject.Find(newString).GetComponent<UnityEngine.UI.Text>();

                thisText.text = "";

                lineNumber++;
            }
        }
    }

    /// <summary>
    /// Marks stowed items worth putting into the left hand automatically. It reads the type and
    /// strength (or length) of the tagged item in the left hand. It then looks at stowed items
    /// still flagged replaceCurrentIfThisIsBetter that are not right-hand-only, have the same type
    /// and are strictly stronger. Each match gets selectedInUILeft and sets the matching yes flag,
    /// which Update treats as a confirm. For example, with a left launcher of type 2 and strength
    /// 20, a flagged type-2 launcher of strength 25 is marked, while one of strength 20 or of type
    /// 3 is not.
    /// </summary>
    void selectBetterCableLeft(string launcherOrCableOrMaterial)
    {
        allCablesAvailable = GameObject.FindGameObjectsWithTag(launcherOrCableOrMaterial);

        // The search covers every object with the tag, not only held children; if several claim
        // the left hand, the last one found sets the comparison.
        foreach (GameObject thisObject in allCablesAvailable) if (thisObject.GetComponent<LauncherSettings>().leftHand)
            {
                if (launcherOrCableOrMaterial == "Launcher")
                {
                    compareLauncherType = thisObject.GetComponent<LauncherSettings>().launcherType;
                    compareLauncherStrength = thisObject.GetComponent<LauncherSettings>().launcherStrength;
                }

                if (launcherOrCableOrMaterial == "Cable")
                {
                    compareLauncherType = thisObject.GetComponent<LauncherSettings>().cableType;
                    compareLauncherStrength = thisObject.GetComponent<LauncherSettings>().cableLength;
                }
            }

        // The sorted list is rebuilt only after the in-hand values are read; the in-hand item is
        // never in it, because it sits in a hand.
        getSortedHeldList(launcherOrCableOrMaterial);

        foreach (GameObject thisObject in allCablesHeldList) if (thisObject.GetComponent<LauncherSettings>().replaceCurrentIfThisIsBetter)
            {
                if (launcherOrCableOrMaterial == "Launcher") if (!thisObject.GetComponent<LauncherSettings>().rightHandOnly) if (thisObject.GetComponent<LauncherSettings>().launcherType == compareLauncherType) if (thisObject.GetComponent<LauncherSettings>().launcherStrength > compareLauncherStrength)
                        {
                            thisObject.GetComponent<LauncherSettings>().selectedInUILeft = true;
                            // Clearing the flag means each stowed item triggers this automatic
                            // pick at most once, unless the flag is set again.
                            thisObject.GetComponent<LauncherSettings>().replaceCurrentIfThisIsBetter = false;
                            playLeftSelectSound = true;
                            yesSwitchItIsBetterLauncherLeft = true;
                        }

                if (launcherOrCableOrMaterial == "Cable") if (!thisObject.GetComponent<LauncherSettings>().rightHandOnly) if (thisObject.GetComponent<LauncherSettings>().cableType == compareLauncherType) if (thisObject.GetComponent<LauncherSettings>().cableLength > compareLauncherStrength)
                        {
                            thisObject.GetComponent<LauncherSettings>().selectedInUILeft = true;
                            thisObject.GetComponent<LauncherSettings>().replaceCurrentIfThisIsBetter = false;
                            playLeftSelectSound = true;
                            yesSwitchItIsBetterCableLeft = true;
                        }
            }

        // switchCheck is worked out again from scratch, so it is true if any stowed item carries
        // the left selection, including one picked earlier by key.
        if (launcherOrCableOrMaterial == "Launcher")
            switchCheckLauncherLeft = false;

        if (launcherOrCableOrMaterial == "Cable")
            switchCheckCableLeft = false;

        foreach (GameObject thisObject in allCablesHeldList) if (thisObject.GetComponent<LauncherSettings>().selectedInUILeft)
            {
                if (launcherOrCableOrMaterial == "Launcher")
                    switchCheckLauncherLeft = true;

                if (launcherOrCableOrMaterial == "Cable")
                    switchCheckCableLeft = true;
            }

        refreshCableList(launcherOrCableOrMaterial);

        // A successful mark plays the selection sound; otherwise the fault sound plays, since
        // nothing better was found.
        if (playLeftSelectSound == true)
        {
            changleSelectionSFX.Play();
            playLeftSelectSound = false;
        }
        else
            selectionFault.Play();
    }

    /// <summary>
    /// Mirror of the left version for the right hand: it skips left-hand-only items and sets
    /// selectedInUIRight and the right yes flags.
    /// </summary>
    void selectBetterCableRight(string launcherOrCableOrMaterial)
    {
        allCablesAvailable = GameObject.FindGameObjectsWithTag(launcherOrCableOrMaterial);

        foreach (GameObject thisObject in allCablesAvailable) if (thisObject.GetComponent<LauncherSettings>().rightHand)
            {
                if (launcherOrCableOrMaterial == "Launcher")
                {
                    compareLauncherType = thisObject.GetComponent<LauncherSettings>().launcherType;
                    compareLauncherStrength = thisObject.GetComponent<LauncherSettings>().launcherStrength;
                }

                if (launcherOrCableOrMaterial == "Cable")
                {
                    compareLauncherType = thisObject.GetComponent<LauncherSettings>().cableType;
                    compareLauncherStrength = thisObject.GetComponent<LauncherSettings>().cableLength;
                }
            }

        getSortedHeldList(launcherOrCableOrMaterial);

        foreach (GameObject thisObject in allCablesHeldList) if (thisObject.GetComponent<LauncherSettings>().replaceCurrentIfThisIsBetter)
            {
                if (launcherOrCableOrMaterial == "Launcher") if (!thisObject.GetComponent<LauncherSettings>().leftHandOnly) if (thisObject.GetComponent<LauncherSettings>().launcherType == compareLauncherType) if (thisObject.GetComponent<LauncherSettings>().launcherStrength > compareLauncherStrength)
                        {
                            thisObject.GetComponent<LauncherSettings>().selectedInUIRight = true;
                            thisObject.GetComponent<LauncherSettings>().replaceCurrentIfThisIsBetter = false;
                            playRightSelectSound = true;
                            yesSwitchItIsBetterLauncherRight = true;
                        }

                if (launcherOrCableOrMaterial == "Cable") if (!thisObject.GetComponent<LauncherSettings>().leftHandOnly) if (thisObject.GetComponent<LauncherSettings>().cableType == compareLauncherType) if (thisObject.GetComponent<LauncherSettings>().cableLength > compareLauncherStrength)
                        {
                            thisObject.GetComponent<LauncherSettings>().selectedInUIRight = true;
                            thisObject.GetComponent<LauncherSettings>().replaceCurrentIfThisIsBetter = false;
                            playRightSelectSound = true;
                            yesSwitchItIsBetterCableRight = true;
                        }
            }

        if (launcherOrCableOrMaterial == "Launcher")
            switchCheckLauncherRight = false;

        if (launcherOrCableOrMaterial == "Cable")
            switchCheckCableRight = false;

        foreach (GameObject thisObject in allCablesHeldList) if (thisObject.GetComponent<LauncherSettings>().selectedInUIRight)
            {
                if (launcherOrCableOrMaterial == "Launcher")
                    switchCheckLauncherRight = true;

                if (launcherOrCableOrMaterial == "Cable")
                    switchCheckCableRight = true;
            }

        refreshCableList(launcherOrCableOrMaterial);

        if (playRightSelectSound == true)
        {
            changleSelectionSFX.Play();
            playRightSelectSound = false;
        }
        else
            selectionFault.Play();
    }

    /// <summary>
    /// Moves the left selection one step down the sorted stowed list, or to a clicked line. It
    /// clears the current left selection and scans from the entry after it (index 0 if nothing was
    /// selected), skipping entries already picked for the right hand or limited to the right hand.
    /// Stepping past the end leaves nothing selected, so the next call starts at the top again.
    /// With the list A, B, C, B selected gives C, and C selected gives no selection.
    /// </summary>
    void selectNextCableLeft(string launcherOrCableOrMaterial)
    {
        getSortedHeldList(launcherOrCableOrMaterial);

        selectNextCableInt = 0;

        int holdingStep = 0;

        foreach (GameObject thisObject in allCablesHeldList)
        {
            if (thisObject.GetComponent<LauncherSettings>().selectedInUILeft)
            {
                // If several entries were selected, the last one sets the starting point and all
                // of them are cleared.
                selectNextCableInt = holdingStep + 1;

                thisObject.GetComponent<LauncherSettings>().selectedInUILeft = false;

                playLeftSelectSound = true;
            }

            holdingStep++;
        }

        if (selectNextFromMouseClickInt != 0)
        {
            selectNextCableInt = selectNextFromMouseClickInt - 1;

            selectNextFromMouseClickInt = 0;
        }

        int holdingStep2 = 0;

        foreach (GameObject thisObject in allCablesHeldList)
        {
            // The target index only grows while the loop visits each index once, so raising it
            // here makes the next entry the new candidate. With A selected and B picked for the
            // right, target 1 moves to 2 and C is picked.
            if (holdingStep2 == selectNextCableInt)
            {
                if (thisObject.GetComponent<LauncherSettings>().selectedInUIRight == false && thisObject.GetComponent<LauncherSettings>().rightHandOnly == false)
                {
                    thisObject.GetComponent<LauncherSettings>().selectedInUILeft = true;

                    playLeftSelectSound = true;
                }
                else
                    selectNextCableInt++;
            }

            holdingStep2++;
        }

        // Worked out again from the list, so the flag is false when the step ran off the end.
        if (launcherOrCableOrMaterial == "Launcher")
            switchCheckLauncherLeft = false;

        if (launcherOrCableOrMaterial == "Cable")
            switchCheckCableLeft = false;

        foreach (GameObject thisObject in allCablesHeldList) if (thisObject.GetComponent<LauncherSettings>().selectedInUILeft)
            {
                if (launcherOrCableOrMaterial == "Launcher")
                    switchCheckLauncherLeft = true;

                if (launcherOrCableOrMaterial == "Cable")
                    switchCheckCableLeft = true;
            }

        refreshCableList(launcherOrCableOrMaterial);

        // The selection sound plays if anything was cleared or picked, so stepping off the end
        // still plays it; the fault sound plays only when there was no left selection and nothing
        // could be picked.
        if (playLeftSelectSound == true)
        {
            changleSelectionSFX.Play();
            playLeftSelectSound = false;
        }
        else
            selectionFault.Play();

    }

    /// <summary>
    /// Mirror of selectNextCableLeft for the right hand: it skips entries picked for the left hand
    /// or limited to the left hand.
    /// </summary>
    void selectNextCableRight(string launcherOrCableOrMaterial)
    {
        getSortedHeldList(launcherOrCableOrMaterial);

        selectNextCableInt = 0;

        int holdingStep = 0;

        foreach (GameObject thisObject in allCablesHeldList)
        {
            if (thisObject.GetComponent<LauncherSettings>().selectedInUIRight)
            {
                selectNextCableInt = holdingStep + 1;

                thisObject.GetComponent<LauncherSettings>().selectedInUIRight = false;

                playRightSelectSound = true;
            }

            holdingStep++;
        }

        if (selectNextFromMouseClickInt != 0)
        {
            selectNextCableInt = selectNextFromMouseClickInt - 1;

            selectNextFromMouseClickInt = 0;
        }

        int holdingStep2 = 0;

        foreach (GameObject thisObject in allCablesHeldList)
        {
            if (holdingStep2 == selectNextCableInt)
            {
                if (thisObject.GetComponent<LauncherSettings>().selectedInUILeft == false && thisObject.GetComponent<LauncherSettings>().leftHandOnly == false)
                {
                    thisObject.GetComponent<LauncherSettings>().selectedInUIRight = true;

                    playRightSelectSound = true;
                }
                else
                    selectNextCableInt++;
            }

            holdingStep2++;
        }

        if (launcherOrCableOrMaterial == "Launcher")
            switchCheckLauncherRight = false;

        if (launcherOrCableOrMaterial == "Cable")
            switchCheckCableRight = false;

        foreach (GameObject thisObject in allCablesHeldList) if (thisObject.GetComponent<LauncherSettings>().selectedInUIRight)
            {
                if (launcherOrCableOrMaterial == "Launcher")
                    switchCheckLauncherRight = true;

                if (launcherOrCableOrMaterial == "Cable")
                    switchCheckCableRight = true;
            }

        refreshCableList(launcherOrCableOrMaterial);

        if (playRightSelectSound == true)
        {
            changleSelectionSFX.Play();
            playRightSelectSound = false;
        }
        else
            selectionFault.Play();
    }

    /// <summary>
    /// Clears the general, left and right selection flags on every stowed item of the tag, then
    /// redraws. Items already in a hand keep their flags, and switchCheck flags are left to the
    /// caller, which is Update.
    /// </summary>
    void cancelSelection(string launcherOrCableOrMaterial)
    {
        getSortedHeldList(launcherOrCableOrMaterial);

        foreach (GameObject thisObject in allCablesHeldList)
        {
            if (thisObject.GetComponent<LauncherSettings>().selectedInUI == true)
                thisObject.GetComponent<LauncherSettings>().selectedInUI = false;

            if (thisObject.GetComponent<LauncherSettings>().selectedInUILeft == true)
                thisObject.GetComponent<LauncherSettings>().selectedInUILeft = false;

            if (thisObject.GetComponent<LauncherSettings>().selectedInUIRight == true)
                thisObject.GetComponent<LauncherSettings>().selectedInUIRight = false;
        }

        refreshCableList(launcherOrCableOrMaterial);
    }

    /// <summary>
    /// Puts the stowed items selected for the left hand into the left hand, for one tag. Each
    /// tagged object in the left hand that is not itself selected is released first: it gets the
    /// next lastUsedCounter so that it sorts to the top of the list. Then each selected object
    /// takes the hand, loses its selection and updates the static strength or max length, the
    /// single-use flag, the HUD name text and the cached TMP string. With nothing selected, the
    /// left hand ends empty.
    /// </summary>
    void switchInLeftCable(string launcherOrCableOrMaterial)
    {
        allCablesAvailable = GameObject.FindGameObjectsWithTag(launcherOrCableOrMaterial);

        // This release pass has to run before the next loop: once that loop clears
        // selectedInUILeft on the new item, this test would release it too.
        foreach (GameObject thisObject in allCablesAvailable) if (thisObject.GetComponent<LauncherSettings>().leftHand) if (thisObject.GetComponent<LauncherSettings>().selectedInUILeft == false)
                {
                    thisObject.GetComponent<LauncherSettings>().leftHand = false;
                    thisObject.GetComponent<LauncherSettings>().lastUsedCounter = nextUsedCounterLauncher;
                    nextUsedCounterLauncher++;

                    if (thisObject.GetComponent<LauncherSettings>().destroyOnReplacement)
                    {
                        // A deactivated object is no longer returned by FindGameObjectsWithTag, so
                        // it drops out of later lists and searches.
                        thisObject.SetActive(false);
                    }
                }

        foreach (GameObject thisObject in allCablesAvailable) if (thisObject.GetComponent<LauncherSettings>().selectedInUILeft)
            {
                thisObject.GetComponent<LauncherSettings>().leftHand = true;
                thisObject.GetComponent<LauncherSettings>().selectedInUILeft = false;

                if (launcherOrCableOrMaterial == "Launcher")
                {
                    leftSpringStrength = thisObject.GetComponent<LauncherSettings>().launcherStrength;

                    leftLauncherNameText.text = "";

                    if (thisObject.GetComponent<LauncherSettings>().leftHandOnly) leftLauncherNameText.text += "Left ";
                    if (thisObject.GetComponent<LauncherSettings>().rightHandOnly) leftLauncherNameText.text += "Right ";

                    leftLauncherNameText.text += thisObject.GetComponent<LauncherSettings>().displayName;
                    leftLauncherStrengthText.text = thisObject.GetComponent<LauncherSettings>().launcherStrength.ToString();

                    leftLauncherSingleUse = thisObject.GetComponent<LauncherSettings>().singleUse;

                    launcherTextStringLeft = thisObject.GetComponent<LauncherSettings>().displayName;
                    launcherTextStringLeft += " ";
                    launcherTextStringLeft += thisObject.GetComponent<LauncherSettings>().launcherStrength;
                }

                if (launcherOrCableOrMaterial == "Cable")
                {
                    leftCableMaxLengthStatic = thisObject.GetComponent<LauncherSettings>().cableLength;

                    leftCableNameText.text = "";

                    if (thisObject.GetComponent<LauncherSettings>().leftHandOnly) leftCableNameText.text += "Left ";
                    if (thisObject.GetComponent<LauncherSettings>().rightHandOnly) leftCableNameText.text += "Right ";

                    leftCableNameText.text += thisObject.GetComponent<LauncherSettings>().displayName;

                    // Update's automatic replacement of a used cable only runs while this flag is
                    // true.
                    leftCableSingleUse = thisObject.GetComponent<LauncherSettings>().singleUse;

                    // The cached string is only stored here; the left TMP cable label shows it at
                    // the animation's switch moment.
                    cableTextStringLeft = thisObject.GetComponent<LauncherSettings>().displayName;
                    cableTextStringLeft += " ";
                    cableTextStringLeft += thisObject.GetComponent<LauncherSettings>().cableLength;
                }
            }

        refreshCableList(launcherOrCableOrMaterial);
    }

    /// <summary>
    /// Mirror of switchInLeftCable for the right hand; it also plays the switch-in sound.
    /// </summary>
    void switchInRightCable(string launcherOrCableOrMaterial)
    {
        allCablesAvailable = GameObject.FindGameObjectsWithTag(launcherOrCableOrMaterial);

        foreach (GameObject thisObject in allCablesAvailable) if (thisObject.GetComponent<LauncherSettings>().rightHand) if (thisObject.GetComponent<LauncherSettings>().selectedInUIRight == false)
                {
                    thisObject.GetComponent<LauncherSettings>().rightHand = false;
                    thisObject.GetComponent<LauncherSettings>().lastUsedCounter = nextUsedCounterLauncher;
                    nextUsedCounterLauncher++;

                    if (thisObject.GetComponent<LauncherSettings>().destroyOnReplacement)
                    {
                        thisObject.SetActive(false);
                    }
                }

        foreach (GameObject thisObject in allCablesAvailable) if (thisObject.GetComponent<LauncherSettings>().selectedInUIRight)
            {
                thisObject.GetComponent<LauncherSettings>().rightHand = true;
                thisObject.GetComponent<LauncherSettings>().selectedInUIRight = false;

                if (launcherOrCableOrMaterial == "Launcher")
                {
                    rightSpringStrength = thisObject.GetComponent<LauncherSettings>().launcherStrength;

                    rightLauncherNameText.text = "";

                    if (thisObject.GetComponent<LauncherSettings>().leftHandOnly) rightLauncherNameText.text += "Left ";
                    if (thisObject.GetComponent<LauncherSettings>().rightHandOnly) rightLauncherNameText.text += "Right ";

                    rightLauncherNameText.text += thisObject.GetComponent<LauncherSettings>().displayName;
                    rightLauncherStrengthText.text = thisObject.GetComponent<LauncherSettings>().launcherStrength.ToString();

                    rightLauncherSingleUse = thisObject.GetComponent<LauncherSettings>().singleUse;

                    launcherTextStringRight = thisObject.GetComponent<LauncherSettings>().displayName;
                    launcherTextStringRight += " ";
                    launcherTextStringRight += thisObject.GetComponent<LauncherSettings>().launcherStrength;
                }

                if (launcherOrCableOrMaterial == "Cable")
                {
                    rightCableMaxLengthStatic = thisObject.GetComponent<LauncherSettings>().cableLength;

                    rightCableNameText.text = "";

                    if (thisObject.GetComponent<LauncherSettings>().leftHandOnly) rightCableNameText.text += "Left ";
                    if (thisObject.GetComponent<LauncherSettings>().rightHandOnly) rightCableNameText.text += "Right ";

                    rightCableNameText.text += thisObject.GetComponent<LauncherSettings>().displayName;

                    rightCableSingleUse = thisObject.GetComponent<LauncherSettings>().singleUse;

                    cableTextStringRight = thisObject.GetComponent<LauncherSettings>().displayName;
                    cableTextStringRight += " ";
                    cableTextStringRight += thisObject.GetComponent<LauncherSettings>().cableLength;
                }
            }

        refreshCableList(launcherOrCableOrMaterial);

        switchInCableSFX.Play();
    }

    /// <summary>
    /// Throws away the cable in the left hand after a single use. The cable leaves the hand and the
    /// player's inventory, its renderer, collider and four mesh texts are turned back on, and its
    /// automatic-pick flag is restored from replaceCurrentIfThisIsBetterOriginal. Because
    /// heldByPlayer is cleared, getSortedHeldList no longer lists it. checkForNewObjectLaunch makes
    /// the next Update rebuild both lists.
    /// </summary>
    void useUpLeftCable()
    {
        allCablesAvailable = GameObject.FindGameObjectsWithTag("Cable");

        foreach (GameObject thisObject in allCablesAvailable) if (thisObject.GetComponent<LauncherSettings>().heldByPlayer) if (thisObject.GetComponent<LauncherSettings>().leftHand)
                {
                    thisObject.GetComponent<LauncherSettings>().singleUseAndUsed = false;

                    thisObject.GetComponent<LauncherSettings>().leftHand = false;

                    thisObject.GetComponent<MeshRenderer>().enabled = true;
                    thisObject.GetComponent<Collider>().enabled = true;

                    thisObject.GetComponent<LauncherSettings>().meshText1.enabled = true;
                    thisObject.GetComponent<LauncherSettings>().meshText2.enabled = true;
                    thisObject.GetComponent<LauncherSettings>().meshText3.enabled = true;
                    thisObject.GetComponent<LauncherSettings>().meshText4.enabled = true;

                    thisObject.GetComponent<LauncherSettings>().heldByPlayer = false;

                    thisObject.GetComponent<LauncherSettings>().lastUsedCounter = nextUsedCounterLauncher;
                    thisObject.GetComponent<LauncherSettings>().replaceCurrentIfThisIsBetter = thisObject.GetComponent<LauncherSettings>().replaceCurrentIfThisIsBetterOriginal;
                    nextUsedCounterLauncher++;

                    checkForNewObjectLaunch = true;

                    leftCableSingleUseAndUsed = false;
                }
    }

    /// <summary>
    /// Mirror of useUpLeftCable for the cable in the right hand.
    /// </summary>
    void useUpRightCable()
    {
        allCablesAvailable = GameObject.FindGameObjectsWithTag("Cable");

        foreach (GameObject thisObject in allCablesAvailable) if (thisObject.GetComponent<LauncherSettings>().heldByPlayer) if (thisObject.GetComponent<LauncherSettings>().rightHand)
                {
                    thisObject.GetComponent<LauncherSettings>().singleUseAndUsed = false;

                    thisObject.GetComponent<LauncherSettings>().rightHand = false;

                    thisObject.GetComponent<MeshRenderer>().enabled = true;
                    thisObject.GetComponent<Collider>().enabled = true;

                    thisObject.GetComponent<LauncherSettings>().meshText1.enabled = true;
                    thisObject.GetComponent<LauncherSettings>().meshText2.enabled = true;
                    thisObject.GetComponent<LauncherSettings>().meshText3.enabled = true;
                    thisObject.GetComponent<LauncherSettings>().meshText4.enabled = true;

                    thisObject.GetComponent<LauncherSettings>().heldByPlayer = false;

                    thisObject.GetComponent<LauncherSettings>().lastUsedCounter = nextUsedCounterLauncher;
                    thisObject.GetComponent<LauncherSettings>().replaceCurrentIfThisIsBetter = thisObject.GetComponent<LauncherSettings>().replaceCurrentIfThisIsBetterOriginal;
                    nextUsedCounterLauncher++;

                    checkForNewObjectLaunch = true;

                    rightCableSingleUseAndUsed = false;
                }
    }

    /// <summary>
    /// Runs one frame of the loadout screen, in this order: mouse mode, list rebuild, single-use
    /// replacement, automatic better picks, key and click selection, cancel, confirm, animation
    /// stages and status texts. Requests made early in a frame are acted on later in the same
    /// frame. For example, a better pick sets its yes flag, and the confirm block below can switch
    /// the item in before the frame ends if the hand is waiting.
    /// </summary>
    void Update()
    {
        // Runs on the frame after the cursor was relocked, not on the frame of the toggle.
        if (delayForMouseLook)
        {
            rbfpc.enabled = true;
            delayForMouseLook = false;
        }

        // The selector key or a request flag toggles between a free cursor for clicking list
        // buttons and the locked first-person view.
        if (Input.GetKeyDown(KeyboardInputs.mouseSelector) || deactivateMouseSelectorNextUpdate == true)
        {
            deactivateMouseSelectorNextUpdate = false;

            if (mouseSelectorActive == false)
            {
                Cursor.lockState = CursorLockMode.Confined;
                Cursor.lockState = CursorLockMode.None;
                Cursor.visible = true;

                // A disabled controller no longer updates, so the view stays still while the
                // cursor is used for the menu; in-game mouse clicks are blocked as well.
                rbfpc.enabled = false;

                KeyboardInputs.mouseClicksInGameAllowed = false;

                mouseSelectorActive = true;

                unlockedMouseOnly.SetActive(true);
                unlockedMouseOnly2.SetActive(true);
                lockedMouseOnly.SetActive(false);
            }
            else
            {
                Cursor.lockState = CursorLockMode.Locked;
                Cursor.visible = false;

                KeyboardInputs.mouseClicksInGameAllowed = true;

                mouseSelectorActive = false;

                unlockedMouseOnly.SetActive(false);
                unlockedMouseOnly2.SetActive(false);
                lockedMouseOnly.SetActive(true);

                delayForMouseLook = true;
            }
        }

        // Cleared each frame, so these flags mark only animations requested during this frame.
        playChangerAnimationLeft = false;
        playChangerAnimationRight = false;

        // The rebuild after a cable is used up also drops any pending refresh request.
        if (checkForNewObjectLaunch)
        {
            refreshCableList("Launcher");
            refreshCableList("Cable");

            checkForNewObjectLaunch = false;
            refreshSelectionThisUpdate = false;
        }

        // A used single-use left cable is replaced only while the left hand is waiting. The cable
        // is thrown away, the next stowed cable is picked and switched in at once with no confirm,
        // and the cable switch animation starts. If no cable can be picked, the left hand ends
        // without one.
        if (leftCableSingleUseAndUsed) if (leftCableSingleUse) if (NewBehaviourScript.leftIsWaiting == true)
                {
                    Debug.Log("Left Cable Single Use And Used");

                    useUpLeftCable();
                    leftCableSingleUseAndUsed = false;
                    selectNextCableLeft("Cable");
                    switchInLeftCable("Cable");
                    switchCheckCableLeft = false;

                    playChangerAnimationLeft = true;
                    leftCableSwitchAnimator.SetBool("startAnimation", true);
                }

        if (rightCableSingleUseAndUsed) if (rightCableSingleUse) if (NewBehaviourScript.rightIsWaiting == true)
                {
                    Debug.Log("Right Cable Single Use And Used");

                    useUpRightCable();
                    rightCableSingleUseAndUsed = false;
                    selectNextCableRight("Cable");
                    switchInRightCable("Cable");
                    switchCheckCableRight = false;

                    playChangerAnimationRight = true;
                    rightCableSwitchAnimator.SetBool("startAnimation", true);
                }

        // None of these four statics is set in this class; each one runs the better-item check
        // once and is then cleared.
        if (switchInLeftLauncherIfBetter)
        {
            selectBetterCableLeft("Launcher");

            switchInLeftLauncherIfBetter = false;
        }

        if (switchInRightLauncherIfBetter)
        {
            selectBetterCableRight("Launcher");

            switchInRightLauncherIfBetter = false;
        }

        if (switchInLeftCableIfBetter)
        {
            selectBetterCableLeft("Cable");

            switchInLeftCableIfBetter = false;
        }

        if (switchInRightCableIfBetter)
        {
            selectBetterCableRight("Cable");

            switchInRightCableIfBetter = false;
        }

        // Swap keys or one-shot click flags step the pending selection; a click may also carry a
        // line number in selectNextFromMouseClickInt.
        if (Input.GetKeyDown(KeyboardInputs.launcherSwapKeyLeft) || selectNextFromMouseClickLeftLauncher)
        {
            selectNextCableLeft("Launcher");

            selectNextFromMouseClickLeftLauncher = false;
        }

        if (Input.GetKeyDown(KeyboardInputs.launcherSwapKeyRight) || selectNextFromMouseClickRightLauncher)
        {
            selectNextCableRight("Launcher");

            selectNextFromMouseClickRightLauncher = false;
        }

        if (Input.GetKeyDown(KeyboardInputs.cableSwapKeyLeft) || selectNextFromMouseClickLeftCable)
        {
            selectNextCableLeft("Cable");

            selectNextFromMouseClickLeftCable = false;
        }

        if (Input.GetKeyDown(KeyboardInputs.cableSwapKeyRight) || selectNextFromMouseClickRightCable)
        {
            selectNextCableRight("Cable");

            selectNextFromMouseClickRightCable = false;
        }

        // Both fields show whether any of the four pending selections exists at this point in the
        // frame.
        if (switchCheckLauncherLeft || switchCheckLauncherRight || switchCheckCableLeft || switchCheckCableRight == true) { cancelOrConfirmHighlighted = true; cancelOrConfirmHighlightedCheck = true; } else { cancelOrConfirmHighlighted = false; cancelOrConfirmHighlightedCheck = false; }

        // The fault sound plays on every cancel, even when nothing is pending.
        if (Input.GetKeyDown(KeyboardInputs.cancelSwapKey) || (cancelSelectionThisUpdate == true))
        {
            cancelSelectionThisUpdate = false;
            selectionFault.Play();
            if (switchCheckLauncherLeft || switchCheckLauncherRight || switchCheckCableLeft || switchCheckCableRight == true)
            {
                cancelSelection("Launcher");
                cancelSelection("Cable");
                switchCheckLauncherLeft = false;
                switchCheckLauncherRight = false;
                switchCheckCableLeft = false;
                switchCheckCableRight = false;
            }
        }

        // Confirm applies to every pending selection at once. A pending pick is switched in only
        // while that hand is waiting; otherwise the pending flag and any yes flag stay set, and
        // the switch happens on a later frame once the hand is free. Each switch requests the hand
        // animation and starts the matching item animator.
        if (Input.GetKeyDown(KeyboardInputs.confirmSwapKey) || yesSwitchItIsBetterLauncherLeft || confirmSelectionThisUpdate)
            if (switchCheckLauncherLeft)
            {
                if (NewBehaviourScript.leftIsWaiting == true)
                {
                    switchInLeftCable("Launcher");
                    switchCheckLauncherLeft = false;
                    yesSwitchItIsBetterLauncherLeft = false;

                    playChangerAnimationLeft = true;
                    leftLauncherSwitchAnimator.SetBool("startAnimation", true);
                }
            }

        if (Input.GetKeyDown(KeyboardInputs.confirmSwapKey) || yesSwitchItIsBetterLauncherRight || confirmSelectionThisUpdate)
            if (switchCheckLauncherRight)
            {
                if (NewBehaviourScript.rightIsWaiting == true)
                {
                    switchInRightCable("Launcher");
                    switchCheckLauncherRight = false;
                    yesSwitchItIsBetterLauncherRight = false;

                    playChangerAnimationRight = true;
                    rightLauncherSwitchAnimator.SetBool("startAnimation", true);
                }
            }

        if (Input.GetKeyDown(KeyboardInputs.confirmSwapKey) || yesSwitchItIsBetterCableLeft || confirmSelectionThisUpdate)
            if (switchCheckCableLeft)
            {
                if (NewBehaviourScript.leftIsWaiting == true)
                {
                    switchInLeftCable("Cable");
                    switchCheckCableLeft = false;
                    yesSwitchItIsBetterCableLeft = false;

                    playChangerAnimationLeft = true;
                    leftCableSwitchAnimator.SetBool("startAnimation", true);
                }
            }

        if (Input.GetKeyDown(KeyboardInputs.confirmSwapKey) || yesSwitchItIsBetterCableRight || confirmSelectionThisUpdate)
            if (switchCheckCableRight)
            {
                if (NewBehaviourScript.rightIsWaiting == true)
                {
                    switchInRightCable("Cable");
                    switchCheckCableRight = false;
                    yesSwitchItIsBetterCableRight = false;

                    playChangerAnimationRight = true;
                    rightCableSwitchAnimator.SetBool("startAnimation", true);
                }
            }

        // At the switch moment, the hand's TMP labels take the cached strings built at switch-in,
        // and the lift and item animator bools are set back to false.
        if (playingChangerAnimationLeft == true) if (momentOfSwitchInChangerAnimationLeft == true)
            {
                cableTextLeft.text = cableTextStringLeft;
                launcherTextLeft.text = launcherTextStringLeft;

                notAnimatedDownYetLeft = false;

                momentOfSwitchInChangerAnimationLeft = false;

                leftLauncherSwitchAnimator.SetBool("startAnimation", false);
                leftHandChangeAnimator.SetBool("liftHand", false);
                leftCableSwitchAnimator.SetBool("startAnimation", false);
            }

        if (playingChangerAnimationRight == true) if (momentOfSwitchInChangerAnimationRight == true)
            {
                cableTextRight.text = cableTextStringRight;
                launcherTextRight.text = launcherTextStringRight;

                notAnimatedDownYetLeft = false;

                momentOfSwitchInChangerAnimationRight = false;

                rightLauncherSwitchAnimator.SetBool("startAnimation", false);
                rightHandChangeAnimator.SetBool("liftHand", false);
                rightCableSwitchAnimator.SetBool("startAnimation", false);
            }

        // End of the sequence: the hand may fire again and its ready indicator turns on.
        if (endChangerAnimationLeft == true)
        {
            playingChangerAnimationLeft = false;

            leftHandChangeAnimator.SetBool("lowerHand", false);

            KeyboardInputs.leftClicksInGameAllowed = true;

            readyIndicatorLeft.GetComponent<Renderer>().material = readyIndicatorOn;

            endChangerAnimationLeft = false;
        }

        if (endChangerAnimationRight == true)
        {
            playingChangerAnimationRight = false;

            rightHandChangeAnimator.SetBool("lowerHand", false);

            KeyboardInputs.rightClicksInGameAllowed = true;

            readyIndicatorRight.GetComponent<Renderer>().material = readyIndicatorOn;

            endChangerAnimationRight = false;
            Debug.Log("finished right hand animation");
        }

        // Starting a sequence raises the hand, blocks that hand's in-game clicks and turns its
        // ready indicator off until the end signal arrives.
        if (playChangerAnimationLeft == true)
        {
            notAnimatedDownYetLeft = true;
            playingChangerAnimationLeft = true;

            leftHandChangeAnimator.SetBool("liftHand", true);

            playChangerAnimationLeft = false;

            KeyboardInputs.leftClicksInGameAllowed = false;

            readyIndicatorLeft.GetComponent<Renderer>().material = readyIndicatorOff;
        }

        if (playChangerAnimationRight == true)
        {
            Debug.Log("started right hand animation");
            notAnimatedDownYetRight = true;
            playingChangerAnimationRight = true;

            rightHandChangeAnimator.SetBool("liftHand", true);

            playChangerAnimationRight = false;

            KeyboardInputs.rightClicksInGameAllowed = false;

            readyIndicatorRight.GetComponent<Renderer>().material = readyIndicatorOff;
        }

        // Confirm requests last one frame, whether or not anything was switched.
        confirmSelectionThisUpdate = false;

        leftCableTight = leftCableTightStatic;
        rightCableTight = rightCableTightStatic;

        // Lengths use the default float formatting plus "m", so 5 shows as "5m".
        leftCableMaxLengthText.text = leftCableMaxLengthStatic.ToString() + "m";
        rightCableMaxLengthText.text = rightCableMaxLengthStatic.ToString() + "m";

        // While NewBehaviourScript reports the hand waiting, a dash replaces the current length;
        // otherwise the length shows with two decimals, so 3.456 becomes "3.46m".
        if (NewBehaviourScript.leftIsWaiting == true)
            leftCurrentLengthText.text = "-";
        else
            leftCurrentLengthText.text = leftCurrentLengthStatic.ToString("0.00") + "m";

        if (NewBehaviourScript.rightIsWaiting == true)
            rightCurrentLengthText.text = "-";
        else
            rightCurrentLengthText.text = rightCurrentLengthStatic.ToString("0.00") + "m";

        // Each status line shows its word when the flag is set, and a dash otherwise.
        if (leftCableTightStatic == true)
            leftCableTightText.text = "Tight";
        else
            leftCableTightText.text = "-";

        if (rightCableTightStatic == true)
            rightCableTightText.text = "Tight";
        else
            rightCableTightText.text = "-";

        if (NewBehaviourScript.leftIsSticking == true)
            leftCableStuckText.text = "Stuck";
        else
            leftCableStuckText.text = "-";

        if (NewBehaviourScript.rightIsSticking == true)
            rightCableStuckText.text = "Stuck";
        else
            rightCableStuckText.text = "-";

        if (leftCableLockedStatic == true)
            leftCableLockedText.text = "Locked";
        else
            leftCableLockedText.text = "-";

        if (rightCableLockedStatic == true)
            rightCableLockedText.text = "Locked";
        else
            rightCableLockedText.text = "-";
    }
}
