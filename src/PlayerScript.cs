/*
 * Moves the player body each physics step along a gravity direction that depends on fixedAxis and
 * localRot. GetDown turns that pair into a down vector, horizontal input moves the body along the
 * perpendicular right vector, and yMove is integrated along down. FindGround probes one unit down
 * against layer 8, snaps the body onto ground while it is not rising and sets grounded, which
 * gates jumping and the step sounds. Touching layer 9 or staying airborne too long calls Die,
 * which hands a fade to the shared MasterScript. Once finishedDying is set, the body returns to
 * the state saved in Start.
 */
using UnityEngine;


public class PlayerScript : MonoBehaviour {

	public int levelSelectReset;
		
	int idleTime = 0;
	
	public Texture2D blackTex;
	public Texture2D greenTex;
	public Texture2D redTex;
	
	
	
	public bool hasKey = false;
	public bool hasTeddy = false;
	
	GameObject playerKey;
	GameObject playerTeddy;
	
	/// <summary>
	/// The plane turns around this axis. FindGround snaps only when fixedAxis exactly equals one of
	/// the six unit axis vectors and localRot is exactly 0, 90, -90 or 180.
	/// </summary>
	public Vector3 fixedAxis = new Vector3(1, 0 ,0);
	public float localRot = 0;
	public float planarPos = 0;
	public string charge = "NONE"; // NONE to start
	
	Vector3 startPos;
	float startPlane;
	float startRot;
	Vector3 startAxis;
	
	//movement
	Vector3 moveDirection = Vector3.zero;
	/// <summary>
	/// In units per second. With gravity at 20, a jump rises for 12 / 20 = 0.6 seconds before yMove
	/// turns negative.
	/// </summary>
	float jumpSpeed = 12.0F;
	float gravity = 20.0f;
	int fallTicker = 0;
	float speed = 10.0F;
	float terminalVelocity = 35.0f;
	public float yMove = 0.0f;
	public bool grounded = false;
	public bool dying = false;
	public bool finishedDying = false;
	
	
	
	public Vector3 lastPos;
	
	GameObject playerModel;
	GameObject playerModelHolder;
	/// <summary>
	/// Only layer 8 blocks walking, stops a rise and counts as ground. Layer 9 is tested
	/// separately, as a layer that kills.
	/// </summary>
	int layerMask = 1 << 8;
	
	MasterScript masterScript;
	bool facingDir = false;
	GameObject playerMesh;
	
	/// <summary>
	/// This is the charge the texture was last set for, so the material changes only on the step
	/// where charge differs.
	/// </summary>
	string lastCharge;
	string firstCharge;
	float startPlanarPos;
	bool footTicktock;
	int stepTicker = 0;
	
	
	// Use this for initialization
	void Start () {
		// start charge!!
		charge = "NONE";
		// Both copies match charge, so the first step does no texture swap, and a death restores
		// this starting charge.
		lastCharge = charge;
		firstCharge = charge;
		
	
		GameObject masterObj = GameObject.Find("_masterController");
		masterScript = (MasterScript)masterObj.GetComponent("MasterScript");
		masterScript.playerScript = this;
	
		// Spawn state restored by the death reset in FixedUpdate.
		startAxis = fixedAxis;
		startPlane = planarPos;
		startPos = transform.position;
		startRot = localRot;
		// attach self to the camera
		GameObject mainCam = GameObject.Find("Main Camera");
		CamScript camScript = (CamScript)mainCam.GetComponent("CamScript");
		
		camScript.thePlayer = this.gameObject;
		
		this.renderer.enabled = false;
		
		// add the model!
		playerModel = GameObject.Find("PlayerModel");
		playerModelHolder = GameObject.Find("PlayerModelHolder");
		playerModelHolder.transform.eulerAngles = new Vector3(0,90,0);
		
		lastPos = transform.position;
		playerKey = GameObject.Find("PlayerKey");
		playerTeddy = GameObject.Find("Teddy");
		
		playerMesh = GameObject.Find("Cube.001");
		playerKey.renderer.enabled = false;
		playerTeddy.renderer.enabled = false;
		playerModel.animation.Play("idle");
		
	}
		
		
	
	/// <summary>
	/// While dying, this waits for the fade and then resets. Otherwise it moves, jumps, falls,
	/// grounds and checks for death, but only while MasterScript reports playing. The item and
	/// texture refresh at the end runs in every case.
	/// </summary>
	void FixedUpdate () {
		
		if(dying == true){
			// fade once, then back to the start when the fade has finished
			if(finishedDying == true){
				// The death reset returns to the spawn position and orientation with empty hands
				// and no vertical speed. Clearing both flags lets a later death fade again.
				transform.position = startPos;
				fixedAxis = startAxis;
				localRot = startRot;
				charge = firstCharge;
				hasKey = false;
				hasTeddy = false;
				yMove = 0;
				dying = false;
				finishedDying = false;
			} else if(masterScript.fading == false){
				// Sets fading only once. The reset waits until finishedDying is set.
				masterScript.fading = true;
			}
		} else if(masterScript.playing == true){
			Vector3 down = GetDown();
			// Gives the walking direction in the plane. For example, down (0,-1,0) with fixedAxis
			// (1,0,0) gives Cross((0,1,0),(1,0,0)) = (0,0,-1).
			Vector3 right = Vector3.Cross(-down, fixedAxis);
			RaycastHit hit;
			
			// walk, unless a wall is ahead
			float move = Input.GetAxis("Horizontal") * speed * Time.deltaTime;
			if(move != 0){
				// The ray reaches 0.5 plus this step's travel. A layer 9 hit kills, yet the step
				// still happens unless layer 8 also blocks it.
				Ray aheadRay = new Ray(transform.position, right * move);
				if(Physics.Raycast(aheadRay, out hit, 0.5f + Mathf.Abs(move), 1 << 9) == true){
					Die();
				}
				if(Physics.Raycast(aheadRay, out hit, 0.5f + Mathf.Abs(move), layerMask) == false){
					transform.position = transform.position + right * move;
				}
			}
			
			if(grounded == true && Input.GetButton("Jump") == true){
				yMove = jumpSpeed;
				grounded = false;
				masterScript.playSound("JUMP");
			}
			
			yMove = yMove - gravity * Time.deltaTime;
			if(yMove < -terminalVelocity){
				yMove = -terminalVelocity;
			}
			
			// a ceiling stops a rise
			if(yMove > 0 && Physics.Raycast(new Ray(transform.position, -down), out hit, 1, layerMask) == true){
				yMove = 0;
			}
			// Subtracting down times yMove moves the body up when yMove is positive and down when
			// it is negative.
			transform.position = transform.position - down * yMove * Time.deltaTime;
			
			bool wasGrounded = grounded;
			FindGround(new Ray(transform.position, down), out hit, 1);
			if(grounded == true){
				if(wasGrounded == false){
					masterScript.playSound("LAND");
				}
				fallTicker = 0;
				
				// Counts grounded steps. A step sound needs movement and a counter above 12, so
				// sounds come at most every 13 grounded steps.
				stepTicker++;
				if(move != 0 && stepTicker > 12){
					stepTicker = 0;
					masterScript.playSound("STEP");
				}
			} else {
				fallTicker++;
				if(fallTicker > 150){
					Die();
				}
			}
			
			// a fryer not of this charge
			if(Physics.Raycast(new Ray(transform.position, down), out hit, 1, 1 << 9) == true){
				Die();
			}
		}
		
		// show what is carried, and the charge
		playerKey.renderer.enabled = hasKey;
		playerTeddy.renderer.enabled = hasTeddy;
		
		if(charge != lastCharge){
			lastCharge = charge;
			if(charge == "RED"){
				playerMesh.renderer.material.mainTexture = redTex;
			} else if(charge == "GREEN"){
				playerMesh.renderer.material.mainTexture = greenTex;
			} else {
				playerMesh.renderer.material.mainTexture = blackTex;
			}
		}
	}
	
	/// <summary>
	/// Sets dying only once, so repeated hazard hits during the fade play no further death sound.
	/// </summary>
	void Die () {
		if(dying == false){
			dying = true;
			masterScript.playSound("DIE");
		}
	}
	
	// the way to the ground for fixedAxis and localRot, where FindGround puts it
	public Vector3 GetDown () {
		// With fixedAxis at ±Y, the default (0,-1,0) would lie on the rotation axis and never
		// turn, so a Z vector is used instead.
		Vector3 baseDown = new Vector3(0,-1,0);
		if(fixedAxis == new Vector3(0,1,0)){
			baseDown = new Vector3(0,0,-1);
		}
		if(fixedAxis == new Vector3(0,-1,0)){
			baseDown = new Vector3(0,0,1);
		}
		// For example, fixedAxis (1,0,0) with localRot 90 rotates (0,-1,0) by -90 degrees about X,
		// giving (0,0,1). FindGround then places the body at hit.z - 1, one unit against down.
		return Quaternion.AngleAxis(-localRot, fixedAxis) * baseDown;
	}
	
	bool FindGround(Ray findGroundRay, out RaycastHit findGroundHit, float rayLength){
		
		return FindGround(findGroundRay, out findGroundHit, rayLength, true);
		
	} // end of FindGround
	
	/// <summary>
	/// Casts against layer 8 and returns true on any hit. A miss clears grounded.
	/// </summary>
	bool FindGround(Ray findGroundRay, out RaycastHit findGroundHit, float rayLength, bool reposition){
		
		bool returnBool = false;
		
		
		Debug.DrawLine(findGroundRay.origin,findGroundRay.origin+findGroundRay.direction);
		
		if (Physics.Raycast(findGroundRay,out findGroundHit,rayLength,layerMask)){
			
			// do we move the player to sit on top of the ground?
			if(reposition == true && yMove <= 0){
				
				
				//normal x
				if(fixedAxis == new Vector3(-1,0,0)){
					
					//in x mode
					if(localRot == 0){
						transform.position = new Vector3(findGroundHit.point.x, findGroundHit.point.y + 1, findGroundHit.point.z);
					}
					if(localRot == -90){
						transform.position = new Vector3(findGroundHit.point.x, findGroundHit.point.y, findGroundHit.point.z - 1);
					}
					if(localRot == 90){
						transform.position = new Vector3(findGroundHit.point.x, findGroundHit.point.y, findGroundHit.point.z + 1);
					}
					if(localRot == 180){
						transform.position = new Vector3(findGroundHit.point.x, findGroundHit.point.y - 1, findGroundHit.point.z);
					}
					
				}
				
				//reverse x
				if(fixedAxis == new Vector3(0,0,-1)){
					
					//in x mode
					if(localRot == 0){
						transform.position = new Vector3(findGroundHit.point.x, findGroundHit.point.y + 1, findGroundHit.point.z);
					}
					if(localRot == 180){
						transform.position = new Vector3(findGroundHit.point.x, findGroundHit.point.y - 1, findGroundHit.point.z);
					}
					if(localRot == -90){
						transform.position = new Vector3(findGroundHit.point.x + 1, findGroundHit.point.y, findGroundHit.point.z);
					}
					if(localRot == 90){
						transform.position = new Vector3(findGroundHit.point.x - 1, findGroundHit.point.y, findGroundHit.point.z);
					}
					
				}
				
				//normal Z
				if(fixedAxis == new Vector3(1,0,0)){
					
					//in x mode
					if(localRot == 0){
						transform.position = new Vector3(findGroundHit.point.x, findGroundHit.point.y + 1, findGroundHit.point.z);
					}
					if(localRot == 90){
						transform.position = new Vector3(findGroundHit.point.x, findGroundHit.point.y, findGroundHit.point.z - 1);
					}
					if(localRot == -90){
						transform.position = new Vector3(findGroundHit.point.x, findGroundHit.point.y, findGroundHit.point.z + 1);
					}
					if(localRot == 180){
						transform.position = new Vector3(findGroundHit.point.x, findGroundHit.point.y - 1, findGroundHit.point.z);
					}
					
				}
				
				//normal z
				if(fixedAxis == new Vector3(0,0,1)){
					
					//in x mode
					if(localRot == 0){
						transform.position = new Vector3(findGroundHit.point.x, findGroundHit.point.y + 1, findGroundHit.point.z);
					}
					if(localRot == 90){
						transform.position = new Vector3(findGroundHit.point.x + 1, findGroundHit.point.y, findGroundHit.point.z);
					}
					if(localRot == -90){
						transform.position = new Vector3(findGroundHit.point.x - 1, findGroundHit.point.y, findGroundHit.point.z);
					}
					if(localRot == 180){
						transform.position = new Vector3(findGroundHit.point.x, findGroundHit.point.y - 1, findGroundHit.point.z);
					}
					
				}
			
				//NORMAL Y
				if(fixedAxis == new Vector3(0,1,0)){
					
					//in x mode
					if(localRot == 0){
						transform.position = new Vector3(findGroundHit.point.x, findGroundHit.point.y, findGroundHit.point.z + 1);
					}
					if(localRot == 90){
						transform.position = new Vector3(findGroundHit.point.x - 1, findGroundHit.point.y, findGroundHit.point.z);
					}
					if(localRot == -90){
						transform.position = new Vector3(findGroundHit.point.x + 1, findGroundHit.point.y, findGroundHit.point.z);
					}
					if(localRot == 180){
						transform.position = new Vector3(findGroundHit.point.x, findGroundHit.point.y, findGroundHit.point.z - 1);
					}
					
				}
				
				// REVERSE Y
				if(fixedAxis == new Vector3(0,-1,0)){
					
					//in x mode
					if(localRot == 0){
						transform.position = new Vector3(findGroundHit.point.x, findGroundHit.point.y, findGroundHit.point.z - 1);
					}
					if(localRot == 90){
						transform.position = new Vector3(findGroundHit.point.x - 1, findGroundHit.point.y, findGroundHit.point.z);
					}
					if(localRot == -90){
						transform.position = new Vector3(findGroundHit.point.x + 1, findGroundHit.point.y, findGroundHit.point.z);
					}
					if(localRot == 180){
						transform.position = new Vector3(findGroundHit.point.x, findGroundHit.point.y, findGroundHit.point.z + 1);
					}
					
				}
				
				
				
				
				
				
				
				
				// This is set on any hit when not rising, even when no case in the table above
				// moved the body.
				grounded = true;
				yMove = 0;
			}
			
			
			
			
			
			
			
			returnBool = true;
			
		} else{
			grounded = false;
			returnBool = false;
		}
		
		return returnBool;
		
	} // end of FindGround
		
	
	
		
		
	
	
}
