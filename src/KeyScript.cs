/*
 * A spinning key the player picks up within 1 unit, which sets the player's hasKey, spawns a
 * particle effect and plays a sound; after the player dies and respawns, the key becomes
 * collectable again.
 */
using UnityEngine;

public class KeyScript : MonoBehaviour {

	GameObject thePlayer;
	PlayerScript playerScript;
	
	float xx;
	float yy;
	float zz;
	float theDistance;
	
	bool readyRespawn;
	
	public GameObject particlePrefab;
	
	public bool collected;
	
	// Use this for initialization
	void Start () 
	{
		thePlayer = GameObject.Find("Player");
	
		playerScript = (PlayerScript) thePlayer.GetComponent("PlayerScript");
	}
	
	void FixedUpdate () 
	{
		// Turns 1 degree about y each physics step.
		transform.Rotate(0,1,0);
		
		
		
		if(collected)
		{
			renderer.enabled = false;
		} 
		else 
		{ 
			renderer.enabled = true; 
		}
		
		xx = thePlayer.transform.position.x - transform.position.x;
		yy = thePlayer.transform.position.y - transform.position.y;
		zz = thePlayer.transform.position.z - transform.position.z;
		
		theDistance = Mathf.Sqrt((xx * xx) + (yy * yy) + (zz * zz));
  
		
		if(theDistance < 1)
		{
			// collected stops a second pickup while the player stays near.
			if(!collected)
			{
			GameObject particleFX = (GameObject)Instantiate(particlePrefab);
			particleFX.transform.position = transform.position;			
			
			playerScript.hasKey = true;
			collected = true;
			
			GameObject masterController = GameObject.Find("_masterController");
			MasterScript masterScript = (MasterScript)masterController.GetComponent("MasterScript");
			
			masterScript.playSound("KEY");
			}
		}
		
		
		// The reset waits until dying ends, as the exit door does, so the key reappears with the
		// restarted level.
		if(playerScript.dying)
		{
			readyRespawn = true;
		}
		else
		{
			if(readyRespawn)
			{
			readyRespawn = false;	
			collected = false;	
			}
		}
	}
}
