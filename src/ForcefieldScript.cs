/*
 * Tints the field GREEN or RED at start, and each physics step puts it on layer 10 when the
 * player's charge matches fieldCharge, else on layer 8.
 */
using UnityEngine;

public class ForcefieldScript : MonoBehaviour {
	
	public string fieldCharge = "GREEN";
	PlayerScript playerScript;
	
	// Use this for initialization
	void Start () 
	{
		
		GameObject masterController = GameObject.Find("_masterController");
		MasterScript masterScript = (MasterScript)masterController.GetComponent("MasterScript");
		
		
		if(fieldCharge == "GREEN")
		{
			renderer.material.mainTexture = masterScript.greenTex;	
		}
		
		if(fieldCharge == "RED")
		{
			renderer.material.mainTexture = masterScript.redTex;	
		}
		
		
		GameObject thePlayer;
		thePlayer = GameObject.Find("Player");
		
		playerScript = (PlayerScript) thePlayer.GetComponent("PlayerScript");
	}
	
	void FixedUpdate () 
	{
		
		// Checked every step because the player's charge can change at any charger.
		if(playerScript.charge == fieldCharge)
		{
			gameObject.layer = 10;	
		}
		else
		{
			gameObject.layer = 8;
		}
	}
	
}
