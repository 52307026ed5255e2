using UnityEngine;

/// <summary>
/// A piece of waste that waits a random delay, is pushed sideways and falls, and can be dragged to
/// its bin; a drop near the right bin destroys it.
/// </summary>
public class WasteBehaviour : MonoBehaviour {

	private const float dropDistance = 4.6f;
	float maxPower = 1.2f;
	public AudioClip trashPickClip;
	public AudioClip trashDropClip;

	 
	//velocity of mouse moving
	Vector3 delta;
	//waste target
	public int targetBinId;

	//waste id
	public int wasteId;

	// my position
	Vector3 originPosition;
	
	//is the waste dragged
	bool isDragged;

	// is the waste close to bin
	bool closeEnough;

	// is the waste destroyed
	bool isWasteDestroyed;

	//get the waste set
	WasteSetBehaviour wasteSet;

	//the corresponding trashbin
	TrashBinBehaviour trashBin;


	// waste fall delay
	float delayTime;
	float startTime;
	float currentTime;

	//is the force distrct on the unit of rigidbody
	private bool isForceEnabled = true;

	//gravity force
	float force;
	private float[] cannotDropArea = new float[4];
	private bool allowGroundCollider = true;
	private AudioSource wasteSetAudio;


	// Use this for initialization
	void Start () {
		gameObject.rigidbody.useGravity = false;
		// Int overload gives 0, 1 or 2 seconds of delay before the piece starts falling.
		delayTime = Random.Range (0,3);
		startTime = Time.time;

		// Requires the piece to sit directly under an object with WasteSetBehaviour.
		wasteSet = transform.parent.GetComponent<WasteSetBehaviour>();
		trashBin = wasteSet.getTrashBinById(targetBinId);
		wasteSetAudio = wasteSet.GetComponent<AudioSource>();

	}

	// Update is called once per frame
	void Update () {

		// Release runs before the closeness check, so a drop uses closeEnough from the previous
		// frame.
		if (isDragged) {
			getMouseVelocity ();
			doMove ();
			release ();
			closeEnough = isCloseEnough ();
		}

		currentTime = Time.time;

		// isForceEnabled makes the push happen exactly once, on the first frame past the delay.
		if (currentTime - startTime > delayTime && isForceEnabled) {
			applyForce () ;	
			isForceEnabled = false;
		}

	}

	void OnTouch (UnityInputDetectorTouch touch){

		isDragged = true;
		
		if (trashBin != null) {
			trashBin.openTrashBinMouth ();
		}
		
		playPickAudio ();
		
	}
	
	// handle with the release part
	void release(){
		if (Input.GetMouseButtonUp(0) && isDragged) {
			playDropClip();

			// delta is capped at maxPower, so the throw speed is at most 1.2 * 15 = 18.
			rigidbody.velocity = delta*15;
			isDragged = false;
			trashBin.closeTrashBinMouth();
			// A miss keeps the piece where dropped unless it is within 4 of any bin or below
			// BottomPosition; then it snaps back to the last remembered spot.
			if(!closeEnough){
				bool isRestrictedArea = isInCannotDropArea();
				
				if(!isRestrictedArea){
					trackPosition();
				}else{
					setToOriginalPosition();
				}		
			}else{
				// drop star 
				trashBin.showTrashLid(TrashBinBehaviour.TrashBinMouthState.Close);
				trashBin.showDropStar();
				
				// Destroy takes effect at the end of the frame, so the flag below is still set.
				Destroy(gameObject);
				isWasteDestroyed = true;
			}
		}
		
	}


	// do move function , move the waste to mouse position
	void doMove(){
	
		Vector3 touchLocation = Camera.mainCamera.ScreenToWorldPoint(Input.mousePosition);

		gameObject.transform.position = new Vector3(touchLocation.x, touchLocation.y, transform.position.z);
	}


	// check whether the waste is close enough to the trashbin
	bool isCloseEnough(){
		bool isClose = false;
		Vector3 destroyPosition = wasteSet.getTrashDestroyPointByBinId(targetBinId);
		
		destroyPosition.z = transform.position.z;
		if(Vector3.Distance(transform.position,destroyPosition) <= dropDistance){
			isClose = true;	
		}
		return isClose;
	}

	void calculateDistance(){
		
		// Assumes bins are numbered 1 to 4; a missing id makes the lookup null and throws.
		for(int i = 0 ; i<4 ; i ++){
			Vector3 destroyPosition= wasteSet.getTrashDestroyPointByBinId(i+1);
			
			destroyPosition.z = transform.position.z;
			cannotDropArea[i] = Vector3.Distance(destroyPosition,transform.position);
		}
	}


	private bool isInCannotDropArea(){
		
		calculateDistance();
		
		float fallArea = GameObject.Find ("BottomPosition").transform.position.y;
		
		bool inArea = false;
		
		float cannotDropAreaDistance = 4f;
		
		for(int i = 0  ; i < 4 ; i++){
			
			if(cannotDropArea[i] <= cannotDropAreaDistance ||transform.position.y <=fallArea){
				inArea = true;
				
			}
		}
		
		return inArea;
	}



	void trackPosition(){
		originPosition = transform.position;
	}
	
	void applyForce(){
		float forceDirection = Random.Range(-15f,15f);

		force = Random.Range(3f,25f);
		gameObject.rigidbody.mass = 3;
		gameObject.rigidbody.useGravity = true;
		// Only the magnitude is random: the push is always along +x, 90 * force, between 270 and
		// 2250.
		gameObject.rigidbody.AddForce(new Vector3(10f,0,0) * 9f * force);
	}


	void OnCollisionEnter(Collision hit){
		// Only the first ground hit records the return point; later hits leave it unchanged.
		if (hit.gameObject.name == "ground"&& allowGroundCollider) {
			originPosition = transform.position;
			allowGroundCollider =false;
		}
	}
	

	void setToOriginalPosition(){
		transform.position =  originPosition;
	}

	// calculate the mouse velocity , return a vector3 struct
	void getMouseVelocity(){
		Vector3 mousePosition = Camera.mainCamera.ScreenToWorldPoint(Input.mousePosition);
		mousePosition.z = 0;
		
		Vector3 position = transform.position;
		position.z = 0;
		
		delta = mousePosition - position;
		// Dividing by frame time turns the offset into a speed; it is then clamped to magnitude
		// 1.2 keeping its direction.
		delta *= (1.0f / Time.deltaTime) ;
		float mag = delta.magnitude;
		delta.Normalize();
		delta *=   Mathf.Min(mag,maxPower);
	}

	void playPickAudio(){
		audio.PlayOneShot (trashPickClip);
	}

	void playDropClip(){
		wasteSetAudio.PlayOneShot(trashDropClip);
		
	}
}
