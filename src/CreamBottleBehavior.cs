using UnityEngine;

using System.Collections.Generic;

/// <summary>
/// Squirts a cream blob at the bottle while it is dragged over the chocolate centre; after more
/// than 50 blobs it hides and the shelf comes in.
/// </summary>
public class CreamBottleBehavior : MonoBehaviour {

	// bottle behavior
	private SoundBehavior soundBehavior;
	public AudioClip creamClip ;
		
	private bool isDragged;
	private bool isBottleFetched;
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

			// A new blob is added only when the bottle is 0.5 or more away from every blob already
			// laid, so holding still adds nothing.
			if (isAtEntrance(gameObject) && !isCreamCountEnough && !isOverLapped()) {
				
				CoverWithCream();

				//the condition to check whether the milk is poured enough
				if(isCreamEnough()){

					// Stops the looping cream sound started in CoverWithCream.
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
		
		// Stores the grab offset so the bottle moves without jumping its centre to the pointer.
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
		touchDistance = transform.position - mousePosition;
	}

	void detachFromPandaHand(){
		
		if(!isDetached){
			PandaHandBehaviour[] pandahandBehaviours = (PandaHandBehaviour[])FindObjectsOfType(typeof(PandaHandBehaviour));
			foreach(PandaHandBehaviour pandaHandBehaviour in pandahandBehaviours ){
				// The bottle is taken as held when its grandparent is a hand; it is reparented to
				// that hand's parent.
				if(transform.parent.parent == pandaHandBehaviour.transform){
					isDetached = true;
					transform.parent = pandaHandBehaviour.transform.parent;
					
					pandaHandBehaviour.hideHand();
					
					
					
					break;
				}
			}

			// The tilt runs on every touch until detached, even if no hand matched.
			Vector3 rotation = new Vector3(0,0,120f);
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
		bool isMouth = false;
		Vector3 ChocolateMouthPosition = GameObject.Find("ChocolateCenter").transform.position;
		
		ChocolateMouthPosition.z = gameObject.transform.position.z;
		if( Vector3.Distance(gameObject.transform.position,ChocolateMouthPosition ) < distance  ){
			isMouth = true;
		}
		return isMouth;
		
	}
	

	private	bool isOverLapped(){
		bool isOverLap = false;

		foreach(GameObject whippedcream in	creamList){
						
			Vector3 creampositon = transform.position;
			Vector3 cheeseposition = new Vector3(whippedcream.transform.position.x , whippedcream.transform.position.y, creampositon.z );
			if(Vector3.Distance(cheeseposition,creampositon) < 0.5f ){
				
				isOverLap = true;
			}
			
		}
		
		return isOverLap;
	}
	
	
	
	void CoverWithCream(){

		if(!audio.isPlaying ){
			audio.clip = creamClip;
			audio.Play();
		}


		// Blobs are placed at a fixed z of -0.1 regardless of the bottle's depth.
		Vector3 position = new Vector3 ( transform.position.x , transform.position.y , -0.1f  );

		Quaternion quaternion =Quaternion.identity;
		
				
		GameObject whippedCream = Instantiate (WhippedCreamPrefab, position , quaternion) as GameObject;


		creamList.Add(whippedCream);

	}
	
	bool isCreamEnough(){
		
		bool isCreamtoMuch = false;
		
		// Strictly more than 50, so the 51st blob ends the step.
		if(creamList.Count > 50){
			isCreamtoMuch = true;
		}
		
		return isCreamtoMuch;
		
		
	}

	void HideBottle(){
		Vector3 position = GameObject.Find("BottleHidePoint").transform.position;
		
		iTween.MoveTo(gameObject,position,1.5f);
	}
	
	void ShowShelf(){
		milkShakeProjectBehavior.ShowShelf();
	}
}
