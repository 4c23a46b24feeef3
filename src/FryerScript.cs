/*
 * Textures its children GREEN or RED and hides its own renderer, then each physics step sets layer
 * 10 when the player's charge matches, else layer 9.
 */
using UnityEngine;

public class FryerScript : MonoBehaviour {

	public string charge;
	
	PlayerScript playerScript;
	
	// Use this for initialization
	void Start () {
	
	GameObject masterController = GameObject.Find("_masterController");
		MasterScript masterScript = (MasterScript)masterController.GetComponent("MasterScript");
			
			
			if(charge == "GREEN")
			{
				foreach (Transform child in transform) 
				{
    				child.gameObject.renderer.material.mainTexture = masterScript.greenTex;
				}	
			}
			
			if(charge == "RED")
			{
				foreach (Transform child in transform) 
				{
    				child.gameObject.renderer.material.mainTexture = masterScript.redTex;
				}
			}
		
		
		GameObject thePlayer;
		thePlayer = GameObject.Find("Player");
		
		playerScript = (PlayerScript) thePlayer.GetComponent("PlayerScript");
		
		// Only the parent's renderer is hidden; the retextured children stay visible.
		renderer.enabled = false;
	}
	
	void FixedUpdate () {
	
	if(playerScript.charge == charge)
	{
	gameObject.layer = 10;	
	}
	else
	{
	gameObject.layer = 9;
	}
	
	}
}
