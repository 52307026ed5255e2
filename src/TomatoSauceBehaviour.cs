/*
 * Lets the player drag the sauce bottle over the pie, leaving drops behind the cap. The first
 * touch detaches the bottle from the panda hand and plays the open animation. While the button is
 * held, the bottle follows the cursor and spillSauce adds a drop whenever the cap has moved far
 * enough, is over the ketchup surface and is clear of earlier drops. More than 150 drops counts as
 * covered, which the mini-game polls.
 */
using UnityEngine;
using System.Collections.Generic;

public class TomatoSauceBehaviour : MonoBehaviour {


	private Transform tomatoSauceCap;
	private bool isDragged;
	public GameObject tomatoSauceDropPrefab;
	private PizzaPieBehaviour pizzaPie;
	private bool isCovered;
	private List<GameObject> sauceDrops = new List<GameObject>();
	/// <summary>
	/// Vector3.zero means no previous point; it is reset on release so the next drag measures from
	/// the cap, not the old spot.
	/// </summary>
	private Vector3 lastPosition = Vector3.zero;
	private bool isFetched;
	private SoundBehavior soundBehavior;
	private bool isDetached;
		
	// Use this for initialization
	void Start () {
		pizzaPie = (PizzaPieBehaviour) FindObjectOfType(typeof(PizzaPieBehaviour));
		tomatoSauceCap = transform.FindChild("TomatoSauceCap");
		soundBehavior = (SoundBehavior) FindObjectOfType(typeof(SoundBehavior));
	}
	
	// Update is called once per frame
	void Update () {
		// Once covered, dragging stops responding and the bottle stays where it is.
		if(isDragged && !isCovered){
			if(Input.GetMouseButton(0)){
				moveTomatoSauce();
				spillSauce();
			}else if(Input.GetMouseButtonUp(0)){
				isDragged = false;
				lastPosition = Vector3.zero;
			}
		}
		if(assertPizzaCovered()){
			if(!isCovered){
				isCovered = true;
			}
		}
	}

	void OnTouch(UnityInputDetectorTouch t){
		if(!isFetched){
			soundBehavior.playClipByType(SoundBehavior.SoundEnum.S001PANDAPAWHANDINTOOL);
			isFetched = true;
		}
		isDragged = true;
		detachFromPandaHand();
	}

	private void detachFromPandaHand(){
		if(!isDetached){
			PandaHandBehaviour pandaHand = (PandaHandBehaviour) FindObjectOfType(typeof(PandaHandBehaviour));
			if(transform.parent == pandaHand.transform){
				isDetached = true;
				transform.parent = pandaHand.transform.parent;
				showTomatoSauceOpen(true);
				pandaHand.hideHand();
			}
		}
	}

	private void showTomatoSauceOpen(bool open){
		if(open){
			GetComponent<PackedSprite>().DoAnim(0);
		}else{
			GetComponent<PackedSprite>().RevertToStatic();
		}
	}

	public bool assertPizzaCovered(){
		bool isPizzaCovered = false;
		// Needs 151 drops; with 150, this returns false.
		if(sauceDrops.Count > 150){
			isPizzaCovered = true;
		}
		return isPizzaCovered;
	}

	private void moveTomatoSauce(){
		Vector3 mousePosition = Camera.mainCamera.ScreenToWorldPoint(Input.mousePosition);
		transform.position = new Vector3(mousePosition.x,mousePosition.y,transform.position.z);
	}

	private void spillSauce(){
		if(lastPosition == Vector3.zero){
			lastPosition = tomatoSauceCap.position;
		}
		Vector3 capPosition = tomatoSauceCap.position;
		// A drop is tried only after the cap travels more than 0.1 units since the last try, so
		// holding still spills nothing.
		if(Vector3.Distance(lastPosition,capPosition) > 0.1f){
			lastPosition = capPosition;
			// Uses the prefab's z for depth; the validity check swaps in the pie's z so only x and
			// y decide.
			Vector3 dropPosition = new Vector3(capPosition.x,capPosition.y,tomatoSauceDropPrefab.transform.position.z);
			if(isPositionValid(dropPosition)){
				GameObject dropOnTable = (GameObject) Instantiate(tomatoSauceDropPrefab, dropPosition, tomatoSauceDropPrefab.transform.rotation);
				dropOnTable.transform.parent = pizzaPie.transform;
				sauceDrops.Add(dropOnTable);
				if(!soundBehavior.isAudioPlaying()){
					soundBehavior.playClipByType(SoundBehavior.SoundEnum.S002SPREADINGSAUCE);
				}
			}
		}
	}

	private bool isPositionValid(Vector3 position){
		bool isValid = false;
		bool isOnPizza = pizzaPie.assertPointOnKetchupSurface(new Vector3(position.x,position.y,pizzaPie.transform.position.z));
		if(isOnPizza && !isOverlapping(position)){
			isValid = true;
		}
		return isValid;
	}

	private bool isOverlapping(Vector3 position){
		bool overlapping = false;
		foreach(GameObject drop in sauceDrops){
			// Any existing drop within 0.2 units blocks the new one, which spreads drops across
			// the surface.
			if(Vector3.Distance(drop.transform.position,position) < 0.2f){
				overlapping = true;
				break;
			}
		}
		return overlapping;
	}
}
