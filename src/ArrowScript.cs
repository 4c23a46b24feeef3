/*
 * Redirects the player: when the player comes within 1.5 units carrying the same charge as this
 * arrow, it sets the player's localRot to outRotation, zeroes yMove and plays the arrow sound.
 */
using UnityEngine;

public class ArrowScript : MonoBehaviour {

	public string charge;
	public float outRotation;
	float xx;
	float yy;
	float zz;
	float theDistance;
	GameObject thePlayer;
	PlayerScript playerScript;

	// Use this for initialization
	void Start () {
	
		thePlayer = GameObject.Find("Player");
		
		playerScript = (PlayerScript) thePlayer.GetComponent("PlayerScript");
	
	
		GameObject masterController = GameObject.Find("_masterController");
		MasterScript masterScript = (MasterScript)masterController.GetComponent("MasterScript");
		
		
		// Only GREEN and RED pick a texture; any other charge keeps the material's own.
		if(charge == "GREEN")
		{
			renderer.material.mainTexture = masterScript.greenTex;	
		}
		
		if(charge == "RED")
		{
			renderer.material.mainTexture = masterScript.redTex;	
		}
	}
	
	void FixedUpdate () {
	
		xx = thePlayer.transform.position.x - transform.position.x;
		yy = thePlayer.transform.position.y - transform.position.y;
		zz = thePlayer.transform.position.z - transform.position.z;
		
		theDistance = Mathf.Sqrt((xx * xx) + (yy * yy) + (zz * zz));
		
		
		
		
		if(theDistance < 1.5f)
		{
		if(playerScript.charge == charge)
		{
			// Comparing first means the sound plays once on entry, not on every physics step the
			// player stays inside.
			if(playerScript.localRot != outRotation)
			{
				playerScript.localRot = outRotation;	
				playerScript.yMove = 0;
				
				GameObject masterController = GameObject.Find("_masterController");
				MasterScript masterScript = (MasterScript)masterController.GetComponent("MasterScript");
			
				masterScript.playSound("ARROW");
				
			}
		}
		}
	
	}
}
