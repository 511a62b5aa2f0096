/*
 * Runs a two-column material picker. Each frame, while NewBehaviourScript reports that side
 * waiting, the up and down keys step that side's selection through slots 1 to 4, skipping
 * unavailable slots and wrapping at the ends. The wrap and availability helpers read and write the
 * shared candidate fields, so Update must load a candidate before calling them. When either
 * selection moves, or on the first frame, every label is recoloured and the chosen material's tag
 * and slot are published in static fields.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIData : MonoBehaviour
{
	/// <summary>
	/// Set by Start and by a selection move, cleared after repainting; changes to the known or
	/// available flags alone are not shown until the next move.
	/// </summary>
	private bool anythingChanged;
	/// <summary>
	/// Static, so other classes read the selection without a reference; with several instances, the
	/// last one to repaint sets them.
	/// </summary>
	public static string currentLeftMaterial;
	public static string currentRightMaterial;
	public static int leftMatNumber;
	public static int rightMatNumber;

	/// <summary>
	/// Selected slot per side, 1 to 4; any other value leaves that side with no highlighted label
	/// and keeps the previous static values.
	/// </summary>
	public int leftMaterialNumber;
	public int rightMaterialNumber;

	public int selectedFontSize;
	public int unselectedFontSize;
	/// <summary>
	/// Per-frame scratch: the candidate slot under test and the slot at the start of the frame,
	/// used to detect a move.
	/// </summary>
	private int checkNextLeftNumber;
	private int checkNextRightNumber;
	private int checkPreviousLeftNumber;
	private int checkPreviousRightNumber;
	private bool foundNextLeftNumber;
	private bool foundNextRightNumber;

	public string leftMaterialUpKey;
	public string leftMaterialDownKey;
	public string rightMaterialUpKey;
	public string rightMaterialDownKey;
	public string leftMaterial;
	public string rightMaterial;


	public Text materialTextLeft1;
	public Text materialTextLeft2;
	public Text materialTextLeft3;
	public Text materialTextLeft4;

	public Text materialTextRight1;
	public Text materialTextRight2;
	public Text materialTextRight3;
	public Text materialTextRight4;

	public GameObject material1;
	public GameObject material2;
	public GameObject material3;
	public GameObject material4;

	/// <summary>
	/// Unknown and unavailable colours override a slot's faded colour; the full per-slot colour
	/// marks only the selected label.
	/// </summary>
	public Color32 materialUnknown;
	public Color32 materialUnavailable;

	public Color32 materialcolour1;
	public Color32 materialcolour2;
	public Color32 materialcolour3;
	public Color32 materialcolour4;

	public Color32 materialfadedcolour1;
	public Color32 materialfadedcolour2;
	public Color32 materialfadedcolour3;
	public Color32 materialfadedcolour4;

	public bool left1IsKnown;
	public bool left2IsKnown;
	public bool left3IsKnown;
	public bool left4IsKnown;
	public bool right1IsKnown;
	public bool right2IsKnown;
	public bool right3IsKnown;
	public bool right4IsKnown;

	/// <summary>
	/// Only available slots can be reached by key stepping.
	/// </summary>
	public bool left1IsAvailable;
	public bool left2IsAvailable;
	public bool left3IsAvailable;
	public bool left4IsAvailable;
	public bool right1IsAvailable;
	public bool right2IsAvailable;
	public bool right3IsAvailable;
	public bool right4IsAvailable;

	public bool left1IsDepletable;
	public bool left2IsDepletable;
	public bool left3IsDepletable;
	public bool left4IsDepletable;
	public bool right1IsDepletable;
	public bool right2IsDepletable;
	public bool right3IsDepletable;
	public bool right4IsDepletable;

	public int left1ProjectilesRemaining;
	public int left2ProjectilesRemaining;
	public int left3ProjectilesRemaining;
	public int left4ProjectilesRemaining;
	public int right1ProjectilesRemaining;
	public int right2ProjectilesRemaining;
	public int right3ProjectilesRemaining;
	public int right4ProjectilesRemaining;

    // Start is called before the first frame update
    void Start()
    {
	    // Slots 3 and 4 keep their inspector values, so at least slots 1 and 2 are selectable from
	    // the first frame.
	    left1IsAvailable = true;
	    right1IsAvailable = true;
	    left2IsAvailable = true;
	    right2IsAvailable = true;

	     // Forces a repaint on the first Update even though no selection has moved.
	     anythingChanged = true;
	    
    }

    // Update is called once per frame
    void Update()
    {
	    // Both copies start at the current slot: one is stepped as the candidate, the other is
	    // kept to detect a move at the end of the frame.
	    checkNextLeftNumber = leftMaterialNumber;
	    checkPreviousLeftNumber = leftMaterialNumber;
	    foundNextLeftNumber = false;
	    // Steps to the next higher available slot. Example: at slot 4 with slot 1 unavailable and
	    // slot 2 available, the candidate becomes 5, wraps to 1, is rejected, then 2 is accepted.
	    if(Input.GetKeyDown(leftMaterialUpKey) && NewBehaviourScript.leftIsWaiting == true)
	    {

				// The check returns the candidate itself only when that slot is available, so the
				// loop stops at the first available slot; if only the current slot is available,
				// it returns to it after a full turn.
				while(foundNextLeftNumber == false)
				{
					checkNextLeftNumber++;
					wrapAroundUp();
					
					if(checkLeftMaterialAvailable() == checkNextLeftNumber)
					{
						leftMaterialNumber = checkNextLeftNumber;
						foundNextLeftNumber = true;
					}
				}
	    }
	    // The found flag is shared with the up branch, so if up and down are pressed in the same
	    // frame only the up step applies.
	    if(Input.GetKeyDown(leftMaterialDownKey) && NewBehaviourScript.leftIsWaiting == true)
	    {
				while(foundNextLeftNumber == false)
				{
					
					// Mirrors the up step: from slot 1 the candidate becomes 0 and wraps to 4.
					checkNextLeftNumber--;
					
					wrapAroundDown();
					
					if(checkLeftMaterialAvailable() == checkNextLeftNumber)
					{
						leftMaterialNumber = checkNextLeftNumber;
						foundNextLeftNumber = true;						
					}
				}
	    }

	    // The right side repeats the left logic with its own keys, waiting flag, availability
	    // flags and scratch fields.
	    checkNextRightNumber = rightMaterialNumber;
	    checkPreviousRightNumber = rightMaterialNumber;
	    foundNextRightNumber = false;

	    if(Input.GetKeyDown(rightMaterialUpKey) && NewBehaviourScript.rightIsWaiting == true)
	    {

				while(foundNextRightNumber == false)
				{
					checkNextRightNumber++;
					wrapAroundUpRight();
					
					if(checkRightMaterialAvailable() == checkNextRightNumber)
					{
						rightMaterialNumber = checkNextRightNumber;
						foundNextRightNumber = true;
					}
				}
				

	    }
	    if(Input.GetKeyDown(rightMaterialDownKey) && NewBehaviourScript.rightIsWaiting == true)
	    {
				while(foundNextRightNumber == false)
				{
					
					checkNextRightNumber--;
					
					wrapAroundDownRight();
					
					if(checkRightMaterialAvailable() == checkNextRightNumber)
					{
						rightMaterialNumber = checkNextRightNumber;
						foundNextRightNumber = true;						
					}
				}
				

	    }
	    

	    



        if(checkPreviousRightNumber != rightMaterialNumber || checkPreviousLeftNumber != leftMaterialNumber)
        {
        	anythingChanged = true;
        }
        //WHAT IS LEFT AVAILABLE CODE (SMALL TEXT?)
	    if(anythingChanged == true)
	    {
	    	// Base colour per left label: unknown first, then unavailable, else the faded colour;
	    	// each left label is reset to the unselected size so the selected one can be enlarged
	    	// below.
	    	if(left1IsKnown == false)
	    	{
	    		materialTextLeft1.color = materialUnknown;

	    	}
	    	else
	    	{
	    		if(left1IsAvailable == false)
	    		{
	    			materialTextLeft1.color = materialUnavailable;	
	    		}
	    		else
	    		{
	    			materialTextLeft1.color = materialfadedcolour1;
	    		}
	    	}
	        materialTextLeft1.fontSize = unselectedFontSize;


	    	if(left2IsKnown == false)
	    	{
	    		materialTextLeft2.color = materialUnknown;
	    	}
	    	else
	    	{
	    		if(left2IsAvailable == false)
	    		{
	    			materialTextLeft2.color = materialUnavailable;	    			
	    		}
	    		else
	    		{
	    			materialTextLeft2.color = materialfadedcolour2;
	    		}
	    	}
	        materialTextLeft2.fontSize = unselectedFontSize;

	    	if(left3IsKnown == false)
	    	{
	    		materialTextLeft3.color = materialUnknown;
	    	}
	    	else
	    	{
	    		if(left3IsAvailable == false)
	    		{
	    			materialTextLeft3.color = materialUnavailable;
	    		}
	    		else
	    		{
	    			materialTextLeft3.color = materialfadedcolour3;
	    		}
	    	}
	        materialTextLeft3.fontSize = unselectedFontSize;


	    	if(left4IsKnown == false)
	    	{
	    		materialTextLeft4.color = materialUnknown;	    	
	    	}
	    	else
	    	{
	    		if(left4IsAvailable == false)
	    		{
	    			materialTextLeft4.color = materialUnavailable;
	    		}
	    		else
	    		{
	    			materialTextLeft4.color = materialfadedcolour4;
	    		}
	    	}
	        materialTextLeft4.fontSize = unselectedFontSize;







	    	//WHAT IS RIGHT AVAILABLE (needs update so small text?)
	    	if(right1IsKnown == false)
	    	{
	    		// Right labels follow the same colour rules, but their font size is never changed
	    		// here.
	    		materialTextRight1.color = materialUnknown;
	    	}
	    	else
	    	{
	    		if(right1IsAvailable == false)
	    		{
	    			materialTextRight1.color = materialUnavailable;
	    		}
	    		else
	    		{
	    			materialTextRight1.color = materialfadedcolour1;
	    		}
	    	}

	    	if(right2IsKnown == false)
	    	{
	    		materialTextRight2.color = materialUnknown;
	    	}
	    	else
	    	{
	    		if(right2IsAvailable == false)
	    		{
	    			materialTextRight2.color = materialUnavailable;

	    		}
	    		else
	    		{
	    			materialTextRight2.color = materialfadedcolour2;
	    		}
	    	}

	    	if(right3IsKnown == false)
	    	{
	    		materialTextRight3.color = materialUnknown;	    		
	    	}
	    	else
	    	{
	    		if(right3IsAvailable == false)
	    		{
	    			materialTextRight3.color = materialUnavailable;
	    		}
	    		else
	    		{
	    			materialTextRight3.color = materialfadedcolour3;
	    		}
	    	}

	    	if(right4IsKnown == false)
	    	{
	    		materialTextRight4.color = materialUnknown;
	    	}
	    	else
	    	{
	    		if(right4IsAvailable == false)
	    		{
	    			materialTextRight4.color = materialUnavailable;
	    		}
	    		else
	    		{
	    			materialTextRight4.color = materialfadedcolour4;
	    		}
	    	}





	    	//ON LEFT, WHICH MATERIAL IS SELECTED?
	    	if(leftMaterialNumber == 1)
	    	{
	    		// Overrides the base colour set above and publishes the tag of the matching
	    		// material object, so that object must be assigned.
	    		materialTextLeft1.color = materialcolour1;
	    		currentLeftMaterial = material1.tag;
	            materialTextLeft1.fontSize = selectedFontSize;	
	            leftMaterial = material1.tag;
	            leftMatNumber = 1;
	    	}
	    	if(leftMaterialNumber == 2)
	    	{
	    		materialTextLeft2.color = materialcolour2;
	    		currentLeftMaterial = material2.tag;
	            materialTextLeft2.fontSize = selectedFontSize;	
	            leftMaterial = material2.tag;
	            leftMatNumber = 2;
	    	}
	    	if(leftMaterialNumber == 3)
	    	{
	    		materialTextLeft3.color = materialcolour3;
	    		currentLeftMaterial = material3.tag;
	            materialTextLeft3.fontSize = selectedFontSize;	
	            leftMaterial = material3.tag;
	            leftMatNumber = 3;
	    	}
	    	if(leftMaterialNumber == 4)
	    	{
	    		materialTextLeft4.color = materialcolour4;
	    		currentLeftMaterial = material4.tag;
	            materialTextLeft4.fontSize = selectedFontSize;	
	            leftMaterial = material4.tag;
	            leftMatNumber = 4;
	    	}


	    	//ON RIGHT, WHICH MATERIAL IS SELECTED?
	    	if(rightMaterialNumber == 1)
	    	{
	    		// Unlike the left side, the right selection changes only colour, not font size.
	    		materialTextRight1.color = materialcolour1;	
	    		currentRightMaterial = material1.tag;
	            rightMaterial = material1.tag;
	            rightMatNumber = 1;	    		
	    	}
	    	if(rightMaterialNumber == 2)
	    	{
	    		materialTextRight2.color = materialcolour2;	
	    		currentRightMaterial = material2.tag;
	            rightMaterial = material2.tag;	
	            rightMatNumber = 2;	    		
	    	}
	    	if(rightMaterialNumber == 3)
	    	{
	    		materialTextRight3.color = materialcolour3;	
	    		currentRightMaterial = material3.tag;
	            rightMaterial = material3.tag;		
	            rightMatNumber = 3;	    		
	    	}
	    	if(rightMaterialNumber == 4)
	    	{
	    		materialTextRight4.color = materialcolour4;	
	    		currentRightMaterial = material4.tag;
	            rightMaterial = material4.tag;			
	            rightMatNumber = 4;	    		
	    	}







	        // Later frames skip the repaint until a selection moves again.
	        anythingChanged = false;
	    }
    }
    /// <summary>
    /// Only the value 5 is wrapped, so candidates stay in 1 to 4 when stepping starts inside that
    /// range.
    /// </summary>
    void wrapAroundUp()
    {
    	if(checkNextLeftNumber == 5)
    	{
    		checkNextLeftNumber = 1;
    	}

    }
    void wrapAroundDown()
    {
    	if(checkNextLeftNumber == 0)
    	{
    		checkNextLeftNumber = 4;
    	}

    }

    
    void wrapAroundUpRight()
    {
    	if(checkNextRightNumber == 5)
    	{
    		checkNextRightNumber = 1;
    	}

    }
    void wrapAroundDownRight()
    {
    	if(checkNextRightNumber == 0)
    	{
    		checkNextRightNumber = 4;
    	}

    }
    /// <summary>
    /// Returns the candidate when that slot is available and 0 otherwise; callers compare with the
    /// candidate, which after wrapping from slots 1 to 4 is never 0.
    /// </summary>
    int checkLeftMaterialAvailable()
    {
    	if(checkNextLeftNumber == 1 && left1IsAvailable == true)
    	{
    		return 1;
    	}
    	if(checkNextLeftNumber == 2 && left2IsAvailable == true)
    	{
    		return 2;
    	}
    	if(checkNextLeftNumber == 3 && left3IsAvailable == true)
    	{
    		return 3;
    	}
    	if(checkNextLeftNumber == 4 && left4IsAvailable == true)
    	{
    		return 4;
    	}
    	return 0;
    }
    /// <summary>
    /// Same check for the right side, using the right availability flags.
    /// </summary>
    int checkRightMaterialAvailable()
    {
    	if(checkNextRightNumber == 1 && right1IsAvailable == true)
    	{
    		return 1;
    	}
    	if(checkNextRightNumber == 2 && right2IsAvailable == true)
    	{
    		return 2;
    	}
    	if(checkNextRightNumber == 3 && right3IsAvailable == true)
    	{
    		return 3;
    	}
    	if(checkNextRightNumber == 4 && right4IsAvailable == true)
    	{
    		return 4;
    	}
    	return 0;
    }

}
