/*
 * Lets the player drag a dish of onion pieces into the pan. A touch starts the drag and the dish
 * follows the mouse while the button is held. On release it snaps back to its start unless it is
 * over the pan's collider; in that case it hands each child FryingOnionPiece to the pan and
 * destroys itself. The frying manager waits for that destruction before moving on.
 */
using UnityEngine;

public class FryingOnionDish : MonoBehaviour {

	private bool isDragged;
	private Vector3 startPosition ;
	private WokSmokeBehaviour smoke;
	private WokSmokePoofBehaviour smokePoof;
	private SoundBehavior soundBehaviour;
	private FryingOnionPan pan;
	private bool foodInPan;


	// Use this for initialization
	void Start () {
		isDragged = false;
		// Local position is kept so that a missed drop restores the dish relative to its parent.
		startPosition = transform.localPosition;
		soundBehaviour = (SoundBehavior)FindObjectOfType(typeof(SoundBehavior));
		pan = (FryingOnionPan)FindObjectOfType(typeof(FryingOnionPan));
		smokePoof = (WokSmokePoofBehaviour) FindObjectOfType(typeof(WokSmokePoofBehaviour));
		smoke = (WokSmokeBehaviour) FindObjectOfType(typeof(WokSmokeBehaviour));

	}
	
	// Update is called once per frame
	void Update () {
		if (isDragged && !foodInPan) {
			if (Input.GetMouseButton (0)) {
				doMove ();					
			} else if (Input.GetMouseButtonUp (0)) {
				isDragged = false;
				bool isOverSurface = pan.AssertPointOverSurface (transform.position);
				if (isOverSurface) {
					PutFoodInPanSurface();
				}
				else {
					transform.localPosition = startPosition;
				}
			}
		}


		
	}

	void OnTouch (UnityInputDetectorTouch t){
		soundBehaviour.playOneShotByType (SoundBehavior.SoundEnum.S004PICKUPINGREDIENTS);
		isDragged = true;
		// Lifts the dish 2 units toward lower z on pickup; doMove keeps the current z, so it stays
		// at that depth while dragged.
		transform.position = new Vector3 ( transform.position.x, transform.position.y, transform.position.z-2);
	}

	private void doMove() {
		// Only the x and y of the converted point are used; the dish keeps its own z.
		Vector3 position = Camera.mainCamera.ScreenToWorldPoint (Input.mousePosition);
		transform.position = new  Vector3 (position.x, position.y, transform.position.z);
	}

	void PutFoodInPanSurface () {
		//disable collider and renderer
		gameObject.GetComponent<PackedSprite> ().Hide (true);
		collider.enabled = false;
		
		soundBehaviour.stopClip ();
		soundBehaviour.playOneShotByType (SoundBehavior.SoundEnum.S015ADDINFRYINGPAN);
		
		//place all subparts on pan
		FryingOnionPiece[] pieces = GetComponentsInChildren<FryingOnionPiece>();
		foreach (FryingOnionPiece piece in pieces) {
			piece.RandomizeRotation();
			piece.collider.enabled = true;
			piece.showOilBubble();
			pan.putOnPanSurface(piece.gameObject);
		}

		smoke.showSmoke();
		smokePoof.makePoof ();

		// Destroy takes effect at the end of the frame; this flag stops Update from handling input
		// in the meantime.
		foodInPan = true;
		// and finally destroy dish
		Destroy (gameObject);

	}
}
