/*
 * Takes two orange halves through the squeeze step in turn. It shows the current half in the panda
 * hand, waits until the half is on the juicer, then waits until the half has been destroyed. After
 * side 2 it sets IsCompleted for the game manager.
 */
using UnityEngine;

public class OrangeSqueezeBehaviour : MonoBehaviour {

	public bool IsCompleted { get; private set; }
	
	private enum OrangeState {PreSqueeze, InHand, SqueezeMode, Completed};
	
	public HalfOrangeBehaviour side1;
	public HalfOrangeBehaviour side2;
	private OrangeState state;
	private byte orangeIndex = 1;

	// Use this for initialization
	void Start () {
		IsCompleted = false;
	}
	
	// Update is called once per frame
	void Update () {
		switch(state) {
			case OrangeState.PreSqueeze:
				CurrentSide().ShowPandaHand();
				setGameState(OrangeState.InHand);
			break;
			case OrangeState.InHand:
				if(CurrentSide().isOnJuicer) {
					setGameState(OrangeState.SqueezeMode);
				}
			break;
			case OrangeState.SqueezeMode:            
				// Unity's equality check treats a destroyed component as null, which is how the
				// end of a half's squeezing is detected.
				if (CurrentSide() == null) {
					SwitchOrangeOrCompleted();
				}
			break;
			case OrangeState.Completed:
				if(!IsCompleted) {
					IsCompleted = true;
				}
			break;
		}
	}

	HalfOrangeBehaviour CurrentSide() {
		if (orangeIndex == 1) {
			return side1;
		}
		return side2;
	}
	
	void SwitchOrangeOrCompleted() {
		if(orangeIndex == 1) {
			orangeIndex = 2;
			CurrentSide().enabled = true;
			setGameState(OrangeState.PreSqueeze);
		} else {
			setGameState(OrangeState.Completed);
		}
	}

	void setGameState(OrangeState gameState) {
		Debug.Log("CurrentGame State: " + gameState);
		state = gameState;
	}
	
}
