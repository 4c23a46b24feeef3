/*
 * Gives the camera this object's position at start, as the point the camera looks at and falls
 * back to.
 */
using UnityEngine;

public class CamCenterScript : MonoBehaviour {
	
	// Use this for initialization
	void Start () 
	{
		GameObject theCam = GameObject.Find("Main Camera");
		
		CamScript camScript = (CamScript) theCam.GetComponent("CamScript");
		
		camScript.levelCenter = transform.position;
	
	}
	

}
