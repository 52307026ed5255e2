/*
 * Lets the player drag a dish onto the soup pot. A touch raises the dish 2 units toward the camera
 * and starts the drag, and Update follows the pointer while the button is held. On release over
 * the pot, the object's name decides whether the corn or the onion layer is added, and then the
 * dish is destroyed; anywhere else, it snaps back to its starting local position.
 */
using UnityEngine;

public class CookingDish : MonoBehaviour
{
	bool isDragged;
	
	Vector3 startPosition;
	
	SoundBehavior soundBehaviour;
	
	PotSoupBehaviour pot;
	
	bool foodInPot;
	// Use this for initialization
	void Start () {
		isDragged = false;
		startPosition = transform.localPosition;
		
		soundBehaviour = (SoundBehavior) FindObjectOfType(typeof(SoundBehavior));
		
		pot = (PotSoupBehaviour) FindObjectOfType(typeof(PotSoupBehaviour));
		
	}
	
	// Update is called once per frame
	void Update () {
		if (isDragged && !foodInPot){
			if(Input.GetMouseButton(0)){
				doMove();
			} else if (Input.GetMouseButtonUp(0)) {
				isDragged = false;
				if (pot.AssertPointOverSurface(transform.position)){
					AddTheSoupLayer();
				} else {
					transform.localPosition = startPosition;
				}
			}
		}
	}

	void OnTouch (UnityInputDetectorTouch t) {
		soundBehaviour.playOneShotByType(SoundBehavior.SoundEnum.S004PICKUPINGREDIENTS);
		isDragged = true;
		transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z-2.0f);
	}
	
	void doMove(){
			Vector3 mousePoint = Camera.mainCamera.ScreenToWorldPoint(Input.mousePosition);
	
			transform.position = new Vector3(mousePoint.x, mousePoint.y, transform.position.z);
	}
	
	void AddTheSoupLayer(){
		gameObject.GetComponent<PackedSprite>().Hide(true);
		collider.enabled = false;
		
		// Any name other than CornDish counts as onion.
		if ( name == "CornDish" ) {
			pot.SetCornLayerOn();
		} else {
			pot.SetOnionLayerOn();
		}
		
		foodInPot = true;
		
		Destroy(gameObject);
	}
	
}
