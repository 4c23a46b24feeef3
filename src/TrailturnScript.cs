/*
 * Turns the object smoothly toward a random orientation that changes every 21 or 22 physics steps.
 */
using UnityEngine;

public class TrailturnScript : MonoBehaviour {

	float changeTicker = 0;
	float jumpAmount = 90;
	

	
	Quaternion targetRot = new Quaternion();
	Vector3 targetEul = new Vector3();
	
	void Start () {
		targetRot.x = transform.rotation.x + Random.Range(-jumpAmount,jumpAmount);
		targetRot.y = transform.rotation.y + Random.Range(-jumpAmount,jumpAmount);
		targetRot.z = transform.rotation.z + Random.Range(-jumpAmount,jumpAmount);
		
		// The integer Range overload makes the start angles whole degrees from 0 to 359.
		targetEul.x = Random.Range(0,360);
		targetEul.y = Random.Range(0,360);
		targetEul.z = Random.Range(0,360);
		
		transform.eulerAngles = targetEul;
		
	}
	
	
	
	void FixedUpdate(){

		
		changeTicker--;
		
		if(changeTicker < 0){
			// With int arguments, Range(0,2) yields 0 or 1, so the counter restarts at 20 or 21.
			changeTicker = 20+Random.Range(0,2);
			targetRot.x = transform.rotation.x + Random.Range(-jumpAmount,jumpAmount);
			targetRot.y = transform.rotation.y + Random.Range(-jumpAmount,jumpAmount);
			targetRot.z = transform.rotation.z + Random.Range(-jumpAmount,jumpAmount);
			
			targetEul.x = transform.eulerAngles.x + Random.Range(-jumpAmount,jumpAmount);
			targetEul.y = transform.eulerAngles.y + Random.Range(-jumpAmount,jumpAmount);
			targetEul.z = transform.eulerAngles.z + Random.Range(-jumpAmount,jumpAmount);
			
			
		}
		
		
		Quaternion oldRot = transform.rotation;
		// Setting eulerAngles converts the target angles to a quaternion. Slerping 10% from oldRot
		// then puts the object back, closing a tenth of the remaining turn each step.
		transform.eulerAngles = targetEul;
		targetRot = transform.rotation;
		
		
		transform.rotation = Quaternion.Slerp(oldRot,targetRot,0.1f);
	}
	
	
}
