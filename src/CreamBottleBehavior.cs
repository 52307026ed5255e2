/*
 * Handles the whipped-cream bottle. On first touch the bottle leaves the panda hand and tilts, and
 * then it follows the cursor, keeping the offset from where it was grabbed. While it is dragged
 * within range of "ChocolateCenter", it spawns a cream piece whenever no earlier piece sits
 * nearby. After more than 50 pieces it stops the sound, moves the bottle away and asks the
 * milkshake controller to show the shelf.
 */
using UnityEngine;

using System.Collections.Generic;

public class CreamBottleBehavior : MonoBehaviour {

	// bottle behavior
	private SoundBehavior soundBehavior;
	public AudioClip creamClip ;
		
	private bool isDragged;
	private bool isBottleFetched;
	/// <summary>
	/// Once this is set, no further cream is spawned, even if the bottle is dragged back over the
	/// center.
	/// </summary>
	private bool isCreamCountEnough;

	public GameObject WhippedCreamPrefab;	
	private List<GameObject>  creamList = new List<GameObject>();

	// milk shake project behaviour
	private MilkShakeProjectBehavior milkShakeProjectBehavior;

	// cherry plate behavior
	private CherryPlateBehavior  cherryPlateBehavior;

	// the distance between touch position and bottle center position
	private Vector3 touchDistance;

	// the flag to disable the spring joint
	private bool isDetached = false;


	// Use this for initialization
	void Start () {
		soundBehavior = (SoundBehavior)FindObjectOfType(typeof(SoundBehavior));
		cherryPlateBehavior = (CherryPlateBehavior)FindObjectOfType(typeof(CherryPlateBehavior));
		milkShakeProjectBehavior = (MilkShakeProjectBehavior)FindObjectOfType(typeof(MilkShakeProjectBehavior));
		
	}
	
	// Update is called once per frame
	void Update () {

		if (isDragged) { 

			doMove ();

			// The overlap test keeps a stationary bottle from stacking a new piece every frame, so
			// cream grows only as the bottle moves.
			if (isAtEntrance(gameObject) && !isCreamCountEnough && !isOverlapped()) {
				
				CoverWithCream();

				//the condition to check whether the milk is poured enough
				if(isCreamEnough()){

					// Stopped here because CoverWithCream restarts the clip whenever it is not
					// playing.
					audio.Stop();
					
					// hide the ingredient; it no longer follows the finger
					isDragged = false;
					HideBottle();
					
					// show up the cherry and plate
					ShowShelf();
					isCreamCountEnough = true;
				}
				
				
				
			}
				}

		release();
	}


	void OnTouch(UnityInputDetectorTouch t){
		isDragged = true;
		
		calculateTouchDistance();
		
		detachFromPandaHand();
		
		if(!isBottleFetched){
			
		}
		
	}
	
	private void release(){
		if(Input.GetMouseButtonUp(0)){
			isDragged = false;
		}
	}
	


	private void calculateTouchDistance(){
		Vector3 position = Camera.mainCamera.ScreenToWorldPoint(Input.mousePosition);
		Vector3 mousePosition = new Vector3(position.x , position.y , transform.position.z);
		// This offset is added back in doMove. For example, a bottle at (2,3) grabbed with the
		// cursor at (1,1) gives an offset of (1,2); moving the cursor to (5,5) then puts the
		// bottle at (6,7).
		touchDistance = transform.position - mousePosition;
	}

	void detachFromPandaHand(){
		
		// The flag is set only when a matching hand is found, so the rotation below runs on every
		// touch until that happens.
		if(!isDetached){
			PandaHandBehaviour[] pandaHandBehaviours = (PandaHandBehaviour[])FindObjectsOfType(typeof(PandaHandBehaviour));
			foreach(PandaHandBehaviour pandaHandBehaviour in pandaHandBehaviours ){
				// A match means the bottle's grandparent is the hand, and the bottle is then moved
				// up to the hand's parent.
				if(transform.parent.parent == pandaHandBehaviour.transform){
					isDetached = true;
					transform.parent = pandaHandBehaviour.transform.parent;
					
					pandaHandBehaviour.hideHand();
					
					
					
					break;
				}
			}

			Vector3 rotation = new Vector3(0,0,120f);
			// Turns the bottle to 120 degrees about z over 2.5 seconds.
			iTween.RotateTo(gameObject,rotation,2.5f);
		}
		
		
	}
	
	
	//the move realization
	private void doMove(){
	
		//get mouse position 
		Vector3 mousePosition = Camera.mainCamera.ScreenToWorldPoint(Input.mousePosition);
		transform.position = new Vector3(mousePosition.x,mousePosition.y,transform.position.z) + touchDistance;
	}
	
	
	public bool isAtEntrance(GameObject gameObject){
		float  distance=4f;
		bool isAtCenter = false;
		Vector3 centerPosition = GameObject.Find("ChocolateCenter").transform.position;
		
		// Matching z makes the 4-unit test measure only the x-y distance.
		centerPosition.z = gameObject.transform.position.z;
		if( Vector3.Distance(gameObject.transform.position,centerPosition ) < distance  ){
			isAtCenter = true;
		}
		return isAtCenter;
		
	}
	

	private	bool isOverlapped(){
		bool overlapped = false;

		foreach(GameObject whippedCream in	creamList){
						
			Vector3 bottlePosition = transform.position;
			Vector3 creamPosition = new Vector3(whippedCream.transform.position.x , whippedCream.transform.position.y, bottlePosition.z );
			if(Vector3.Distance(creamPosition,bottlePosition) < 0.5f ){
				
				overlapped = true;
			}
			
		}
		
		return overlapped;
	}
	
	
	
	void CoverWithCream(){

		if(!audio.isPlaying ){
			audio.clip = creamClip;
			audio.Play();
		}


		// Each cream piece is placed at a fixed z of -0.1, whatever the bottle's depth.
		Vector3 position = new Vector3 ( transform.position.x , transform.position.y , -0.1f  );

		GameObject whippedCream = Instantiate (WhippedCreamPrefab, position , Quaternion.identity) as GameObject;


		creamList.Add(whippedCream);

	}
	
	bool isCreamEnough(){
		
		bool enoughCream = false;
		
		// The test is strictly greater than 50, so the 51st piece ends the pouring.
		if(creamList.Count > 50){
			enoughCream = true;
		}
		
		return enoughCream;
		
		
	}

	void HideBottle(){
		Vector3 position = GameObject.Find("BottleHidePoint").transform.position;
		
		// iTween glides the bottle to "BottleHidePoint" over 1.5 seconds.
		iTween.MoveTo(gameObject,position,1.5f);
	}
	
	void ShowShelf(){
		milkShakeProjectBehavior.ShowShelf();
	}
}
