/*
 * Moves its object to a given position with a 1.5 second ease-in-out tween. getIsReady reports
 * false during the move and true once the tween's completion callback runs setIsReady.
 */
using UnityEngine;

public class ownChopHandBehaviour : MonoBehaviour {

	private bool isReady;
	
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void moveToPosition(Vector3 position){
		
		this.isReady = false;
		iTween.MoveTo(this.gameObject, 
			iTween.Hash(
				"position", position, 
				"time",1.5f, 
				"oncomplete", "setIsReady", 
				"oncompletetarget", this.gameObject,
				"easetype",iTween.EaseType.easeInOutQuad));
		
	}
	
	private void setIsReady(){
		this.isReady = true;
	}
	
	public bool getIsReady(){
		return this.isReady;	
	}
}
