using UnityEngine;

/// <summary>
/// Milk bottle taken from the hand and dropped at EntranceCheck to pour; after one pour it no
/// longer moves.
/// </summary>
public class MilkBottleBehaviour : MonoBehaviour {

	private bool isDragged ;
	private bool isBottleTouch;
	private bool canBottleMove = true;
	private MilkBehavior milkBehavior;
	private MilkStreamBehavior milkStreamBehavior;
	private MilkPlateBehavior milkPlateBehavior;
	private MilkStreamFlowBehavior milkStreamFlowBehavior;
	//get the sound behavior
	private SoundBehavior soundBehavior;

	// the distance between touch position and bottle center position
	private Vector3 touchDistance;

	// the flag to disable the spring joint
	private bool isDetached = false;





	// Use this for initialization
	void Start () {
		milkBehavior = (MilkBehavior)FindObjectOfType(typeof(MilkBehavior));
		milkStreamBehavior = (MilkStreamBehavior)FindObjectOfType(typeof(MilkStreamBehavior));
		milkPlateBehavior = (MilkPlateBehavior)FindObjectOfType(typeof(MilkPlateBehavior));
		milkStreamFlowBehavior = (MilkStreamFlowBehavior)FindObjectOfType(typeof(MilkStreamFlowBehavior));
		soundBehavior = (SoundBehavior)FindObjectOfType(typeof(SoundBehavior));

	}
	
	// Update is called once per frame
	void Update () {
		if (isDragged && canBottleMove) { 
						doMove ();
				}
		release ();

	}

	void OnTouch(UnityInputDetectorTouch t){
		isDragged = true;
		isBottleTouch = true ;
		calculateTouchDistance();

		detachFromPandaHand();

	}

	private void release(){
	
		if(Input.GetMouseButtonUp(0)){
			isDragged = false;
			// canBottleMove allows the pour once; it is cleared right after.
			if(isAtEntrance(gameObject) && isBottleTouch && canBottleMove){
				soundBehavior.playClipByType(SoundBehavior.SoundEnum.S023POURLIQUID);
				canBottleMove = false;
				//rotate the milk stream
				milkStreamBehavior.PlayMilkStreamAnim();

				// start to act the stream flow
				milkStreamFlowBehavior.StartAnim();

				//play milkshake flip animation
				milkBehavior.PlayMilkAnim(0);

				//moveBottle To the the dropping position;
				Vector3 dropPosition = GameObject.Find("MilkPourPoint").transform.position;
				// Snaps the bottle to the pour point, tilts it 95 degrees, and slides it away
				// after 3 seconds.
				transform.position = dropPosition;

				//rotate the bottle
				BottleRotation();
			}
			isBottleTouch = false;
			
		}
	}
	
	private void calculateTouchDistance(){
		Vector3 position = Camera.mainCamera.ScreenToWorldPoint(Input.mousePosition);
		Vector3 mousePosition = new Vector3(position.x , position.y , transform.position.z);
		touchDistance = transform.position - mousePosition;
	}

	void detachFromPandaHand(){

				if(!isDetached){
					PandaHandBehaviour[] pandaHandBehaviours = (PandaHandBehaviour[])FindObjectsOfType(typeof(PandaHandBehaviour));
					foreach(PandaHandBehaviour pandaHandBehaviour in pandaHandBehaviours ){
						// The bottle counts as held when its grandparent is a hand; detaching
						// happens at most once.
						if(transform.parent.parent == pandaHandBehaviour.transform){
							isDetached = true;
							transform.parent = pandaHandBehaviour.transform.parent;

							pandaHandBehaviour.hideHand();

							
							break;
						}
					}
				}
		
	}


	//the move realization
	private void doMove(){
		
		//get mouse position 
		Vector3 mousePosition = Camera.mainCamera.ScreenToWorldPoint(Input.mousePosition);
		transform.position = new Vector3(mousePosition.x,mousePosition.y,transform.position.z) + touchDistance;		
	}
	
	//the entrance check
	public bool isAtEntrance(GameObject gameObject){
		
		float  distance = 4f;
		bool isAtEntranceSpot = false;
		
		Vector3 entrance = GameObject.Find("EntranceCheck").transform.position;
		entrance.z = gameObject.transform.position.z;
		
		// Compared in x and y only, since z was copied from the object under test.
		if(Vector3.Distance(gameObject.transform.position, entrance) < distance){
			
			isAtEntranceSpot = true;
		}
		return isAtEntranceSpot;
		
	}

	private void BottleRotation(){

		Vector3 rotateAngles = new Vector3(0,0,95);
		transform.Rotate(rotateAngles);

		Invoke("hideBottle",3f);
	}

	private void hideBottle(){
		Vector3 hidePosition = GameObject.Find("BottleHidePosition").transform.position;
		
		iTween.MoveTo(gameObject,hidePosition,3f);
	}
}
