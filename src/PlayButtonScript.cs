/*
 * Start button for the level menu: hovering enlarges it to 1.5, and a left click while it is still
 * at least 1.4 sets playing on the MasterScript found on _masterController. It shrinks 0.05 per
 * step only down to about 1.3, and hides its children and grandchildren once on entering play,
 * showing them again on return.
 */
using UnityEngine;

public class PlayButtonScript : MonoBehaviour {
	
	private MasterScript masterScript;
	
	private bool reappearTime=false;
	private bool disappearTime=false;
	
	void Start(){
		
		GameObject mObj;
		mObj= GameObject.Find("_masterController");
		
		masterScript = (MasterScript)mObj.GetComponent("MasterScript");
		
	}
	
	
	void OnMouseOver () {
		// hovering enlarges the button, so a click on it counts
		if(masterScript.playing==false){
			transform.localScale=new Vector3(1.5f, 1.5f, 1.5f);
		}
	}
	
	void FixedUpdate () {
		
		//show hide
		
		if(masterScript.playing==true){
			reappearTime=true;
			if(disappearTime==true){
				disappearTime=false;
			
			
				foreach(Transform child in transform) {
					child.gameObject.renderer.enabled=false;
			
					// Renderers are toggled two levels deep; the button's own renderer is left
					// alone.
					foreach(Transform child2 in child.transform) {
						child2.gameObject.renderer.enabled=false;
					}
				}
			}
		}else{
			if(transform.localScale.x>1.3){
				if(transform.localScale.x>=1.4f && Input.GetButton("LeftMouse")){
					masterScript.playing=true;
				}
			
				transform.localScale=new Vector3(transform.localScale.x-0.05f, transform.localScale.y-0.05f, transform.localScale.z-0.05f);
			}
			
			
			disappearTime=true;
			//show
			if(reappearTime==true){
				reappearTime=false;
				foreach(Transform child3 in transform) {
				
					child3.gameObject.renderer.enabled=true;
			
					foreach(Transform child4 in child3.transform) {
						child4.gameObject.renderer.enabled=true;
					}
				
				}
			
			
			}
		}
		
		
	}
}
