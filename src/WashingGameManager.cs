using UnityEngine;

/// <summary>
/// Runs each plate in turn through basin, tap and panda states, then ends the game. plateIndex
/// starts at -1 so the first ChangePlate selects plate 0.
/// </summary>
public class WashingGameManager : MonoBehaviour 
{
    private SoundBehavior soundBehavior;
	private enum WashingGameState{PlaceInBasin = 0, InBasin = 1, MoveUnderTap = 2, GiveToPanda = 3, Completed = 4, WaitForNext = 5};
	
	// Attributes
	private WashingGameState state;
	
	// Prefabs
	private WashingFaucetBehaviour faucet;
	private TakingHandBehaviour pandaHandTaking;
	private WashingPlateBehaviour[] plates;
    private CompletedEffectBehaviour effect;
	
	// Other Attributes
	private int maxNumberOfPlates;
	private int plateIndex = -1;
	
	// Use this for initialization
	void Start () 
    {
        this.soundBehavior = (SoundBehavior)FindObjectOfType(typeof(SoundBehavior));
		// The order from FindObjectsOfType decides which plate comes first.
		this.plates = (WashingPlateBehaviour[])FindObjectsOfType(typeof(WashingPlateBehaviour));
		this.faucet = (WashingFaucetBehaviour)FindObjectOfType(typeof(WashingFaucetBehaviour));
		this.pandaHandTaking = (TakingHandBehaviour)FindObjectOfType(typeof(TakingHandBehaviour));
        this.effect = (CompletedEffectBehaviour)FindObjectOfType(typeof(CompletedEffectBehaviour));
		
        this.maxNumberOfPlates = this.plates.Length;
		
		// First game state
		this.ChangePlate();
	}
	
	// Update is called once per frame
	void Update () 
    {
		// Different states of the game
		switch(this.state)
		{
		case WashingGameState.PlaceInBasin: // Check if the plate has been actually placed in the basin
			if(this.plates[this.plateIndex].InBasin)
			{
				this.setGameState(WashingGameState.InBasin);
			}
			break;
		case WashingGameState.InBasin: // Check if the plate is COMPLETELY inside the basin
			if(this.plates[this.plateIndex].assertPlateCovered())
			{
				this.setGameState(WashingGameState.MoveUnderTap);
                this.faucet.TurnOnWater();
			}
			break;
		case WashingGameState.MoveUnderTap: // Open and close tap, animate soapy water and check if the plate is clean
			this.UsingTheFaucet();
			break;
		case WashingGameState.GiveToPanda: // Check if the plate is in the hand of the panda
            this.CheckIfPlateHasBeenGiven();
			break;
		case WashingGameState.Completed:
            // Completed lasts one frame: the end sequence is scheduled once and the state moves
            // straight to WaitForNext.
            this.Invoke("GoToEndSequence", 3.0f);
            this.effect.startEffect();
            this.setGameState(WashingGameState.WaitForNext);
			break;
        case WashingGameState.WaitForNext:
            break;
		}
	}

    private void GoToEndSequence()
    {
        LoadingScreenBehaviour.nextScene = "main";
        Application.LoadLevelAdditive("loading");
    }

	private void setGameState(WashingGameState gameState)
	{
        Debug.Log("CurrentGame State: " + gameState.ToString());
		this.state = gameState;

        if(this.state == WashingGameState.InBasin)
        {
            this.soundBehavior.playOneShotByType(SoundBehavior.SoundEnum.S028PLATEINBASIN);
        }
    }
	
	private void ChangePlate()
	{
		this.plateIndex++;
		// Every plate is played in turn; the game completes once the index passes the last plate,
		// at once when there is none.
		if(this.plateIndex < this.maxNumberOfPlates)
		{
			this.plates[this.plateIndex].AnimatePandaHand();
			setGameState(WashingGameState.PlaceInBasin);
		}
		else // Completed game
		{
			this.setGameState(WashingGameState.Completed);
		}
	}
	
	// Once the plate is cleaned, the tap will be shut off and the tray will be facing panda
	private void UsingTheFaucet()
	{
		if(this.plates[this.plateIndex].IsClean)
		{
		    this.faucet.TurnOffWater();
			this.pandaHandTaking.showHand();
			this.setGameState(WashingGameState.GiveToPanda);
		}
		else 
		{
            this.faucet.UnderTap(this.plates[this.plateIndex].IsUnderTap);
		}
	}
	
	private void CheckIfPlateHasBeenGiven()
	{
		// The plate counts as given once its x is left of the hand's x plus two thirds of the hand
		// collider's width. For example, a hand at x 4 with width 3 accepts the plate when its x
		// is below 6.
		if(this.plates[this.plateIndex].gameObject.transform.position.x 
                < this.pandaHandTaking.gameObject.transform.position.x 
                + this.pandaHandTaking.gameObject.collider.bounds.size.x / 1.5f)
		{
            this.plates[this.plateIndex].SetToInPandaHand();
			// The plate is parented to the hand, so hideHand's delayed destroy of child 0 removes
			// this plate.
			this.plates[this.plateIndex].gameObject.transform.parent = this.pandaHandTaking.gameObject.transform;
			this.pandaHandTaking.hideHand();
			// The next plate starts in the same frame; the current one is destroyed one second
			// later.
			this.ChangePlate();
		}
	}
}
