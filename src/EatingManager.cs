/*
 * Sets up the eating minigame and runs its flow. Start raises gravity and finds the shared sound,
 * chewing and confetti objects, then spawns the animal and the food or drink chosen from
 * DataStore. Update polls the animal's flags to step through FreedomMode, EatingMode,
 * CompletedMode and WaitingForNext. On the way it fires confetti when eating finishes and a cheer
 * before scheduling the end sequence, which restores normal gravity and opens the sticker book.
 */
using UnityEngine;

public class EatingManager : MonoBehaviour
{

    public GameObject plate;
    public GameObject glass;

    /// <summary>
    /// Static, so the count survives scene changes for the life of the process; it is raised once
    /// per finished meal in GoToEndSequence.
    /// </summary>
    public static int minigamesCompleted = 0;

    enum EatingState
    {
        FreedomMode,
        EatingMode,
        CompletedMode,
        WaitingForNext
    }
    private EatingAnimalBehaviour animalBehaviour;
    private EatingChewingEffectBehaviour chewingAnim;
    private EatingConfettiBehaviour confetti;
    private SoundBehavior soundBehavior;
    private bool isPlayed;

    EatingState state;
    void Start()
    {
        // Stronger than the default -9.81, so dropped dishes fall faster; GoToEndSequence puts the
        // default back.
        Physics.gravity = new Vector3(0.0f, -40.0f, 0.0f);
        soundBehavior = (SoundBehavior)FindObjectOfType(typeof(SoundBehavior));
        // Found before LoadFoodOrDrink runs, because that method tints this effect.
        chewingAnim = (EatingChewingEffectBehaviour)FindObjectOfType(typeof(EatingChewingEffectBehaviour));
        confetti = (EatingConfettiBehaviour)FindObjectOfType(typeof(EatingConfettiBehaviour));

        LoadAnimal();
        LoadFoodOrDrink();
    }

    void Update()
    {
        switch (state)
        {
            case EatingState.FreedomMode:
                if (animalBehaviour.isEating)
                {
                    setGameState(EatingState.EatingMode);
                }
                break;
            case EatingState.EatingMode:
                if (animalBehaviour.isFinishedEating)
                {
                    confetti.PlayConfettiEffect();
                    setGameState(EatingState.CompletedMode);
                }
                break;
            case EatingState.CompletedMode:
                // CompletedMode lasts one frame. The cheer plays only if no clip is playing on
                // that frame, and the 4-second end sequence is scheduled once because the state
                // moves on at once.
                if (!soundBehavior.isAudioPlaying() && !isPlayed)
                {
                    soundBehavior.playOneShotByType(SoundBehavior.SoundEnum.S040ENDSCENECHEER);
                    isPlayed = true;
                }
                Invoke("GoToEndSequence", 4.0f);
                setGameState(EatingState.WaitingForNext);
                break;
            case EatingState.WaitingForNext:
                break;
        }
    }

    /// <summary>
    /// The sticker book opens to add the meal's reward; closing it goes back to main.
    /// </summary>
    void GoToEndSequence()
    {
        minigamesCompleted++;
        Physics.gravity = new Vector3(0.0f, -9.81f, 0.0f);
        BookBehaviour.showBook(true);
    }

    void setGameState(EatingState gameState)
    {
        Debug.Log("CurrentGame State: " + gameState.ToString());
        state = gameState;
    }

    void LoadAnimal()
    {
        MiniGameAnimalType type = DataStore.GetInstance().AnimalType;
        string animalPath = "Main/Eating/Animals/Eating_" + type.ToString();

        GameObject animalGameObject = (GameObject)Resources.Load(animalPath);
        Instantiate(animalGameObject);
        // Takes whichever EatingAnimalBehaviour FindObjectOfType returns, not the instance just
        // created.
        animalBehaviour = (EatingAnimalBehaviour)FindObjectOfType(typeof(EatingAnimalBehaviour));
        animalBehaviour.AttachChewingEffect();
    }

    void LoadFoodOrDrink()
    {
        RestaurantClientBehaviour.GameType gameType = DataStore.GetInstance().GameType;
        bool isFood = true;
        string foodPath = string.Empty;
        Color foodColor;
        switch (gameType)
        {
            case RestaurantClientBehaviour.GameType.miniGame05Soup:
                foodPath = "Soup";
                foodColor = new Color32(255, 208, 29, 255);
                break;
            case RestaurantClientBehaviour.GameType.miniGame06Yogurt:
                // Fallback tint if the fruit type matches none of the cases below; that case also
                // leaves foodPath empty.
                foodColor = Color.magenta;
                switch (DataStore.GetInstance().fruitType)
                {
                    case YogurtFruitBehaviour.YogurtFruitType.Blueberry:
                        foodPath = "Berry";
                        foodColor = new Color32(168, 157, 230, 255);
                        break;
                    case YogurtFruitBehaviour.YogurtFruitType.Kiwi:
                        foodPath = "Kiwi";
                        foodColor = new Color32(200, 217, 100, 255);
                        break;
                    case YogurtFruitBehaviour.YogurtFruitType.Strawberry:
                        foodPath = "Strawberry";
                        foodColor = new Color32(247, 173, 157, 255);
                        break;
                }
                // Yogurt loads with the Drinking_ prefix, e.g. Kiwi gives
                // Main/Eating/FoodAndDrink/Drinking_Kiwi.
                isFood = false;
                break;
		case RestaurantClientBehaviour.GameType.miniGame08ScrambleEgg:
				foodColor = new Color32(255, 208, 29, 255);
				foodPath = "Egg";
				break;
            // Any other game type gets toast.
            default:
                foodPath = "Toast";
                foodColor = new Color32(57, 23, 17, 255);
                break;
        }
        string path = string.Empty;
        if (isFood)
        {
            path = "Main/Eating/FoodAndDrink/Eating_" + foodPath;
        }
        else
        {
            path = "Main/Eating/FoodAndDrink/Drinking_" + foodPath;
        }
        Debug.Log("PATH: " + path);
        GameObject foodAndDrink = (GameObject)Resources.Load(path);
        foodAndDrink = (GameObject)Instantiate(foodAndDrink);

        // Soup loads as Eating_Soup but, like yogurt, goes into the glass; toast and egg go on the
        // plate.
        if (isFood && foodPath != "Soup")
        {
            GameObject plateObject = (GameObject)Instantiate(plate);
            foodAndDrink.transform.parent = plateObject.transform;
        }
        else
        {
            GameObject glassObject = (GameObject)Instantiate(glass);
            foodAndDrink.transform.parent = glassObject.transform;
        }
        chewingAnim.SetupColor(foodColor);
    }
}
