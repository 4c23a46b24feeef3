/*
 * Hides this marker and adds its start position to the camera's target list; later moves of the
 * marker are not seen.
 */
using UnityEngine;

public class CamTargetScript : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
		renderer.enabled = false;
		
		GameObject theCam = GameObject.Find("Main Camera");
		
		CamScript camScript = (CamScript) theCam.GetComponent("CamScript");
		
		camScript.camTargets.Add(transform.position);
		
	}
		
}
