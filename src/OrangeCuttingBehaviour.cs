/*
 * Runs the orange-cutting step as a per-frame state machine that starts at PreChop, the enum's
 * default value. It sends the knife and hand to the KnifePoint and HandPoint scene objects, then
 * waits for the knife's HasChopped flag. It then swaps the whole orange for the choppedOrange
 * prefab and sends both tools back. After the completion effect, it raises IsCompleted two seconds
 * later, which OrangeJuiceGameManager polls.
 */
using UnityEngine;

public class OrangeCuttingBehaviour : MonoBehaviour {

	public GameObject choppedOrange;
	public bool IsCompleted { get; private set; }
	
	private enum OrangeState {PreChop, WaitingForChop, Chopped, Completed, WaitingForNextPart};
	
	private OrangeKnifeBehaviour knife;
	private OrangeHandBehaviour hand;
	private CompletedEffectBehaviour completedEffect;
	private Vector3 knifeStartPosition;
	private Vector3 handStartPosition;
	private OrangeState state;
	
	// Use this for initialization
	void Start () {
		completedEffect = GetComponentInChildren<CompletedEffectBehaviour>();
		knife = (OrangeKnifeBehaviour)FindObjectOfType(typeof(OrangeKnifeBehaviour));
		hand = (OrangeHandBehaviour)FindObjectOfType(typeof(OrangeHandBehaviour));
		
		knifeStartPosition = knife.transform.position;
		handStartPosition = hand.transform.position;
	}
	
	// Update is called once per frame
	void Update () {
		// Each action state moves to the next state in the same frame it runs, so its work happens
		// only once. WaitingForNextPart ends the machine.
		switch(state) {
			case OrangeState.PreChop:
				knife.moveIn(GameObject.Find("KnifePoint").gameObject.transform.position);
				hand.moveToPosition(GameObject.Find("HandPoint").gameObject.transform.position);
				setGameState(OrangeState.WaitingForChop);
				break;
			case OrangeState.WaitingForChop:
				if(knife.HasChopped) {
					setGameState(OrangeState.Chopped);
				}
				break;
			case OrangeState.Chopped:
				GetComponent<PackedSprite>().Hide (true);
				Instantiate(choppedOrange);
				knife.disableAndMoveOut(knifeStartPosition);
				hand.moveToPosition(handStartPosition);
				setGameState(OrangeState.Completed);
				break;
			case OrangeState.Completed:
				completedEffect.startEffect();
				Invoke ("SetAsCompleted", 2);
				setGameState(OrangeState.WaitingForNextPart);
				break;
			case OrangeState.WaitingForNextPart:
				break;
		}
	}

	void setGameState(OrangeState gameState) {
		Debug.Log("CurrentGame State: " + gameState);
		state = gameState;
	}

	void SetAsCompleted() {
		IsCompleted = true;
	}
}
