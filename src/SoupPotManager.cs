/*
 * Drives the soup pot step as three states checked in LateUpdate. It waits for the pot to report
 * two soup layers, then moves the shelf out and enables the spoon, then waits for the spoon's
 * IsCompleted before reporting completion through isGameCompleted. The state starts at
 * BringOnionAndCorn, the enum's zero value.
 */
using UnityEngine;

public class SoupPotManager : MonoBehaviour 
{
    private enum SoupPotState
    {
        BringOnionAndCorn = 0,
        Stir,
        Completed
    }

    private SoupPotState state;
    private ShelfBehaviour shelf;
    private SoundBehavior soundBehaviour;
    private PotSoupBehaviour soupPot;
    private SoupPotSpoon soupSpoon;
    private WokSmokeBehaviour smoke;

    void Start()
    {
        soupPot = (PotSoupBehaviour) FindObjectOfType(typeof(PotSoupBehaviour));
        soundBehaviour = (SoundBehavior) FindObjectOfType(typeof(SoundBehavior));
        soupSpoon = (SoupPotSpoon) FindObjectOfType(typeof(SoupPotSpoon));
        smoke           =  GetComponentInChildren<WokSmokeBehaviour>();
        smoke.showSmoke();

        shelf = transform.FindChild("Shelf").gameObject.GetComponent<ShelfBehaviour>();
        shelf.moveIn();
    }

    void Update()
    {
    }

    void LateUpdate()
    {
        switch (state)
        {
            case SoupPotState.BringOnionAndCorn:
                CheckIfOnionAndCornHasBeenAdded();
                break;
            case SoupPotState.Stir:
                CheckIfStirringCompleted();
                break;
            case SoupPotState.Completed:
                break;
        }
    }

    void SetGameState(SoupPotState gameState)
    {
        Debug.Log("CurrentGame State: " + gameState.ToString());
        state = gameState;
    }

    public bool isGameCompleted()
    {
        bool hasGameCompleted = false;
        if (state == SoupPotState.Completed)
        {
            hasGameCompleted = true;
        }

        return hasGameCompleted;
    }

    void CheckIfOnionAndCornHasBeenAdded()
    {
        // Only exactly 2 layers advances the state. Enabling the spoon component lets its Update
        // begin stirring.
        if (soupPot.LayerCount == 2)
        {
            shelf.moveOut();
            SetGameState(SoupPotState.Stir);
            soupSpoon.enabled = true;
        }
        
    }

    void CheckIfStirringCompleted()
    {
        if (soupSpoon.IsCompleted)
        {
            SetGameState(SoupPotState.Completed);
        }
    }
}
