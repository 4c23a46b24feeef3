/*
 * Moves the main camera each physics step. While not playing, it circles the level boxes at the
 * menu slot and looks at levelCenter. While playing, it sits 20 units back along the player's
 * fixedAxis from a chosen target, and a button toggles between following the player directly and
 * using the nearest marker.
 */
using UnityEngine;
using System.Collections;

public class CamScript : MonoBehaviour {
	
	/// <summary>
	/// Holds Vector3 positions added by camera target markers; the level manager replaces it with a
	/// new list before loading a level.
	/// </summary>
	public ArrayList camTargets = new ArrayList();
	Vector3 lastPos;
	Vector3 targetPos;
	Vector3 mouseScale;
	Quaternion playerRot;
	bool preciseCam = false;

	public GameObject thePlayer;
	
	float gameSlerp = 0f;
	float exitSlerp = 0f;
	
	public Vector3 levelCenter;
	
	MasterScript masterScript;
	
	void Start () {	
		
		GameObject masterController = GameObject.Find("_masterController");
		
		masterScript = (MasterScript)masterController.GetComponent("MasterScript");
				
	}
	
	void FixedUpdate()
	{
		if(masterScript.playing == false)
		{
			// a wider ring round the boxes, at the slot shown, looking at the level
			float angle = masterScript.currentMenuRot * Mathf.Deg2Rad;
			targetPos = masterScript.transform.position + new Vector3(Mathf.Cos(angle) * 40, 5, Mathf.Sin(angle) * 40);
			transform.position = Vector3.Lerp(transform.position, targetPos, 0.1f);
			transform.LookAt(levelCenter, new Vector3(0, 1, 0));
		}
		else
		{
			// the player itself, or the camera target nearest it
			Vector3 target = levelCenter;
			if(preciseCam == true)
			{
				target = thePlayer.transform.position;
			}
			else
			{
				// -1 marks no target yet; with an empty list the target stays levelCenter.
				float nearest = -1;
				for(int i = 0; i < camTargets.Count; i++)
				{
					float dist = ((Vector3)camTargets[i] - thePlayer.transform.position).magnitude;
					if(nearest < 0 || dist < nearest)
					{
						nearest = dist;
						target = (Vector3)camTargets[i];
					}
				}
			}
			
			// looking along fixedAxis, with up against the player's gravity
			PlayerScript playerScript = (PlayerScript)thePlayer.GetComponent("PlayerScript");
			targetPos = target - playerScript.fixedAxis * 20;
			transform.position = Vector3.Lerp(transform.position, targetPos, 0.1f);
			playerRot = Quaternion.LookRotation(playerScript.fixedAxis, -playerScript.GetDown());
			transform.rotation = Quaternion.Slerp(transform.rotation, playerRot, 0.1f);
		}
	}
	
	void Update()
	{
		// Read in Update because GetButtonDown is true only for the frame the button goes down,
		// which a physics step can miss.
		if(Input.GetButtonDown("CameraToggle"))
		{
			preciseCam = !preciseCam;
		}
	}
	
	
	public void playLongSound(AudioClip soundClip, float xvolume, float xpitch)
	{
		
		audio.volume = xvolume;
		audio.pitch = xpitch;
		audio.clip = soundClip;
				
		// The caller's volume is scaled by the game volume, so 0.8 at a game volume of 0.5 plays
		// at 0.4.
		audio.volume *= masterScript.gameVolume;
		audio.Play();
		
	}
	
	
}
