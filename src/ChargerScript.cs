/*
 * Charges the player: at start it tints its sibling tube and particle colours for GREEN or RED,
 * and each physics step it gives its charge to the player once the player is within 1 unit.
 */
using UnityEngine;

public class ChargerScript : MonoBehaviour {

	public string theCharge;
	
	GameObject thePlayer;
	PlayerScript playerScript;
	
	float xx;
	float yy;
	float zz;
	float theDistance;
	
	
	
	// Use this for initialization
	void Start () {
	
	
		// The tube and particles are looked up by name under the same parent, so the charger must
		// sit beside objects named Cylinder and Particle System.
		Transform theTube = transform.parent.Find("Cylinder");
		
		
		Transform theParticle = transform.parent.Find("Particle System");
		ParticleAnimator particle = (ParticleAnimator) theParticle.gameObject.GetComponent("ParticleAnimator");
			
		GameObject masterController = GameObject.Find("_masterController");
			MasterScript masterScript = (MasterScript)masterController.GetComponent("MasterScript");
			
			
			if(theCharge == "GREEN")
			{
				theTube.gameObject.renderer.material.mainTexture = masterScript.greenTex;
				
		
				// Every colour in the animation becomes the same colour, so the particles keep one
				// tint through their life; the array is written back so the change applies.
				Color[] colorArr = particle.colorAnimation;
				for(int i = 0; i < colorArr.Length; i++)
				{
					colorArr[i] = masterScript.greenColor;
				}
				particle.colorAnimation = colorArr;
				
				
			}
			
			if(theCharge == "RED")
			{
				theTube.gameObject.renderer.material.mainTexture = masterScript.redTex;
				
				Color[] colorArr = particle.colorAnimation;
				for(int i = 0; i < colorArr.Length; i++)
				{
					colorArr[i] = masterScript.redColor;
				}
				particle.colorAnimation = colorArr;
			}
		
		thePlayer = GameObject.Find("Player");
		
		playerScript = (PlayerScript) thePlayer.GetComponent("PlayerScript");
	
	}
	
	void FixedUpdate () {
	
		xx = thePlayer.transform.position.x - transform.position.x;
		yy = thePlayer.transform.position.y - transform.position.y;
		zz = thePlayer.transform.position.z - transform.position.z;
		
		theDistance = Mathf.Sqrt((xx * xx) + (yy * yy) + (zz * zz));
  
		
		if(theDistance < 1)
		{
			// The sound plays only when the charge actually changes, not on each step the player
			// lingers.
			if(playerScript.charge != theCharge)
			{
			playerScript.charge = theCharge;	
				
				GameObject masterController = GameObject.Find("_masterController");
				MasterScript masterScript = (MasterScript)masterController.GetComponent("MasterScript");
			
				masterScript.playSound("CHARGE");
				
			}
		}
		
		
	}
}
