/*
 * Emits one burst on start, stops further emission, and destroys its object after 101 fixed steps.
 */
using UnityEngine;

public class ParticleScript : MonoBehaviour {

	private int life=100;
	// Use this for initialization
	void Start () {
		
		particleEmitter.Emit();
		particleEmitter.minEmission=0;
		particleEmitter.maxEmission=0;
	}
	
	void FixedUpdate () {
		
		life--;
		
		if(life<0){
			Destroy (this.gameObject);
		}
	
	}
}
