/*
 * Loads one level prefab at a time and turns menu button presses into level choices. A press on
 * the top menu only leaves it; later presses pick the menu position nearest the camera, which
 * either swaps in that level or, if it is already current, starts play. Swapping takes two steps:
 * the old level is destroyed and loadNextLevel set, and the next physics step clears camera
 * targets and instantiates the new one.
 */
using UnityEngine;
using System.Collections;

public class LevelManagerScript : MonoBehaviour {
	
	public GameObject level1;
	public GameObject level2;
	public GameObject level3;
	public GameObject level4;
	public GameObject level5;
	public GameObject level6;
	public GameObject level7;
	public GameObject level8;
	public GameObject level9;
	public GameObject level10;
	public GameObject level11;
	public GameObject level12;
	public GameObject level13;
	public GameObject level14;
	public GameObject level15;
	GameObject theLevel;
	MasterScript masterScript;
	int currentLoadedLevel;
	CamScript camScript;
	GameObject theCam;
	bool loadNextLevel = false;
	bool selectionMade;
	bool allowSelection = true;
	
	// Use this for initialization
	void Start () 
	{
		theLevel = (GameObject)Instantiate(level1);
		
		GameObject masterController = GameObject.Find("_masterController");
		masterScript = (MasterScript)masterController.GetComponent("MasterScript");
		
		theCam = GameObject.Find("Main Camera");
		camScript = (CamScript) theCam.GetComponent("CamScript");
		currentLoadedLevel = masterScript.currentLevelInt;
		
	}
	
	void FixedUpdate () 
	{
		
		// allowSelection lets a held button count once; it comes back only when both buttons are
		// released.
		if(allowSelection)
		{
		if(Input.GetButton("Jump") || Input.GetButton("Enter"))
		{
			selectionMade = true;
			if(!masterScript.playing)
			{
				if(masterScript.topMenu)
				{
					masterScript.topMenu = false;
					selectionMade = false;
				}
			}
			
			allowSelection = false;
		}
		}
		
		if(!Input.GetButton("Jump") && !Input.GetButton("Enter"))
		{
			selectionMade = false;	
			allowSelection = true;
		}
		
		if(!masterScript.playing)
		{
		if(!masterScript.topMenu)
		{	
		if(loadNextLevel)
		{
		// The new level's camera markers add to this fresh list as they start, so old targets do
		// not linger.
		camScript.camTargets = new ArrayList();	
		loadNextLevel = false;	
						
			switch(currentLoadedLevel)
			{
			case 1:
			theLevel = (GameObject)Instantiate(level1);
			break;
			case 2:
			theLevel = (GameObject)Instantiate(level2);
			break;
			case 3:
			theLevel = (GameObject)Instantiate(level3);
			break;
			case 4:
			theLevel = (GameObject)Instantiate(level4);
			break;
			case 5:
			theLevel = (GameObject)Instantiate(level5);
			break;
			case 6:
			theLevel = (GameObject)Instantiate(level6);
			break;
			case 7:
			theLevel = (GameObject)Instantiate(level7);
			break;
			case 8:
			theLevel = (GameObject)Instantiate(level8);
			break;
			case 9:
			theLevel = (GameObject)Instantiate(level9);
			break;
			case 10:
			theLevel = (GameObject)Instantiate(level10);
			break;
			case 11:
			theLevel = (GameObject)Instantiate(level11);
			break;
			case 12:
			theLevel = (GameObject)Instantiate(level12);
			break;
			case 13:
			theLevel = (GameObject)Instantiate(level13);
			break;
			case 14:
			theLevel = (GameObject)Instantiate(level14);
			break;
			case 15:
			theLevel = (GameObject)Instantiate(level15);
			break;
			// Any number outside 1 to 15, including 0, loads level 1.
			default:
			theLevel = (GameObject)Instantiate(level1);
			break;
			}
				
			
		}
		
		
		// A change made elsewhere to currentLevelInt also triggers a swap, loaded on the next
		// step.
		if(masterScript.currentLevelInt != currentLoadedLevel)
		{
			currentLoadedLevel = masterScript.currentLevelInt;
			loadNextLevel = true;
			Destroy(theLevel);
		}
		
		if(selectionMade)
		{	
			selectionMade = false;
			int chosenLevel = 0;
			
			// Positions 1000 or more units from the camera are never chosen; if none is nearer,
			// chosenLevel stays 0 and, unless 0 is already current, the default case loads level
			// 1.
			float nearestDist = 1000;
			
			for(int i = 0; i < masterScript.menuPositions.Count; i++)
			{
			
			Vector3 toPosition = (Vector3)masterScript.menuPositions[i];
				
			toPosition -= theCam.transform.position;
			
				if(toPosition.magnitude < nearestDist)
				{
					nearestDist = toPosition.magnitude;
					// Menu positions map to 1-based levels: index 0 is level 1, index 2 is level
					// 3.
					chosenLevel = i + 1; 	
				}
			}
			
					
			if(masterScript.currentLevelInt != chosenLevel)
			{
			masterScript.currentLevelInt = chosenLevel;
			currentLoadedLevel = masterScript.currentLevelInt;
			loadNextLevel = true;
			Destroy(theLevel);
			}
			else
			{
			masterScript.playing = true;
			}
		}
	}	
	}	
	}	
}
