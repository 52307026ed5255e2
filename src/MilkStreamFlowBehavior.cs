/*
 * Once started, shows the milk sprite and raises this object each frame until it reaches the
 * height of the object named MilkLevel.
 */
using UnityEngine;

public class MilkStreamFlowBehavior : MonoBehaviour {
	
	bool isStarted;
	float speed = 0.018f;
	
	void Start () {
		
	}
	
	void Update () {
		
		if(isStarted){
			LevelUp();
		}
	}
	
	public void StartAnim(){
		transform.gameObject.GetComponentInChildren<MeshRenderer>().enabled = true;
		transform.gameObject.GetComponentInChildren<PackedSprite>().PlayAnim(0);
		isStarted = true;
	}
	
	void LevelUp(){
		Vector3 goalVector = GameObject.Find("MilkLevel").transform.position;
		if(transform.position.y < goalVector.y){
			// Moves 0.018 units per frame in local space, not scaled by time, so it can stop up to
			// one step above the goal.
			transform.Translate(0,speed,0);	
		}
	}
}
