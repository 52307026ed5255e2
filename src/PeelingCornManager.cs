/*
 * Runs the corn peeling game. Start gathers every object with OnCornPieceIdentifier as a kernel
 * still on the cob. While the mouse is held, each LateUpdate in PeelingCorn raycasts against those
 * kernels. A hit kernel is replaced by a fallingCorn instance placed 5 units lower in z, scaled
 * down and parented here, and the original is destroyed. When none remain, it plays the effect,
 * waits one second, then reaches Completed, which IsPeelingCompleted reports.
 */
using UnityEngine;
using System.Collections.Generic;

public class PeelingCornManager : MonoBehaviour {

	private enum PeelingState {
		PeelingCorn,
		Waiting,
		Completed
	};

	private PeelingState state;
	private List<GameObject> allCornPieces;
	private List<GameObject> allCornPiecesOut;

	private SoundBehavior soundBehavior;
	private CompletedEffectBehaviour effect;

	public GameObject fallingCorn;
	float cornScale = .9f;

	// Use this for initialization
	void Start () {
		allCornPieces = new List<GameObject> ();
		allCornPiecesOut = new List<GameObject> ();
		soundBehavior = (SoundBehavior)FindObjectOfType(typeof(SoundBehavior));
		effect = (CompletedEffectBehaviour) FindObjectOfType(typeof(CompletedEffectBehaviour));
		Setup();
	}
	
	// Update is called once per frame
	void Update () {
	}

	void LateUpdate() {
		switch (state) {
		case PeelingState.PeelingCorn:
			PeelingCorn();
			break;
		case PeelingState.Waiting:
			break;
		case PeelingState.Completed:
			break;
		}
	}

	void setGameState(PeelingState gameState){
		Debug.Log ("CurrentGame State: " + gameState.ToString());
		state = gameState;
	}

	void Setup() {
		// Ten times normal gravity, set globally so the spawned kernels fall fast; the frying
		// manager sets it back.
		Physics.gravity = new Vector3 (0, -98.1f, 0);
		OnCornPieceIdentifier[] cornIdentifiers = (OnCornPieceIdentifier[]) FindObjectsOfType(typeof(OnCornPieceIdentifier));
		foreach(OnCornPieceIdentifier onCornPiece in cornIdentifiers){
			allCornPieces.Add(onCornPiece.gameObject);
		}
	}

	void PeelingCorn() {
		if (Input.GetMouseButton(0)) {
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			// The break below limits peeling to one kernel per frame.
			foreach ( GameObject corn in allCornPieces) {			
				RaycastHit hit = new RaycastHit();
				CapsuleCollider collider = corn.GetComponent<CapsuleCollider>();
					
				// Every kernel needs a CapsuleCollider; hits farther than 100 units are ignored.
				if (collider.Raycast(ray , out hit, 100)) {
					GameObject fallingCornObj = (GameObject) Instantiate(fallingCorn);
						
					Vector3 piecePosition = corn.transform.position;
					piecePosition.z -= 5.0f; 
					allCornPiecesOut.Add(fallingCornObj);
					fallingCornObj.transform.position = piecePosition;
					fallingCornObj.transform.parent = transform;
					// x and y shrink to 0.9 while z stays 1, and the collider radius is scaled by
					// the same factor to match.
					fallingCornObj.transform.localScale = new Vector3(cornScale, cornScale, 1);
					CapsuleCollider colliderOut = fallingCornObj.GetComponent<CapsuleCollider>();
					colliderOut.radius *=cornScale;
					// Removing from the list being iterated is only survivable because the break
					// right after leaves the loop before the enumerator advances.
					allCornPieces.Remove(corn);
					Destroy (corn);
					soundBehavior.playClipByType (SoundBehavior.SoundEnum.S018PEELCORN);
					break;
				}
			}
		}

		// Also true when Start found no kernels, so an empty scene completes on the first frame.
		if (allCornPieces.Count <= 0) {
			effect.transform.position = new Vector3 (transform.position.x, transform.position.y, transform.position.z-5);
			effect.PlayOnceEffect ();
			Invoke("SetToCompleted", 1f);
			// Leaving PeelingCorn keeps the effect and Invoke from repeating on later frames.
			setGameState(PeelingState.Waiting);
		}
	}

	void SetToCompleted() {
		setGameState(PeelingState.Completed);
	}

	public bool IsPeelingCompleted() {
		bool peelingCompleted = false;

		if (state == PeelingState.Completed) {
			peelingCompleted = true;
		}

		return peelingCompleted;
	}
}
