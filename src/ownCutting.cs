/*
 * Runs the onion mini-game while SoupGameBehavior is in its cutOnion state. It spawns the onion
 * and waits for ownOnionCutting to report it ready to chop, then brings in the hand and knife. It
 * then waits for the onion object to be destroyed and plays the completion effect. isGameCompleted
 * exposes the final state to other objects.
 */
using UnityEngine;

public class ownCutting : MonoBehaviour {

	enum ChopMiniGameState {
		BringOnion = 0,
		CutOnion = 1,
		ChopOnion = 2,
		CompletedState = 3
	}

	private ChopMiniGameState state;
	private ownChopKnifeBehaviour knife;
	private ownChopHandBehaviour hand;
	private Vector3 knifeStartPosition;
	private Vector3 handStartPosition;
	public GameObject onion;
	private SoupGameBehavior soupGameBehavior;
	private CompletedEffectBehaviour effect;

	// Use this for initialization
	void Start () {
		state = ChopMiniGameState.BringOnion;
		knife = FindObjectOfType(typeof(ownChopKnifeBehaviour)) as ownChopKnifeBehaviour;
		hand = FindObjectOfType(typeof(ownChopHandBehaviour)) as ownChopHandBehaviour;
		knifeStartPosition = knife.transform.position;
		// These start positions are where hideHandAndKnife sends the tools back.
		handStartPosition = hand.transform.position;
		soupGameBehavior = FindObjectOfType(typeof(SoupGameBehavior)) as SoupGameBehavior;
		effect = FindObjectOfType(typeof(CompletedEffectBehaviour)) as CompletedEffectBehaviour;
	}
	
	// Update is called once per frame
	void Update () {

	}

	// use LateUpdate, because you need to be sure that onionCutLines are already disabled !
	void LateUpdate() {
		if (soupGameBehavior.state == SoupGameBehavior.SoupGameState.cutOnion) {
			if (state == ChopMiniGameState.BringOnion) {
				// From here the field holds the spawned instance rather than the prefab, and that
				// instance is what assertOnionDone checks.
				onion = Instantiate(onion) as GameObject;
				onion.transform.parent = transform;
				setGameState(ChopMiniGameState.CutOnion);
			} else if (state == ChopMiniGameState.CutOnion) {
				bool isCuttingDone = onion.GetComponent<ownOnionCutting>().getIsReadyToChop();
				if (isCuttingDone) {
					showHandAndKnife(onion);
					setGameState(ChopMiniGameState.ChopOnion);
				}
			} else if (state == ChopMiniGameState.ChopOnion) {
				if (assertOnionDone()) {
					effect.PlayOnceEffect();
					setGameState(ChopMiniGameState.CompletedState);
				}
			} else if (state == ChopMiniGameState.CompletedState) {
			}
		}
	}

	public bool isGameCompleted() {
		bool isCompleted = false;
		if (state == ChopMiniGameState.CompletedState) {
			isCompleted = true;
		}
		return isCompleted;
	}

	private void showHandAndKnife(GameObject currentFood) {
		Vector3 handPoint = currentFood.transform.FindChild("HandPoint").position;
		Vector3 knifePoint = currentFood.transform.FindChild("KnifePoint").position;
		hand.moveToPosition(handPoint);
		knife.moveIn(knifePoint);
		// restart runs after moveIn, so the knife's collider stays off until the move tween
		// finishes and activateKnife turns it back on.
		knife.restart();
	}
	
	private void hideHandAndKnife() {
		hand.moveToPosition(handStartPosition);
		knife.disableAndMoveOut(knifeStartPosition);
	}

	private void setGameState(ChopMiniGameState gameState) {
		this.state = gameState;
	}
	
	private bool assertOnionDone() {
		return assertObjectIsNull(onion);
	}
	
	private bool assertObjectIsNull(Object nullObject) {
		bool isNullObject = false;
		// UnityEngine.Object overloads ==, so an object that has been destroyed compares equal to
		// null here even though the reference remains.
		if (nullObject == null) {
			isNullObject = true;
		}
		return isNullObject;
	}
}
