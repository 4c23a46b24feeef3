/*
 * Lets the player pick up the teddy by coming within 1.2 units while the exit is open and neither
 * the exit nor the player holds it. The teddy is shown only while it can be taken.
 */
using UnityEngine;

public class TeddyScript : MonoBehaviour {
	ExitScript exitScript;
	GameObject thePlayer;
	PlayerScript playerScript;
	
	float xx;
	float yy;
	float zz;
	float theDistance;
	
	// Use this for initialization
	void Start () {
		GameObject exitObj = GameObject.Find("Exit");
		exitScript = (ExitScript)exitObj.GetComponent("ExitScript");
		thePlayer = GameObject.Find("Player");
		playerScript = (PlayerScript)thePlayer.GetComponent("PlayerScript");
	}
	
	void FixedUpdate(){
		if(exitScript.open){
			if(!exitScript.hasTeddy){
				if(!playerScript.hasTeddy){
					xx = thePlayer.transform.position.x - transform.position.x;
					yy = thePlayer.transform.position.y - transform.position.y;
					zz = thePlayer.transform.position.z - transform.position.z;
					
					// Straight-line distance. Picking up sets the player's flag, and that hides
					// this object on the next step.
					theDistance = Mathf.Sqrt( xx*xx + yy*yy + zz*zz );
					if(theDistance < 1.2f){
						playerScript.hasTeddy = true;
						GameObject masterObj = GameObject.Find("_masterController");
						MasterScript masterScript = (MasterScript)masterObj.GetComponent("MasterScript");
						masterScript.playSound("TEDDY");
					}
					this.renderer.enabled = true;
				} else{
					this.renderer.enabled = false;
				}
			}
		}else{
			this.renderer.enabled = false;
		}
		
	}
	
	
}
