/*
 * Shows a looping 26-frame animation over a background until a timed fade sequence loads the main
 * scene. Update picks the frame from elapsed time, and FixedUpdate steps fadeAlpha through the IN,
 * WAIT and OUT states. OnGUI draws the background, the frame and a credit label, then a
 * full-screen fade texture at fadeAlpha on top.
 */
using UnityEngine;

public class SplashScript : MonoBehaviour {
	
	public Texture2D fadeTex;
	public Texture2D bgTex;
	public Texture2D frame1;
	public Texture2D frame2;
	public Texture2D frame3;
	public Texture2D frame4;
	public Texture2D frame5;
	public Texture2D frame6;
	public Texture2D frame7;
	public Texture2D frame8;
	public Texture2D frame9;
	public Texture2D frame10;
	public Texture2D frame11;
	public Texture2D frame12;
	public Texture2D frame13;
	public Texture2D frame14;
	public Texture2D frame15;
	public Texture2D frame16;
	public Texture2D frame17;
	public Texture2D frame18;
	public Texture2D frame19;
	public Texture2D frame20;
	public Texture2D frame21;
	public Texture2D frame22;
	public Texture2D frame23;
	public Texture2D frame24;
	public Texture2D frame25;
	public Texture2D frame26;
	
	
	
	Texture2D splashTex;
	string fadeState = "IN";
	/// <summary>
	/// Alpha of the covering fade texture: 1 hides the splash, and 0 shows it fully.
	/// </summary>
	float fadeAlpha = 1;
	
	Texture2D[] texArray;
	
	float currentFrame;
	
	
	// Use this for initialization
	void Start () {
		splashTex = frame1;
		
		texArray = new Texture2D[26];
		texArray[0] = frame1;
		texArray[1] = frame2;
		texArray[2] = frame3;
		texArray[3] = frame4;
		texArray[4] = frame5;
		texArray[5] = frame6;
		texArray[6] = frame7;
		texArray[7] = frame8;
		texArray[8] = frame9;
		texArray[9] = frame10;
		texArray[10] = frame11;
		texArray[11] = frame12;
		texArray[12] = frame13;
		texArray[13] = frame14;
		texArray[14] = frame15;
		texArray[15] = frame16;
		texArray[16] = frame17;
		texArray[17] = frame18;
		texArray[18] = frame19;
		texArray[19] = frame20;
		texArray[20] = frame21;
		texArray[21] = frame22;
		texArray[22] = frame23;
		texArray[23] = frame24;
		texArray[24] = frame25;
		texArray[25] = frame26;
		
	}
	
	void Update(){
		// Plays 25 frames per second, looped over 26 frames. For example, Time.time 1.5 gives 37.5
		// % 26 = 11.5, shown as index 11.
		currentFrame = Time.time * 25;
		currentFrame = currentFrame % 26;
		splashTex = texArray[(int)currentFrame];
	}
	
	
	void FixedUpdate(){
		
		if(fadeState == "IN"){
			// Fading in takes about 100 physics steps at 0.01 per step.
			fadeAlpha = fadeAlpha - 0.01f;
			if(fadeAlpha < 0){
				fadeAlpha = 0;
				fadeState = "WAIT";
			}
		} else if(fadeState == "WAIT"){
			// In WAIT, fadeAlpha serves as a step counter, falling by 1 from 0 until it drops
			// below -120. The pause therefore lasts 121 physics steps.
			fadeAlpha--;
			if(fadeAlpha < -120){
				fadeAlpha = 0;
				fadeState = "OUT";
			}
		} else if(fadeState == "OUT"){
			fadeAlpha = fadeAlpha + 0.01f;
			if(fadeAlpha > 1){
				fadeAlpha = 1;
				// The scene loads only once the fade texture fully covers the screen.
				Application.LoadLevel("scene_Main");
			}
		
		}
		
		
	}
	
	void OnGUI () {
		Color oldC;
		
		
		Rect pos = new Rect(-10,-10, Screen.width + 20, Screen.height + 20 );
    	GUI.DrawTexture(pos, bgTex);
		
		Rect pos2 = new Rect(Screen.width/2 - 100,Screen.height/2 - 250, 200, 500 );
    	GUI.DrawTexture(pos2, splashTex);
		
		Rect pos3 = new Rect(Screen.width/2 -63,Screen.height/2 + 240, 200, 50 );
    	GUI.Label(pos3, "A Robin Vale Game");
		
		
		//fade it!
		oldC = GUI.color; //copy current color
		Color thisC = oldC;
		thisC.a = fadeAlpha;
		GUI.color = thisC;
		Rect pos4 = new Rect(-10,-10, Screen.width + 20, Screen.height + 20 );
		GUI.DrawTexture(pos4, fadeTex);
		// Restores the saved color so later GUI drawing does not carry the fade alpha.
		GUI.color = oldC;
		
	}
	
}
