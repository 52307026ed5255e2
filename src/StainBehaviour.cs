/*
 * Shows one of two stain frames, 0 or 1, picked at random on start.
 */
using UnityEngine;

public class StainBehaviour : MonoBehaviour {
	
	void Start () {
		GetComponent<PackedSprite>().PlayAnim(0,Random.Range(0,2));
	}
	
	void Update () {
		
	}
	
	void OnCollisionEnter(Collision collision){
		
	}
}
