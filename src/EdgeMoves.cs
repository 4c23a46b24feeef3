/*
 * Moves the player over a cube edge from one face to a neighbouring face. Each lettered method
 * passes a fixed pair of unit face normals to MoveEdge: the face being left, then the face being
 * entered. MoveEdge acts only when three things hold: the player's fixedAxis is the face being
 * left, its down lies along the edge, and the xDist, yDist and zDist distances fall within
 * edgeSize and edgeSizeEnvelope. It then sets fixedAxis, picks the localRot that keeps down
 * unchanged, and moves the player beside the edge.
 */
using UnityEngine;

public partial class EdgeScript : MonoBehaviour {
	
	// from (-1,0,0)
	void EdgeA () {MoveEdge(new Vector3(-1,0,0), new Vector3(0,0,-1));}
	void EdgeB () {MoveEdge(new Vector3(-1,0,0), new Vector3(0,0,1));}
	void EdgeC () {MoveEdge(new Vector3(-1,0,0), new Vector3(0,1,0));}
	void EdgeD () {MoveEdge(new Vector3(-1,0,0), new Vector3(0,-1,0));}
	// from (0,0,-1)
	void EdgeE () {MoveEdge(new Vector3(0,0,-1), new Vector3(-1,0,0));}
	void EdgeF () {MoveEdge(new Vector3(0,0,-1), new Vector3(1,0,0));}
	void EdgeG () {MoveEdge(new Vector3(0,0,-1), new Vector3(0,1,0));}
	void EdgeH () {MoveEdge(new Vector3(0,0,-1), new Vector3(0,-1,0));}
	// from (1,0,0)
	void EdgeI () {MoveEdge(new Vector3(1,0,0), new Vector3(0,0,-1));}
	void EdgeJ () {MoveEdge(new Vector3(1,0,0), new Vector3(0,0,1));}
	void EdgeK () {MoveEdge(new Vector3(1,0,0), new Vector3(0,1,0));}
	void EdgeL () {MoveEdge(new Vector3(1,0,0), new Vector3(0,-1,0));}
	// from (0,0,1)
	void EdgeM () {MoveEdge(new Vector3(0,0,1), new Vector3(-1,0,0));}
	void EdgeN () {MoveEdge(new Vector3(0,0,1), new Vector3(1,0,0));}
	void EdgeO () {MoveEdge(new Vector3(0,0,1), new Vector3(0,1,0));}
	void EdgeP () {MoveEdge(new Vector3(0,0,1), new Vector3(0,-1,0));}
	// from (0,1,0)
	void EdgeQ () {MoveEdge(new Vector3(0,1,0), new Vector3(-1,0,0));}
	void EdgeR () {MoveEdge(new Vector3(0,1,0), new Vector3(0,0,-1));}
	void EdgeS () {MoveEdge(new Vector3(0,1,0), new Vector3(1,0,0));}
	void EdgeT () {MoveEdge(new Vector3(0,1,0), new Vector3(0,0,1));}
	// from (0,-1,0)
	void EdgeU () {MoveEdge(new Vector3(0,-1,0), new Vector3(-1,0,0));}
	void EdgeV () {MoveEdge(new Vector3(0,-1,0), new Vector3(0,0,-1));}
	void EdgeW () {MoveEdge(new Vector3(0,-1,0), new Vector3(1,0,0));}
	void EdgeX () {MoveEdge(new Vector3(0,-1,0), new Vector3(0,0,1));}
	
	// carries the player from the fromAxis face onto the toAxis face, keeping its gravity
	void MoveEdge (Vector3 fromAxis, Vector3 toAxis)
	{
		if(playerScript.fixedAxis == fromAxis)
		{
			// the edge runs across both faces, and down must lie along it
			Vector3 edgeAxis = Vector3.Cross(fromAxis, toAxis);
			Vector3 down = playerScript.GetDown();
			
			// For EdgeJ the edge axis is the cross of (1,0,0) and (0,0,1), which is (0,-1,0); the
			// absolute value lets down point either way along it, within 0.99.
			if(Mathf.Abs(Vector3.Dot(down, edgeAxis)) > 0.99f
			&& AxisDist(edgeAxis) <= edgeSize
			&& AxisDist(fromAxis) <= edgeSizeEnvelope
			&& AxisDist(toAxis) <= edgeSizeEnvelope)
			{
				playerScript.fixedAxis = toAxis;
				
				// the rotation on the new face whose down is the same
				float[] rots = {0, 90, -90, 180};
				// Tries 0, 90, -90 and 180 in that order and stops at the first whose down matches
				// within Vector3's 1e-5; if none does, localRot is left at 180.
				for(int i = 0; i < rots.Length; i++)
				{
					playerScript.localRot = rots[i];
					if(playerScript.GetDown() == down)
					{
						break;
					}
				}
				
				// on the edge's line, just outside the envelope on the from side
				correction = Vector3.Dot(player.transform.position - transform.position, edgeAxis);
				// correction keeps the player's offset along the edge: with edgeAxis (0,-1,0), a
				// player 0.3 above the edge gives -0.3, and -0.3 times (0,-1,0) restores the 0.3.
				newPos = transform.position + fromAxis * (edgeSizeEnvelope + 0.1f) + edgeAxis * correction;
				player.transform.position = newPos;
			}
		}
	}
	
	/// <summary>
	/// For an axis-aligned unit normal this picks exactly one distance: (0,-1,0) gives yDist.
	/// </summary>
	float AxisDist (Vector3 axis)
	{
		return xDist * Mathf.Abs(axis.x) + yDist * Mathf.Abs(axis.y) + zDist * Mathf.Abs(axis.z);
	}
}
