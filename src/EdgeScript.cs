/*
 * Each physics step measures how far the player is from this hidden edge along each axis and hands
 * control to the routine named by edgeType, from A to X.
 */
using UnityEngine;

public partial class EdgeScript : MonoBehaviour {
	
	public string edgeType;
	public float edgeSize = 10;
	float edgeSizeEnvelope = 1;
	float xDist;
	float yDist;
	float zDist;
	PlayerScript playerScript;
	GameObject player;
	Vector3 newPos;
	float correction;
	
	// Use this for initialization
	void Start () 
	{
		
		// The edge and all its children are invisible in play; only their positions and settings
		// matter.
		renderer.enabled = false;
		
		
		
		foreach(Transform child in transform)
		{
		child.gameObject.renderer.enabled = false;
		}
		
		player = GameObject.Find("Player");
		playerScript = (PlayerScript) player.GetComponent("PlayerScript");
	
	}

	void FixedUpdate () 
	{
		
	// correction starts at zero on every step before the routine for this edge runs.
	correction = 0;

		xDist = (player.transform.position.x - transform.position.x);	
		// Squaring then taking the root keeps only the size of the gap, so -3 and 3 both give 3.
		xDist = Mathf.Sqrt(xDist * xDist);
		
		yDist = (player.transform.position.y - transform.position.y);
		yDist = Mathf.Sqrt(yDist * yDist);
		
		zDist = (player.transform.position.z - transform.position.z);
		zDist = Mathf.Sqrt(zDist * zDist);
		
		// Any edgeType other than the single capital letters A to X runs no routine, and the step
		// does nothing more.
		if(edgeType == "A")
		{EdgeA();} else 
		if(edgeType == "B")
		{EdgeB();} else 
		if(edgeType == "C")
		{EdgeC();} else 
		if(edgeType == "D")
		{EdgeD();} else 
		if(edgeType == "E")
		{EdgeE();} else 
		if(edgeType == "F")
		{EdgeF();} else 
		if(edgeType == "G")
		{EdgeG();} else 
		if(edgeType == "H")
		{EdgeH();} else 
		if(edgeType == "I")
		{EdgeI();} else 
		if(edgeType == "J")
		{EdgeJ();} else 
		if(edgeType == "K")
		{EdgeK();} else 
		if(edgeType == "L")
		{EdgeL();} else
		if(edgeType == "M")
		{EdgeM();} else 
		if(edgeType == "N")
		{EdgeN();} else 
		if(edgeType == "O")
		{EdgeO();} else 
		if(edgeType == "P")
		{EdgeP();} else
		if(edgeType == "Q")
		{EdgeQ();} else
		if(edgeType == "R")
		{EdgeR();} else 
		if(edgeType == "S")
		{EdgeS();} else 
		if(edgeType == "T")
		{EdgeT();} else 
		if(edgeType == "U")
		{EdgeU();} else 
		if(edgeType == "V")
		{EdgeV();} else 
		if(edgeType == "W")
		{EdgeW();} else
		if(edgeType == "X")
		{EdgeX();}
	}
	
	
}
