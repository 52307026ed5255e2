/*
 * Drives the set-the-table game through its stages. The cloth is picked up, the leftovers are
 * cleared and a table cloth is chosen. Cutlery items are then handed out one at a time until all
 * the needed ones are placed. Update polls the other components each frame to move the state
 * forward, and itemIndex walks the sorted cutlery array. On floor 2 the last two items in that
 * order are never handed out. When the game completes, the effect starts and the main scene loads
 * three seconds later.
 */
using UnityEngine;

public class SetTheTableManager : MonoBehaviour {
	enum TableState
	{
		GiveCloth,
		CleanTable,
		ChooseTableCloth,
		GiveItem,
		HoldingItem,
		PlacedItem,
		Completed,
		WaitinForNext

	};

	/// <summary>
	/// Starts at GiveCloth, the enum's first value.
	/// </summary>
	private TableState state;
	private ClothBehaviour cloth;
	private ShelfBehaviour shelf;
	private MainTableClothBehaviour tableCloth;
	private SetsManager knifeAndForks;
	private CompletedEffectBehaviour effect;
	CutleryBehaviour [] cutlery;
	int itemIndex;

	private int itemsLeftOut = 0;


	void Start () {
		cloth = (ClothBehaviour)FindObjectOfType(typeof(ClothBehaviour));
		shelf = (ShelfBehaviour)FindObjectOfType(typeof(ShelfBehaviour));
		tableCloth = (MainTableClothBehaviour)FindObjectOfType(typeof(MainTableClothBehaviour));
		knifeAndForks = (SetsManager)FindObjectOfType(typeof(SetsManager));
		// FindObjectsOfType gives no fixed order, and itemIndex steps through this array in turn, so
		// the items are put in the order of their shadows under the sets.
		cutlery = (CutleryBehaviour[])FindObjectsOfType(typeof(CutleryBehaviour));
		ShadowCutleryBehaviour[] shadows = knifeAndForks.GetComponentsInChildren<ShadowCutleryBehaviour>();
		// An item with no matching shadow gets index -1 from FindIndex and so sorts before all the
		// others.
		System.Array.Sort(cutlery, (a, b) => System.Array.FindIndex(shadows, s => s.name == "Shadow" + a.name)
			.CompareTo(System.Array.FindIndex(shadows, s => s.name == "Shadow" + b.name)));
		effect = (CompletedEffectBehaviour)FindObjectOfType(typeof(CompletedEffectBehaviour));

		if(DataPersistence.getInstance().getLastFloorIndex() == 2) {
			itemsLeftOut = 2;
		}
	}
	
	void Update () {
		switch(state)
		{
		case TableState.GiveCloth:
			if(cloth.isDragged)
			{
				setGameState( TableState.CleanTable );
			}
			break;
		case TableState.CleanTable:
			// The table counts as clean once GameObject.Find returns no active object named
			// LeftOver.
			if(IsTableClean())
			{
				setGameState( TableState.ChooseTableCloth );
				cloth.FinishedWithCloth();
				shelf.moveIn();
				effect.PlayOnceEffect();
			}
			break;
		case TableState.ChooseTableCloth:
			if(tableCloth.assertIfClothIsDisplayed())
			{
				shelf.moveOut();
				setGameState( TableState.GiveItem );
				knifeAndForks.DisplaySet();
			}
			break;
		// GiveItem lasts one frame: it enables and shows the hand that is the parent of
		// cutlery[itemIndex], then moves to HoldingItem.
		case TableState.GiveItem:
			GiveNextItem();
			break;
		case TableState.HoldingItem:
			if(cutlery[itemIndex].assertIfPlaced())
			{
				setGameState( TableState.PlacedItem );
			}
			break;
		case TableState.PlacedItem:
			CheckToSeeIfMoreNeedsToBePlaced();
			break;
		// Completed lasts a single frame, so the effect and the Invoke run once before the state
		// moves to WaitinForNext.
		case TableState.Completed:
			effect.startEffect();

			Invoke("GoToEndSequence",3.0f);
			
			setGameState( TableState.WaitinForNext );
			
			break;

		case TableState.WaitinForNext:
			break;
		}
	}

	private void GoToEndSequence(){
		LoadingScreenBehaviour.nextScene = "main";
		Application.LoadLevelAdditive("loading");
	}
	private void setGameState(TableState gameState)
	{
		Debug.Log("CurrentGame State: " + gameState.ToString());
		state = gameState;
	}

	//-------
	//Methods invoked in state machine methods
	//-------
	
	private bool IsTableClean()
	{
		if(GameObject.Find("LeftOver") == null){
			return true;
		}
		return false;
	}

	private void GiveNextItem()
	{ 
		if(itemIndex < cutlery.Length - this.itemsLeftOut)
		{
			cutlery[itemIndex].transform.parent.GetComponent<PandaHandBehaviour>().enabled = true;
			cutlery[itemIndex].transform.parent.GetComponent<PandaHandBehaviour>().showHand();
		}
		setGameState( TableState.HoldingItem );
	}


	private void CheckToSeeIfMoreNeedsToBePlaced()
	{
		// With 5 cutlery items on floor 2 the limit is 3, so the items at indexes 0, 1 and 2 are
		// given and the step to 3 completes the game.
		itemIndex++;
		if(itemIndex < cutlery.Length - this.itemsLeftOut)
		{
			setGameState( TableState.GiveItem );
		}
		else
		{
			setGameState( TableState.Completed );
		}
	}
}
