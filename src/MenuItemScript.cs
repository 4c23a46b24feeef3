/*
 * Drives one level box on the select ring: it labels itself, picks materials from its done flags,
 * stays raised while it is the selected level, lets a hover-then-click choose it, and hides or
 * shows itself when play starts or ends. It finds MasterScript on the object named
 * _masterController and shares currentLevelInt, currentLevelItem, lastLevelItem and
 * menuChangeDelay with it; MasterScript sets menuNumber, levelDone and teddyDone before Start
 * runs.
 */
using UnityEngine;

public class MenuItemScript : MonoBehaviour {
	
	private MasterScript masterScript;
	
	public bool selected=false;
	public Material boxMatDone;
    public Material boxMat;
	
	public bool levelDone;
	
	public bool teddyDone;
	
	private GameObject teddy;
	
	public int menuNumber;
	
	/// <summary>
	/// All seven label children get the same number, so each must exist under these names.
	/// </summary>
	void Start(){
		
		Transform child = transform.Find("TextA");
		TextMesh theText =(TextMesh) child.gameObject.GetComponent("TextMesh");	
		theText.text=menuNumber.ToString();
		
		child = transform.Find("TextB");
		theText =(TextMesh) child.gameObject.GetComponent("TextMesh");	
		theText.text=menuNumber.ToString();
		
		child = transform.Find("TextC");
		theText =(TextMesh) child.gameObject.GetComponent("TextMesh");	
		theText.text=menuNumber.ToString();
		
		
		child = transform.Find("TextBB");
		theText =(TextMesh) child.gameObject.GetComponent("TextMesh");	
		theText.text=menuNumber.ToString();
		
		child = transform.Find("TextCC");
		theText =(TextMesh) child.gameObject.GetComponent("TextMesh");	
		theText.text=menuNumber.ToString();
		
		
		child = transform.Find("TextBBB");
		theText =(TextMesh) child.gameObject.GetComponent("TextMesh");	
		theText.text=menuNumber.ToString();
		
		child = transform.Find("TextCCC");
		theText =(TextMesh) child.gameObject.GetComponent("TextMesh");	
		theText.text=menuNumber.ToString();
		
		
		
		
		GameObject mObj;
		mObj= GameObject.Find("_masterController");
		
		masterScript = (MasterScript)mObj.GetComponent("MasterScript");
		
		
		
		
		child = transform.Find("TeddyMesh");
		teddy = child.gameObject;
		
		if(levelDone==true){
			renderer.material=boxMatDone;
		}else{
			renderer.material=boxMat;
		}
		
		// A finished teddy hides the box mesh so the teddy shows in its place; otherwise the teddy
		// mesh is hidden.
		if(teddyDone==true){
			renderer.enabled=false;
		}else{
			teddy.renderer.enabled=false;
		}
		
		startPos=transform.position;
		
		if (menuNumber==1){
			selected=true;
		}
	}
	
	void FixedUpdate () {
		
		
		
		//selection
		if (selected==true){
			
			// A selected box stays 0.5 above its start; once another level is current it drops its
			// flag and is lowered on the next step.
			if (masterScript.currentLevelInt==menuNumber){
				transform.position=new Vector3(startPos.x, startPos.y+0.5f, startPos.z);
			}else{
				selected=false;
			}
			
		}else{
			// lastLevelItem is the box the master recorded at start, or the last one chosen.
			if (masterScript.currentLevelInt==menuNumber){
				
				selected=true;
				
				masterScript.currentLevelItem=this;
				
				masterScript.lastLevelItem.selected=false;
							
				masterScript.lastLevelItem.gameObject.transform.localScale=new Vector3(1,1,1);
				
			}else{
				transform.position=new Vector3(startPos.x, startPos.y, startPos.z);
			}
		}
		
		// A click counts only while the hover scale is at least 1.1, so after leaving the box
		// there are two more steps before it shrinks below that.
		if(selected==false){
			if (transform.localScale.x>1){
				
				
				if(transform.localScale.x>=1.1f && Input.GetButton("LeftMouse")){
					// Requiring menuChangeDelay under 2 keeps clicks at least four steps apart.
					if(masterScript.menuChangeDelay<2){
						masterScript.menuChangeDelay=5;
						
						selected=true;
						print (menuNumber);
						transform.Translate (0,0.5f, 0);
					
						masterScript.currentLevelInt=menuNumber;
						masterScript.currentLevelItem=this;
					}
				}
			
				transform.localScale=new Vector3(transform.localScale.x-0.05f, transform.localScale.y-0.05f, transform.localScale.z-0.05f);
			}
		}
		
		
		//show hide
		
		if(masterScript.playing==true){
			// disappearTime and reappearTime make the hide and the show run once per change of
			// playing instead of every step.
			reappearTime=true;
			if(disappearTime==true){
				disappearTime=false;
				
				renderer.enabled=false;
				
				foreach(Transform child in transform) {
					child.gameObject.renderer.enabled=false;
				}
			}
			
			
		}else{
			disappearTime=true;
			//show
			if(reappearTime==true){
				reappearTime=false;
				
				
				renderer.enabled=true;
				
				foreach(Transform child in transform) {
					child.gameObject.renderer.enabled=true;
				}
				
			
				// Re-showing enables every renderer, so the material and the box-or-teddy choice
				// are applied again afterwards.
				if(levelDone==true){
					renderer.material=boxMatDone;
				}else{
					renderer.material=boxMat;
				}
				
				if(teddyDone==true){
					renderer.enabled=false;
					teddy.renderer.enabled=true;
				}else{
					renderer.enabled=true;
					teddy.renderer.enabled=false;
				}
				
				
				
			}
		}
		
		
	}
	
	void OnMouseOver () {
		// hovering enlarges the box, so a click on it counts
		if(masterScript.playing==false){
			transform.localScale=new Vector3(1.2f, 1.2f, 1.2f);
		}
	}
	
	private bool reappearTime=false;
	private Vector3 startPos;
	
	private bool disappearTime=true;
	
}
