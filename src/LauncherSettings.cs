using UnityEngine;
using TMPro;


/// <summary>
/// Per-item settings for a pickup (cable, launcher or material), plus the pickup handling on
/// trigger contact.
/// </summary>
public class LauncherSettings : MonoBehaviour
{
	//LEVEL CODE
	public int levelAquiredInt;
	public GameObject levelTimingObject;

	
	//OBJECT TYPE BOOLEANS
	//cables, launchers or materials for now. Mostly because the existance of these affect other items (how many cables can player have? How many materials?)	
	public bool isCable;
	public bool isLauncher;
	public bool isMaterial;

    //CABLE SPECIFIC
    public bool cableTypeCable1;//shows which is the normal cable
    public bool cableTypeString2;
    public int cableType;

    //BALLLAUNCHER SPECIFIC
    public bool launcherTypeSpring1;
    public int launcherType;

	//IS IT ONLY TO BE USED ONCE? (collects immediately on use)
	//currently values are assigned to distinguish between only used once (good for one time pickups) and objects that aren't used immediatly (replace versions, depleatable?)

	public bool singleUse;
	public bool singleUseAndUsed;

	//IF TRYING TO COLLECT ANOTHER OF THE SAME, SHOULD AN ITEM BE DESTROYED?
	public bool destroyOnReplacement;//Did not implement
	public bool replaceCurrentIfThisIsBetter;//checked in the LaunchMethodUI code against the players HELD cable OR launcher
	public bool replaceCurrentIfThisIsBetterOriginal;

	//Are the materials depleatable?
	public bool depleteable;

	public int lastUsedCounter;//sorting method

	public bool heldByPlayer;

	//LEGACY from testing purposes....
	public bool leftHand;
	public bool rightHand;

    //WHICH HAND? (or allows both hands to have?)
	public bool leftHandOnly;
	public bool rightHandOnly;

    //Is an object selected in the UI?
	public bool selectedInUI;
	public bool selectedInUILeft;
	public bool selectedInUIRight;

	public float cableLength;
	public float launcherStrength;



	public string longName;//LEGACY -  used to be use in sorting method
	public string displayName;//what is displayed for a cable or launcher
	public string textMeshString;
	public TextMeshPro meshText1;
	public TextMeshPro meshText2;
	public TextMeshPro meshText3;
	public TextMeshPro meshText4;
	public GameObject UIObject;
	public GameObject originalParent;
	public AudioSource itemPickupSFX;




    void OnEnable()
    {
    	if(levelTimingObject != null)
    	{
    		levelAquiredInt = levelTimingObject.GetComponent<LevelTimingObject>().levelNumber;
    	}
    	if(cableTypeCable1 == true)
		{
			cableType = 1;
		}
		// This is checked after cable type 1, so if both flags are set the type ends up as 2.
		if(cableTypeString2 == true)
		{
			cableType = 2;
		}
		// Keeps the inspector value on each enable so it can be restored after the flag is changed
		// at runtime.
		replaceCurrentIfThisIsBetterOriginal = replaceCurrentIfThisIsBetter;

		if(launcherTypeSpring1 == true)
		{
			launcherType = 1;
		}

		// The item must have a parent when enabled, otherwise this line throws.
		originalParent = transform.parent.gameObject;
		// Layer 2 is Unity's built-in Ignore Raycast layer.
		gameObject.layer = 2;

		textMeshString = "";
		if(leftHandOnly == true)
		{
			textMeshString += "Left ";
		}
		if(rightHandOnly == true)
		{
			textMeshString += "Right ";
		}

		textMeshString += displayName;
		textMeshString += " ";

		if(isCable == true)
		{
			gameObject.tag = "Cable";
			UIObject = GameObject.Find("Launcher UI");

			// A space was already added after displayName, so the result has two spaces. Example:
			// left-only cable "Rope" of length 5 gives "Left Rope  5".
			textMeshString += " ";
			textMeshString += cableLength.ToString();
		}
		if(isLauncher == true)
		{
			gameObject.tag = "Launcher";
			UIObject = GameObject.Find("Launcher UI");

			textMeshString += " ";
			textMeshString += launcherStrength.ToString();
		}
		if(isMaterial == true)
		{
			UIObject = GameObject.Find("Material UI");
		}

		meshText1.text = textMeshString;meshText2.text = textMeshString;meshText3.text = textMeshString;meshText4.text = textMeshString;

		if(heldByPlayer == true)
		{
			// An item that starts out held is hidden and cannot be triggered again.
			gameObject.GetComponent<MeshRenderer>().enabled = false;
			gameObject.GetComponent<Collider>().enabled = false;		
			meshText1.enabled = false;meshText2.enabled = false;meshText3.enabled = false;meshText4.enabled = false;	
		}
    }

    // Update is called once per frame
    void Update()
    {
    	if(heldByPlayer == false)
    	{
    		// Every frame while not held, the item is pulled back under its original parent. Once
    		// picked up, it stays under the UI object.
    		transform.parent = originalParent.transform;
    	}	    
    }
    void OnTriggerEnter(Collider other)
    {
        // Only colliders on layer 9 pick the item up.
        if((other.gameObject.layer == 9))
        {
        	Debug.Log(name);
        	Debug.Log("entered by player");
        	itemPickupSFX.Play();
        	gameObject.GetComponent<MeshRenderer>().enabled = false;
        	gameObject.GetComponent<Collider>().enabled = false;	
			meshText1.enabled = false;meshText2.enabled = false;meshText3.enabled = false;meshText4.enabled = false;
			heldByPlayer = true;
			if(singleUse == true)
			{
				singleUseAndUsed = false;
			}
			//CABLE CHECK
			if(isCable == true)
			{				
				// Cables and launchers share one counter, so their values interleave. Example: a
				// cable takes 3, then the next launcher picked up takes 4.
				lastUsedCounter = LaunchMethodUI.nextUsedCounterLauncher;
            	LaunchMethodUI.nextUsedCounterLauncher += 1;

	            LaunchMethodUI.checkForNewObjectLaunch = true;

				// An item with neither hand restriction raises both the left and the right flags.
				if(rightHandOnly == false && replaceCurrentIfThisIsBetter == true)
				{
					LaunchMethodUI.switchInLeftCableIfBetter = true;
				}
				if(leftHandOnly == false && replaceCurrentIfThisIsBetter == true)
				{
					LaunchMethodUI.switchInRightCableIfBetter = true;
				}



			}
			//LAUNCHER CHECK
			if(isLauncher == true)
			{				
            	lastUsedCounter = LaunchMethodUI.nextUsedCounterLauncher;
            	LaunchMethodUI.nextUsedCounterLauncher += 1;

	            LaunchMethodUI.checkForNewObjectLaunch = true;
				
				if(rightHandOnly == false && replaceCurrentIfThisIsBetter == true)
				{
					LaunchMethodUI.switchInLeftLauncherIfBetter = true;
					Debug.Log("attempt to switch in left launcher if better");
				}
				if(leftHandOnly == false && replaceCurrentIfThisIsBetter == true)
				{
					LaunchMethodUI.switchInRightLauncherIfBetter = true;
				}


			}			
        	// UIObject is found by name in OnEnable. A material parents under "Material UI", a
        	// cable or launcher under "Launcher UI".
        	gameObject.transform.parent = UIObject.transform;
        }
    }
}
