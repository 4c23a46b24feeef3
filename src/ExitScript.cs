/*
 * Runs the level exit door. Within 1.5 units, and when the player's localRot and fixedAxis match
 * this door's exitRot and exitAxis, it opens (a locked door spends the player's key), takes any
 * teddy the player holds, and on an exit input ends the level, records progress and sends the
 * player back. A dying flag on the player marks a restart, after which the door returns to its
 * starting state.
 */
using UnityEngine;

public class ExitScript : MonoBehaviour {

	GameObject thePlayer;
	PlayerScript playerScript;
	
	bool startLocked;
	
	public bool locked;
	public bool open;
	public bool hasTeddy;
	
	public Vector3 exitAxis;
	public float exitRot;
	
	float xx;
	float yy;
	float zz;
	float theDistance;
	
	GameObject lockMesh;
	GameObject lockplane;
	GameObject teddyMesh;
	
	bool readyRespawn;
	
	MasterScript masterScript;
	
	// Use this for initialization
	void Start () 
	{
		
		// The starting lock is kept so a restart can lock the door again after a key opened it.
		startLocked = locked;
		
		GameObject masterController = GameObject.Find("_masterController");
		masterScript = (MasterScript)masterController.GetComponent("MasterScript");
		
		thePlayer = GameObject.Find("Player");
		
		lockMesh = GameObject.Find("DoorLock");
		
		lockplane = GameObject.Find("DoorLockPlane");
		
		teddyMesh = GameObject.Find("DoorTeddy");
		
		playerScript = (PlayerScript) thePlayer.GetComponent("PlayerScript");
		
		if(!locked) 
		{
			lockMesh.renderer.enabled = false;
			lockplane.renderer.enabled = false;
		}
		
		teddyMesh.renderer.enabled = false;
	
	}
	
	void FixedUpdate () {
	
		xx = thePlayer.transform.position.x - transform.position.x;
		yy = thePlayer.transform.position.y - transform.position.y;
		zz = thePlayer.transform.position.z - transform.position.z;
		
		theDistance = Mathf.Sqrt((xx * xx) + (yy * yy) + (zz * zz));
		
		
		
		if(playerScript.dying)
		{
			// readyRespawn lasts through the dying phase; the door resets on the first step after
			// dying ends.
			readyRespawn = true;
		}
		else
		{
			if(readyRespawn)
			{	
			
			readyRespawn = false;	
			animation.Play("closed");
			open = false;
			hasTeddy = false;
			locked = startLocked;
			teddyMesh.renderer.enabled = false;
			
			if(!locked)
			{
				lockMesh.renderer.enabled = false;
				lockplane.renderer.enabled = false;
			}
			else
			{
				lockMesh.renderer.enabled = true;
				lockplane.renderer.enabled = true;
			}
			}
		}
		
		
		if(theDistance < 1.5f)
		{
			if(playerScript.localRot == exitRot)
			{
				if(playerScript.fixedAxis == exitAxis)
				{
					
				if(locked)
				{
					if(playerScript.hasKey)
					{
						// The key is spent and the animation played once; later steps only keep
						// open true.
						if(!open) 
						{
							masterScript.playSound("OPEN");
							
							playerScript.hasKey = false;
							animation.Play("open");
							lockMesh.renderer.enabled = false;
							lockplane.renderer.enabled = false;
						}
						
						open = true;
					}
					
					
				}
				else
				{
					if(!open) 
					{
						animation.Play("open");
						masterScript.playSound("OPEN");
					}
							
					open = true;
					
					
				}	
				
				if(playerScript.hasTeddy)
					{
					masterScript.playSound("DELIVER");
					teddyMesh.renderer.enabled = true;
					playerScript.hasTeddy = false;
					hasTeddy = true;
					
					}
				
				if(open)
				{
				
				
				// Exit needs the stick near centre sideways and pushed down past -0.5, or the Exit
				// button, and neither camera modifier held.
				if(Input.GetAxis("Horizontal") < 0.5f
				&& Input.GetAxis("Horizontal") >-0.5f)
				{
						
				if((Input.GetAxis("Vertical") < -0.5f) || Input.GetButton("Exit"))
				{
				if(!Input.GetButton("CamMod") && !Input.GetButton("CamModB"))
				{
								
				// Counters rise only the first time a level or teddy is done, so replaying adds
				// nothing.
				if(masterScript.currentLevelItem.levelDone == false)
				{
					
				masterScript.levelsDone++;
				}
					
				playerScript.dying = true;
				playerScript.levelSelectReset = 10;
				masterScript.currentLevelItem.levelDone = true;
				
				if(hasTeddy)
				{
				if(masterScript.currentLevelItem.teddyDone == false)
				{
				masterScript.teddiesDone++;	
				}
				masterScript.currentLevelItem.teddyDone = true;
				
				PlayerPrefs.SetInt("LEVELSTATS" + masterScript.currentLevelItem.menuNumber, 2);
				
				}
				
				else if(masterScript.currentLevelItem.teddyDone == false)
				{
				// A level already saved with its teddy keeps its 2 rather than dropping to 1.
				PlayerPrefs.SetInt("LEVELSTATS" + masterScript.currentLevelItem.menuNumber, 1);
				}
				
				masterScript.playing = false;
				
				}
				}
				}
				}
				}
			}
		}
						
	}
}
