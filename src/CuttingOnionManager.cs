/*
 * Runs the onion-chopping mini game as a state machine that moves forward in LateUpdate. It spawns
 * an onion from the assigned prefab and waits until the onion's own cutting component reports it
 * ready. It then brings the hand and knife to points on the onion and plays a one-shot effect once
 * the onion object is gone. Other code polls isGameCompleted for the final state. Start must run
 * first, since it finds the knife, hand and effect in the scene and records where the knife and
 * hand begin.
 */
using UnityEngine;

public class CuttingOnionManager : MonoBehaviour {
	
	private enum ChopMiniGameState {
		BringOnion,
		CutOnion,
		ChopOnion,
		CompletedState
	};

	/// <summary>
	/// Begins at BringOnion, advances at most one step per frame, and once in CompletedState it
	/// stays there.
	/// </summary>
	private ChopMiniGameState state;

	private ownChopKnifeBehaviour knife;
	private ownChopHandBehaviour hand;
	
	private Vector3 knifeStartPosition;
	private Vector3 handStartPosition;

	public GameObject onion;
	
	private CompletedEffectBehaviour effect;

	// Use this for initialization
	void Start () {
		
		state = ChopMiniGameState.BringOnion;

		knife = (ownChopKnifeBehaviour)FindObjectOfType(typeof(ownChopKnifeBehaviour));
		hand = (ownChopHandBehaviour)FindObjectOfType(typeof(ownChopHandBehaviour));

		knifeStartPosition = knife.transform.position;
		handStartPosition = hand.transform.position;
		
		effect = (CompletedEffectBehaviour) FindObjectOfType(typeof(CompletedEffectBehaviour));
	}

	// Update is called once per frame
	void Update () {
	}


	void LateUpdate() {
		switch(state) {
		case ChopMiniGameState.BringOnion:
			// The public prefab reference is overwritten with the spawned instance, so from here
			// on onion means the live object; BringOnion runs only once, so one onion is spawned.
			onion = (GameObject) Instantiate(onion);
			// A child of this object, as the knife finds the onion among its parent's children.
			onion.transform.parent = transform;
			setGameState(ChopMiniGameState.CutOnion);
			break;
		case ChopMiniGameState.CutOnion:
			bool isOnionReadyToChop = onion.GetComponent<ownOnionCutting>().getIsReadyToChop();
			if (isOnionReadyToChop == true) {
				showHandAndKnife(onion);
				setGameState(ChopMiniGameState.ChopOnion);
			}
			break;
		case ChopMiniGameState.ChopOnion:
			// Done is detected by the onion being destroyed: Unity's overloaded == reports a
			// destroyed object as null, so this turns true once something else destroys the onion.
			if(assertOnionDone()){
				effect.PlayOnceEffect();
				setGameState(ChopMiniGameState.CompletedState);
			}
			break;
		case ChopMiniGameState.CompletedState:
			break;
		}
	}

	public bool isGameCompleted() {
		bool isGameCompleted = false;
		
		if(state == ChopMiniGameState.CompletedState){
			isGameCompleted = true;
		} 
		return isGameCompleted;		
	}

	private void showHandAndKnife(GameObject currentFood) {
		// The onion must have children named HandPoint and KnifePoint; if either is absent
		// FindChild returns null and reading its position throws.
		Vector3 handMoveTarget = currentFood.transform.FindChild("HandPoint").position;
		Vector3 knifeMoveTarget = currentFood.transform.FindChild("KnifePoint").position;
		hand.moveToPosition(handMoveTarget);
		knife.moveIn(knifeMoveTarget);
		knife.restart();
	}

	private void hideHandAndKnife() {
		hand.moveToPosition(handStartPosition);
		knife.disableAndMoveOut(knifeStartPosition);
	}

	private void setGameState(ChopMiniGameState gameState) {
		state = gameState;
	}

	private bool assertOnionDone() {
		return assertObjectIsNull(onion);
	}

	private bool assertObjectIsNull(Object nullObject) {
		bool isObjectNull = false;
		if(nullObject == null) {
			isObjectNull = true;
		}
		return isObjectNull;
	}
}
