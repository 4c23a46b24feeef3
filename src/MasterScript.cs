/*
 * Runs the level-select menu and some shared game services. At start it loads saved settings, then
 * builds one menu box per level on a ring of radius 30 and marks finished levels and teddies from
 * PlayerPrefs. Each fixed step it fades the concept backdrop, repaints the two colour swatch
 * textures when a colour changes, turns the ring from mouse edges or the horizontal axis while in
 * the level menu, and runs the help toggle and the screen fade. OnGUI draws the backdrop, the
 * options menu or progress label, the help sheet and the fade overlay, in that order.
 * MenuItemScript and PlayButtonScript read playing and currentLevelInt, and write currentLevelInt,
 * currentLevelItem, menuChangeDelay and playing.
 */
using UnityEngine;
using System.Collections;

public class MasterScript : MonoBehaviour {
	
	/// <summary>
	/// Edge latch for the ShowHelp button: it is cleared after a toggle and set again only once the
	/// button is released, so holding the button toggles help once.
	/// </summary>
	private bool allowHelp=true;
	
	public float mouseSensitivity=1.0f;
	public float gamePadSensitivity=1.0f;
	
	public Texture2D conceptImg;
	private bool helpShown=false;
	
	public int totalLevels=12;
	
	/// <summary>
	/// Rotation of the last slot relative to the first, set in Start; with 12 levels it is -39.6.
	/// </summary>
	private float maxMenuRot;
	
	public bool invertX=false;
	public bool invertY=false;
	
	public Color redColor;
	public Color greenColor;
	
	/// <summary>
	/// Colours last written into the swatch textures. They start as the default Color while Start
	/// gives both colours full alpha, so the first FixedUpdate fills both textures.
	/// </summary>
	private Color redColorLast;
	private Color greenColorLast;
	
	public Texture2D redTex;
	public Texture2D greenTex;
	
	/// <summary>
	/// Red, green and blue parts of redColor (sliderR to sliderB) and of greenColor (sliderBR to
	/// sliderBB), each 0 to 1; loadSettings overwrites them, with defaults equal to these values.
	/// </summary>
	private float sliderR=0.8f;
	private float sliderG=0.4f;
	private float sliderB=0.4f;
	
	private float sliderBR=0.4f;
	private float sliderBG=0.8f;
	private float sliderBB=0.4f;
	
	public float gameVolume=1;
	
	
	/// <summary>
	/// Q1 to Q5 are only loaded and saved here; Q2 is the one that defaults to on.
	/// </summary>
	private bool Q1=false;
	private bool Q2=true;
	private bool Q3=false;
	private bool Q4=false;
	private bool Q5=false;
	
	public bool topMenu=false;
	
	public bool testing=false;
	
	public GUISkin theSkin;
	public GUISkin theSkinB;
	
	public GameObject menuPrefab;
	
	public Texture2D theTex;
	
	public Texture2D logoTex;
	
	public Texture2D fadeTex;
	private float fadeAlpha=0;
	public bool fading=false;
	
	string currentTopMenu="TOP";
	
	public PlayerScript playerScript;
	
	public bool playing=false;
	
	/// <summary>
	/// Starts at 90, above the -90 upper clamp, so the first level-menu step snaps it to -90, the
	/// first slot.
	/// </summary>
	public float currentMenuRot=12*7.5f;
	public int currentLevelInt=1;
	
	/// <summary>
	/// currentLevelItem is the box for currentLevelInt; lastLevelItem is the box FixedUpdate last
	/// treated as selected, kept so it can be deselected and unscaled when the current box changes.
	/// </summary>
	public MenuItemScript currentLevelItem;
	public MenuItemScript lastLevelItem;
	/// <summary>
	/// Fixed steps left before the horizontal axis may move another slot; zero or less means ready.
	/// </summary>
	private float scrollBuffer;
	
	
	/// <summary>
	/// Counted down once per level-menu step; MenuItemScript sets it to 5 on a click and accepts a
	/// click only below 2, so clicks land at least four steps apart.
	/// </summary>
	public int menuChangeDelay=0;
	
	/// <summary>
	/// World positions of the boxes in level order: index 0 holds level 1.
	/// </summary>
	public ArrayList menuPositions = new ArrayList();
	public bool allowMenuRotate=true;
	/// <summary>
	/// Decaying sum of mouse movement; halved each level-menu step, it passes 5 only under steady
	/// movement, and that re-enables edge rotation.
	/// </summary>
	private float mouseActivity=0;
	
	void Start(){
		// Settings load first so the colours below are built from saved slider values.
		loadSettings();
		
		redColor=new Color(sliderR, sliderG, sliderB);
		greenColor=new Color(sliderBR, sliderBG, sliderBB);
		
		// the ring: one box a level, 3.6 degrees apart
		maxMenuRot=-(totalLevels-1)*3.6f;
		
		for(int n=1; n<=totalLevels; n++){
			GameObject box=(GameObject)Instantiate(menuPrefab);
			MenuItemScript item=(MenuItemScript)box.GetComponent("MenuItemScript");
			item.menuNumber=n;
			
			// saved by the exit: 1 done, 2 done with teddy
			int stats=PlayerPrefs.GetInt("LEVELSTATS"+n, 0);
			// levelsDone and teddiesDone start at zero and are counted here, so the progress label
			// reflects PlayerPrefs at scene start.
			if(stats>=1){
				item.levelDone=true;
				levelsDone++;
			}
			if(stats==2){
				item.teddyDone=true;
				teddiesDone++;
			}
			
			// Slot n sits at -90 degrees minus 3.6 per earlier level: level 1 lands at (0, 0, -30)
			// from this object, level 2 at -93.6 degrees.
			float angle=(-90-(n-1)*3.6f)*Mathf.Deg2Rad;
			box.transform.position=transform.position+new Vector3(Mathf.Cos(angle)*30, 0, Mathf.Sin(angle)*30);
			menuPositions.Add(box.transform.position);
			
			// With currentLevelInt at 1, the first box becomes both current and last, so the first
			// switch has a box to deselect.
			if(n==currentLevelInt){
				currentLevelItem=item;
				lastLevelItem=item;
			}
		}
	}
	
	void FixedUpdate(){
		
			// The backdrop alpha rises 0.01 per step to 0.4 on the top menu and falls 0.03 per
			// step to 0 elsewhere; its starting 0.6 is cut to 0.4 on the first top-menu step.
			if (topMenu){
				conceptAlpha=conceptAlpha+0.01f;
				if(conceptAlpha>0.4f){
					conceptAlpha=0.4f;
				}
			}else{
				conceptAlpha=conceptAlpha-0.03f;
				if(conceptAlpha<0){
					conceptAlpha=0;
				}
			}
		
		
		//colors
		if(greenColorLast!=greenColor){
			// Filling a 50 by 50 block and calling Apply runs only when the colour differs from
			// the last one written, which avoids re-uploading the texture every step.
			for (int i=0; i<50;i++ ) {
				for(int c=0;c<50;c++){
					greenTex.SetPixel(i,c,greenColor);
				}
			}
			greenTex.Apply();
			greenColorLast=greenColor;
		}
		if(redColorLast!=redColor){
			for (int i=0; i<50;i++ ) {
				for(int c=0;c<50;c++){
					redTex.SetPixel(i,c,redColor);
				}
			}
			redTex.Apply();
			redColorLast=redColor;
		}
		
		
		
		
		if (playing==false){
			if(topMenu==false){
				if(menuChangeDelay>0){
					menuChangeDelay--;
				}
				
				if (allowMenuRotate==true){
				
					// Edge scrolling: inside the left quarter the ring turns by 1 - x/(w/4) per
					// step, where w/4 is integer division. With w=800 and x=50 that adds 0.75.
					if(Input.mousePosition.x>0){
						if(Input.mousePosition.x<Screen.width){
							if(Input.mousePosition.x<(Screen.width/4)){
								float val =Input.mousePosition.x;
								
								val/=(Screen.width/4);
								val=(val-1)*-1;
								
								currentMenuRot+=val;
							}
							// In the right quarter the net change is -(x - 3*(w/4))/(w/4): with
							// w=800 and x=750, val is 0.75, the line adds 0.25, then 1 is
							// subtracted, net -0.75.
							if(Input.mousePosition.x>Screen.width-(Screen.width/4)){
								float val =Input.mousePosition.x-((Screen.width/4)*3);
								val/=(Screen.width/4);
								val=(val-1)*-1;
								
								currentMenuRot+=val;
								currentMenuRot-=1;
							}
						}
					}
				}
				
				
				
				// Both mouse axes are added as absolute values.
				if(Input.GetAxis("Mouse X")>0){
					mouseActivity+=Input.GetAxis("Mouse X");
				}else{
					mouseActivity-=Input.GetAxis("Mouse X");
				}
				
				if(Input.GetAxis("Mouse Y")>0){
					mouseActivity+=Input.GetAxis("Mouse Y");
				}else{
					mouseActivity-=Input.GetAxis("Mouse Y");
				}
				mouseActivity*=0.5f;
				
				if(mouseActivity>5){
					allowMenuRotate=true;
				}
				// Axis input moves exactly one slot and snaps to a multiple of 3.6, so mixed mouse
				// and axis input still lands on a slot: -91.3 minus 3.6 is -94.9, which rounds to
				// -26 slots, -93.6.
				if(scrollBuffer<=0){
					if(Input.GetAxis("Horizontal")>0.05f){
						
						currentMenuRot-=3.6f;
						scrollBuffer=10;
						
						currentMenuRot/=3.6f;
						currentMenuRot=Mathf.Round(currentMenuRot);
						currentMenuRot*=3.6f;
					}else if(Input.GetAxis("Horizontal")<(-0.05f)){

						currentMenuRot+=3.6f;
						scrollBuffer=10;
						
						currentMenuRot/=3.6f;
						currentMenuRot=Mathf.Round(currentMenuRot);
						currentMenuRot*=3.6f;
					}
				
				}else{
					// Releasing the axis fully clears the wait, so the next push moves at once;
					// holding it repeats every 10 steps.
					if(Input.GetAxis("Horizontal")==0){
						scrollBuffer=0;
					}
					
					scrollBuffer--;
				}
				
				
				
				// Clamps rotation between maxMenuRot-90.5 and -90, the last and the first slot.
				if(currentMenuRot<maxMenuRot-90-0.5f){
					currentMenuRot=maxMenuRot-90-0.5f;
				}else if(currentMenuRot>(-90)){
					currentMenuRot=-90;
				}
				
				// When the current box has changed, the previous one is deselected and set back to
				// unit scale before being replaced.
				if(currentLevelItem!=null){
					
					if(lastLevelItem!=null){
						if(lastLevelItem!=currentLevelItem){
							
							lastLevelItem.selected=false;
							
							lastLevelItem.gameObject.transform.localScale=new Vector3(1,1,1);
							
							lastLevelItem=currentLevelItem;
							
						}
					}else{
						
						lastLevelItem=currentLevelItem;
						
					}
				}
			}else{
				// Edge rotation stays off until mouseActivity shows movement again after the top
				// menu or play.
				allowMenuRotate=false;
			}
		}else{
			allowMenuRotate=false;
			
			// Escape leaves play and sets PlayerScript's dying flag and a levelSelectReset of 10.
			if(Input.GetButton("Escape")){
				
				playing=false;
				playerScript.dying=true;
				playerScript.levelSelectReset=10;
			}
		}
		
		
		if(allowHelp==true){
			if(Input.GetButton("ShowHelp")){
				helpShown=!helpShown;
				
				allowHelp=false;
			}	
			
		}
		
		if(Input.GetButton("ShowHelp")==false){
			allowHelp=true;
		}
		
		// Outside play the help sheet is hidden and the latch kept closed, so help can only be
		// toggled during play.
		if(playing==false){
			helpShown=false;
			allowHelp=false;
		}
		
		
		//fade
		if(fading==true){
			// The fade rises 0.02 per step; once past 1 it marks a dying PlayerScript as
			// finishedDying and stops, then the overlay drains at 0.01 per step, about 100 steps.
			fadeAlpha=fadeAlpha+0.02f;
			
			if(fadeAlpha>1){
				if(playerScript.dying) playerScript.finishedDying=true;
			
				fading=false;
			}
			
		}else if(fadeAlpha>=0){
			fadeAlpha=fadeAlpha-0.01f;
		}
		
		if(fadeAlpha<0){
			fadeAlpha=0;
		}
		if(fadeAlpha>1){
			fadeAlpha=1;
		}
		
		
	}
	
	void OnGUI(){
		// Draw order sets layering: backdrop first, then menus, help, and the fade overlay on top.
		GUI.skin=theSkin;
		// thisC copies the current GUI colour so that only its alpha changes for the backdrop and
		// the fade, and GUI.color is restored after each draw.
		Color oldC=GUI.color;
		Color thisC=oldC;
		
		//concept
		thisC.a=conceptAlpha;
		GUI.color=thisC;
		GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height), conceptImg);
		GUI.color=oldC;
		
		if(topMenu==true){
			GUI.DrawTexture(new Rect(Screen.width/2-200,40,400,200), logoTex);
			
			// currentTopMenu switches between TOP and OPTIONS; the Options and Back buttons share
			// one rectangle.
			if(currentTopMenu=="TOP"){
				if(GUI.Button(new Rect(Screen.width/2-100,580,200,40), "Options")){
					currentTopMenu="OPTIONS";
				}
			}else if(currentTopMenu=="OPTIONS"){
				// the red charge colour, the green one, then the volume
				sliderR=GUI.HorizontalSlider(new Rect(Screen.width/2-100,280,200,20), sliderR, 0, 1);
				sliderG=GUI.HorizontalSlider(new Rect(Screen.width/2-100,320,200,20), sliderG, 0, 1);
				sliderB=GUI.HorizontalSlider(new Rect(Screen.width/2-100,360,200,20), sliderB, 0, 1);
				sliderBR=GUI.HorizontalSlider(new Rect(Screen.width/2-100,400,200,20), sliderBR, 0, 1);
				sliderBG=GUI.HorizontalSlider(new Rect(Screen.width/2-100,440,200,20), sliderBG, 0, 1);
				sliderBB=GUI.HorizontalSlider(new Rect(Screen.width/2-100,480,200,20), sliderBB, 0, 1);
				gameVolume=GUI.HorizontalSlider(new Rect(Screen.width/2-100,520,200,20), gameVolume, 0, 1);
				
				// The colours are rebuilt on every GUI pass while the options show; FixedUpdate
				// then sees the change and refills the swatches.
				redColor=new Color(sliderR, sliderG, sliderB);
				greenColor=new Color(sliderBR, sliderBG, sliderBB);
				
				// Settings reach PlayerPrefs only when Back is pressed.
				if(GUI.Button(new Rect(Screen.width/2-100,580,200,40), "Back")){
					saveSettings();
					currentTopMenu="TOP";
				}
			}
		}else if(playing==false){
			// The progress label shows only in the level menu.
			GUI.Label(new Rect(20,20,400,30), "Levels "+levelsDone+"/"+totalLevels+"  Teddies "+teddiesDone+"/"+totalLevels);
		}
		
		if(helpShown==true){
			GUI.DrawTexture(new Rect(Screen.width/2-256,Screen.height/2-192,512,384), controlSheet);
		}
		
		//fade it, over everything
		thisC.a=fadeAlpha;
		GUI.color=thisC;
		// The overlay overshoots each screen edge by 10 pixels.
		GUI.DrawTexture(new Rect(-10,-10, Screen.width + 20, Screen.height + 20), fadeTex);
		GUI.color=oldC;
	}
	
	public AudioClip footstepsound;
	public AudioClip landsound;
	public AudioClip teddysound;
	public AudioClip teddydeliversound;
	public AudioClip keysound;
	public AudioClip diesound;
	public AudioClip chargesound;
	public AudioClip arrowsound;
	
	
	/// <summary>
	/// Plays a sound by name; unknown names and testing mode play nothing. Volume and pitch reset
	/// to 1 first, so TEDDY plays at gameVolume and pitch 1, and OPEN at gameVolume and pitch 2.
	/// </summary>
	public void playSound(string whichSound){
		if (testing==false){
			audio.volume=1;
			audio.pitch=1;
			
			// KEY, DIE, ARROW and CHARGE go to the CamScript on the object named Main Camera,
			// which must exist; gameVolume is not passed to it.
			if (whichSound=="KEY"){
				GameObject camObj;
				camObj= GameObject.Find("Main Camera");
				CamScript camScript = (CamScript)camObj.GetComponent("CamScript");	
				
				camScript.playLongSound(keysound, 0.5f, audio.pitch);
			}
			
			if (whichSound=="DIE"){
				GameObject camObj;
				camObj= GameObject.Find("Main Camera");
				CamScript camScript = (CamScript)camObj.GetComponent("CamScript");	
				
				camScript.playLongSound(diesound, 0.4f, 2f);
			}
			
			
			if (whichSound=="ARROW"){
				GameObject camObj;
				camObj= GameObject.Find("Main Camera");
				CamScript camScript = (CamScript)camObj.GetComponent("CamScript");	
				
				camScript.playLongSound(arrowsound, 0.6f, Random.Range(0.9f, 1.1f));
			}
			
			if (whichSound=="CHARGE"){
				GameObject camObj;
				camObj= GameObject.Find("Main Camera");
				CamScript camScript = (CamScript)camObj.GetComponent("CamScript");	
				
				camScript.playLongSound(chargesound, 0.3f, 1);
			}
			
			
			// The remaining sounds share this object's AudioSource, so starting one stops any clip
			// still playing on it.
			if (whichSound=="LAND"){
				audio.pitch=0.35f;
				audio.volume=0.40f;
				audio.volume*=gameVolume;
				audio.clip=footstepsound;
				audio.Play();
			}
			
			if (whichSound=="STEP"){
				audio.pitch=Random.Range(0.9f, 1.1f);
				audio.volume=0.20f;
				audio.volume*=gameVolume;
				audio.clip=footstepsound;
				audio.Play();
			}
			
			if (whichSound=="TEDDY"){
	
				audio.clip=teddysound;
				audio.volume*=gameVolume;
				audio.Play();
			}
			
			if (whichSound=="DELIVER"){
				audio.pitch=0.35f;
				audio.volume=0.40f;
				audio.clip=teddysound;
				audio.volume*=gameVolume;
				audio.Play();
			}
			if (whichSound=="JUMP"){
				audio.pitch=0.5f;
				audio.volume=0.20f;
				audio.clip=teddysound;
				audio.volume*=gameVolume;
				audio.Play();
			}
			
			if (whichSound=="OPEN"){
				
				audio.clip=landsound;
				audio.pitch=2;
				audio.volume*=gameVolume;
				audio.Play();
			}
			
			
			
		}
	}
	
	
	
	/// <summary>
	/// Booleans are stored as ints, 0 for false and anything else for true; each default equals the
	/// field's initial value.
	/// </summary>
	void loadSettings(){
		if (PlayerPrefs.GetInt("INVERTX", 0)==0){
			invertX=false;
		}else{
			invertX=true;
		}
		
		if (PlayerPrefs.GetInt("INVERTY", 0)==0){
			invertY=false;
		}else{
			invertY=true;
		}
		
		mouseSensitivity=PlayerPrefs.GetFloat("MOUSESENSE", 1f);
		gamePadSensitivity=PlayerPrefs.GetFloat("PADSENSE", 1f);
		
		sliderR=PlayerPrefs.GetFloat("SLIDER_R", 0.8f);
		sliderG=PlayerPrefs.GetFloat("SLIDER_G", 0.4f);
		sliderB=PlayerPrefs.GetFloat("SLIDER_B", 0.4f);
		
		sliderBR=PlayerPrefs.GetFloat("SLIDER_BR", 0.4f);
		sliderBG=PlayerPrefs.GetFloat("SLIDER_BG", 0.8f);
		sliderBB=PlayerPrefs.GetFloat("SLIDER_BB", 0.4f);
		
		gameVolume=PlayerPrefs.GetFloat("GAMEVOL", 1f);
		
		if (PlayerPrefs.GetInt("QUAL1", 0)==0){
			Q1=false;
		}else{
			Q1=true;
		}
		if (PlayerPrefs.GetInt("QUAL2", 1)==0){
			Q2=false;
		}else{
			Q2=true;
		}
		if (PlayerPrefs.GetInt("QUAL3", 0)==0){
			Q3=false;
		}else{
			Q3=true;
		}
		if (PlayerPrefs.GetInt("QUAL4", 0)==0){
			Q4=false;
		}else{
			Q4=true;
		}
		if (PlayerPrefs.GetInt("QUAL5", 0)==0){
			Q5=false;
		}else{
			Q5=true;
		}
	}
	
	/// <summary>
	/// Mirrors loadSettings key for key, writing 0 or 1 for booleans.
	/// </summary>
	void saveSettings(){

		
		if (invertX==false){
			PlayerPrefs.SetInt("INVERTX", 0);
		}else{
			PlayerPrefs.SetInt("INVERTX", 1);
		}
		
		if (invertY==false){
			PlayerPrefs.SetInt("INVERTY", 0);
		}else{
			PlayerPrefs.SetInt("INVERTY", 1);
		}
		
		PlayerPrefs.SetFloat("MOUSESENSE", mouseSensitivity);
		PlayerPrefs.SetFloat("PADSENSE", gamePadSensitivity);
		
		PlayerPrefs.SetFloat("SLIDER_R", sliderR);
		PlayerPrefs.SetFloat("SLIDER_G", sliderG);
		PlayerPrefs.SetFloat("SLIDER_B", sliderB);
		
		PlayerPrefs.SetFloat("SLIDER_BR", sliderBR);
		PlayerPrefs.SetFloat("SLIDER_BG", sliderBG);
		PlayerPrefs.SetFloat("SLIDER_BB", sliderBB);
		
		PlayerPrefs.SetFloat("GAMEVOL", gameVolume);
		
		if (Q1==false){
			PlayerPrefs.SetInt("QUAL1", 0);
		}else{
			PlayerPrefs.SetInt("QUAL1", 1);
		}
		if (Q2==false){
			PlayerPrefs.SetInt("QUAL2", 0);
		}else{
			PlayerPrefs.SetInt("QUAL2", 1);
		}
		if (Q3==false){
			PlayerPrefs.SetInt("QUAL3", 0);
		}else{
			PlayerPrefs.SetInt("QUAL3", 1);
		}
		if (Q4==false){
			PlayerPrefs.SetInt("QUAL4", 0);
		}else{
			PlayerPrefs.SetInt("QUAL4", 1);
		}
		if (Q5==false){
			PlayerPrefs.SetInt("QUAL5", 0);
		}else{
			PlayerPrefs.SetInt("QUAL5", 1);
		}
	}
	
	/// <summary>
	/// Counted in Start from saved level stats and shown in the level-menu label.
	/// </summary>
	public int levelsDone;
	public int teddiesDone;
	
	
	
	/// <summary>
	/// Alpha of the concept backdrop, driven in FixedUpdate.
	/// </summary>
	private float conceptAlpha=0.6f;
	
	
	
	public Texture2D controlSheet;
	
	
	private bool newLevels=false;
	
}
