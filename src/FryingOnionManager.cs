/*
 * Runs the onion-frying mini game as a state machine in LateUpdate. While the butter melts it
 * plays a first clip, then loops a second. When the butter surface reports done, it removes the
 * butter and brings in the shelf. When the dish is destroyed, it sends the shelf out and shows the
 * panda hand. When the wooden spoon is destroyed, it marks every onion piece done, plays the
 * effect and reaches Completed after one second. IsGameCompleted reports that final state.
 */
using UnityEngine;
public class FryingOnionManager : MonoBehaviour {

	public AudioClip butterMeltSecondClip;
	public AudioClip butterMeltFirstClip;
	private bool butterFirstplayed = false;


	enum FryingOnionState {
		ButterPan,
		GiveOnions,
		FryOnions,
		Completed,
		Waiting,
	};

	/// <summary>
	/// Not set in Start, so it begins at ButterPan, the enum's first value.
	/// </summary>
	private FryingOnionState state;
	private CompletedEffectBehaviour effect;
	private SoundBehavior soundBehaviour;
	private ButterSurface butterSurface;


	private ShelfBehaviour shelf;
	private PandaHandBehaviour pandaHand;
	private FryingOnionWoodenSpoon woodenSpoon;

	private FryingOnionDish dish;
	private GameObject pan;

	void Start () {
		// Physics.gravity is global and the corn peeling manager sets it to -98.1, so this scene
		// sets its own normal value.
		Physics.gravity = new Vector3 (0, -9.81f, 0);

		effect = (CompletedEffectBehaviour) FindObjectOfType(typeof(CompletedEffectBehaviour));
		soundBehaviour = (SoundBehavior) FindObjectOfType(typeof(SoundBehavior));

		shelf = transform.FindChild ("Shelf").gameObject.GetComponent<ShelfBehaviour> ();
		woodenSpoon = (FryingOnionWoodenSpoon)FindObjectOfType (typeof(FryingOnionWoodenSpoon));

		//setup pan behaviour
		pan = transform.FindChild ("Pan").gameObject;
		butterSurface = pan.GetComponentInChildren<ButterSurface> ();
		butterSurface.enabled = true;
		
		
		dish = (FryingOnionDish)FindObjectOfType (typeof(FryingOnionDish));

		pandaHand = (PandaHandBehaviour) FindObjectOfType(typeof(PandaHandBehaviour));

		// Adds the AudioSource that playClip and SwitchToCompletedScene reach through the audio
		// property.
		addAudioSourceComponent ();
	}


	// Update is called once per frame
	void Update () {
	
	}

	void LateUpdate() {
		switch (state) {
		case FryingOnionState.ButterPan:
			playClip();
			if(butterSurface.butterDone){
				MoveInShelfWithOnions();
			}
			break;
		case FryingOnionState.GiveOnions:
			CheckIfPlateHasGone ();
			break;
		case FryingOnionState.FryOnions:
			CheckIfFryingCompleted();
			break;
		case FryingOnionState.Completed:
			break;
		case FryingOnionState.Waiting:
			break;
		}
	}

	void SetGameState(FryingOnionState gameState) {
		Debug.Log ("CurrentGame State: " + gameState.ToString());
		state = gameState;
	}


	void CheckIfFryingCompleted() {
		// The spoon destroys itself after enough stirring, and Unity's == then reports the
		// reference as null.
		if (woodenSpoon == null) {
			FryingOnionPiece[] pieces  = pan.GetComponentsInChildren<FryingOnionPiece>();
			foreach (FryingOnionPiece piece in pieces) {
				piece.SetOnionPieceToDone();
			}
			// Entering Waiting stops this block from running again on later frames while the
			// one-second Invoke is pending.
			SetGameState(FryingOnionState.Waiting);
			Invoke("SwitchToCompletedScene", 1f);
			effect.transform.position = new Vector3 (transform.position.x, transform.position.y, transform.position.z-5);
			effect.PlayOnceEffect();
		}
	}

	void CheckIfPlateHasGone() {
		if (dish == null) {
			shelf.moveOut ();
			SetGameState(FryingOnionState.FryOnions);
			pandaHand.enabled = true;
			pandaHand.showHand();
		}
	}

	void MoveInShelfWithOnions() {
		butterSurface.DestroyButter ();
		SetGameState(FryingOnionState.GiveOnions);
		butterSurface.enabled = false;
		shelf.moveIn ();
	}

	void SwitchToCompletedScene() {
		audio.Stop ();
		SetGameState(FryingOnionState.Completed);
	}

	public bool IsGameCompleted() {
		bool isGameCompleted = false;
		
		if(state == FryingOnionState.Completed){
			isGameCompleted = true;
		} 
		return isGameCompleted;		
	}



	private void addAudioSourceComponent(){
		gameObject.AddComponent<AudioSource> ();
	}

	private void playClip(){
		// The first call plays the first clip once. After that, on any frame the source is idle it
		// switches to the looping second clip, so the loop starts right after the first clip ends.
		if (!butterFirstplayed) {
			audio.clip = butterMeltFirstClip;
			audio.Play ();
			butterFirstplayed = true;
		} else if (!audio.isPlaying){
			audio.clip = butterMeltSecondClip;
			audio.loop = true;
			audio.Play ();
		}
	}
}
