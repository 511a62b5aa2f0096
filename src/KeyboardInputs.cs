/*
 * Holds game-wide static input settings. These are key bindings as Unity Input key-name strings,
 * mouse options, keyboard-layout flags, per-action "Known" flags and a request flag for refreshing
 * the key guide. GermanKeyBoard and EnglishKeyBoard switch the layout by rebinding
 * leftWindDownKey, flipping the two layout flags together, logging and requesting a guide refresh.
 * Being static, these values are shared by every instance and reader.
 */
using UnityEngine;

public class KeyboardInputs : MonoBehaviour
{

    public static float mouseSensitivity;
    public static bool invertedMouse = false;


    public static bool englishKeyboard = false;
    /// <summary>
    /// German is the default. The two layout methods always set these flags as opposites.
    /// </summary>
    public static bool germanKeyboard = true;

    /// <summary>
    /// These strings are Unity key names such as "p", "space" or "left shift", as passed to
    /// Input.GetKey and GetKeyDown.
    /// </summary>
    public static string pauseKey = "p";

    public static string helpKey = "h";

    public static string mouseSelector = "tab";

    public static bool mouseClicksInGameAllowed = true;
    public static bool leftClicksInGameAllowed = true;
    public static bool rightClicksInGameAllowed = true;

    // Game alwasy known
    public static string resetLevelKey = "l";
    public static string confirmSwapKey = "c";
    public static string cancelSwapKey = "b";

    public static string launcherSwapKeyLeft = "f";
    public static string launcherSwapKeyRight = "g";

    public static string cableSwapKeyLeft = "r";
    public static string cableSwapKeyRight = "t";



    // Game starts unknown
    public static string switchGravity = "0";
    /// <summary>
    /// These bindings are the digit keys 9 and 0, not numbers.
    /// </summary>
    public static string switchGravityBack = "9";

    public static string rotateCapsules = "m";
    public static string rotateCapsulesBack = "n";

    public static string emergencyFloorOpenKey = "o";
    public static string emergencyFloorCloseKey = "i";

    public static string switchBlueAndSpaceSky = "j";

    public static string moveForwards = "w";
    public static string moveBackwards = "s";
    public static string strafeLeft = "a";
    public static string strafeRight = "d";

    public static string jump = "space";
    public static string sprint = "left shift";
    /// <summary>
    /// Some actions share keys: space serves jump and the double cable release, s serves moving
    /// back and pushing off a wall, and a and d serve strafing and stopping a swing.
    /// </summary>
    public static string doublecablerelease = "space";

    public static string pushBackOffWall = "s";

    public static string leftStopSwingingKey = "a";
    public static string leftWindUpKey = "q";
    public static string leftWindDownKey = "y";

    public static string rightStopSwingingKey = "d";
    public static string rightWindUpKey = "e";
    public static string rightWindDownKey = "x";

    public static string yankKey = "v";

    public static bool resetLevelKnown;
    public static bool jumpKnown;
    public static bool sprintKnown;
    public static bool doublecablereleaseKnown;
    public static bool pushBackOffWallKnown;
    public static bool leftStopSwingingKeyKnown;
    public static bool leftWindUpKeyKnown;
    public static bool leftWindDownKeyKnown;
    public static bool rightStopSwingingKeyKnown;
    public static bool rightWindUpKeyKnown;
    public static bool rightWindDownKeyKnown;

    /// <summary>
    /// KeyGuideKey reads this flag to rewrite its labels. The layout methods and
    /// KeyGuideKey.OnEnable set it.
    /// </summary>
    public static bool refreshOnscreenKeyGuideTexts;

    /// <summary>
    /// The "y" binding matches the "Y" that KeyGuideKey shows when germanKeyboard is set.
    /// </summary>
    public void GermanKeyBoard()
    {
        leftWindDownKey = "y";
        germanKeyboard = true;
        englishKeyboard = false;
        Debug.Log("Switched to German Keyboard");
        refreshOnscreenKeyGuideTexts = true;
    }

    public void EnglishKeyBoard()
    {
        leftWindDownKey = "z";
        germanKeyboard = false;
        englishKeyboard = true;
        Debug.Log("Switched to English Keyboard");
        refreshOnscreenKeyGuideTexts = true;
    }

}
