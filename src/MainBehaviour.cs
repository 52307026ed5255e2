/*
 * Runs the main restaurant scene. It collects chairs, sits, bins and tables from its children,
 * listens for touches on bins, tables and animals, and turns a touch release into a minigame
 * start, a save, or a guest's move from a sit to a chair. A self-repeating three-second Invoke
 * brings a new animal by car when the conditions allow. Animal and game types are drawn without
 * repeats from static pools that outlive scene reloads and are refilled when empty. Most changes
 * to guests are followed by a save.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MainBehaviour : MonoBehaviour
{
    /// <summary>
    /// Start sets it to Free. Within this class it changes only when FreeUpdate detects a drag and
    /// switches it to UserFingerDragScene, after which Update does nothing.
    /// </summary>
    public MainGameState state;

    private BuildingScrollingBehaviour buildingScrolling;
    private CarSetBehaviour carSet;

    /// <summary>
    /// Every animal object in the building. Its count against the chairs caps arrivals, and its
    /// client ids keep findClientId unique.
    /// </summary>
    public List<GameObject> allAnimals;

    public AudioClip clickSound;

    /// <summary>
    /// Static, so it survives scene reloads. Holds the game types not yet handed to a guest; one is
    /// removed per new animal, and resetPlayList rebuilds the list once it runs empty.
    /// </summary>
    private static List<RestaurantClientBehaviour.GameType> playList;
    /// <summary>
    /// Static pool of animal types not yet brought in. tryToAddNewAnimal removes each pick and
    /// refills the pool only when it is empty.
    /// </summary>
    private static List<MiniGameAnimalType> animalList;

    /// <summary>
    /// Set by startGame so that later releases do nothing while a minigame loads.
    /// </summary>
    private bool ignoreTouch;

    
    private ChairBehaviour[] allChairs;
    private SitBehaviour[] allSits;
    private TrashBinSetBehaviour trashBinSet;
    private DishBinBehaviour[] allDishBins;
    private TableBehaviour[] tables;

    //for minigame test purposes
    private static string minigameOverride = string.Empty;

    public enum MainGameState
    {
        Splash,
        Option,
        Free,
        UserFingerDragScene,
        InSceneMiniGame,
        DragPatient,
        PlayMiniGame
    }

    /// <summary>
    /// The component lookups run first because registerListenedObjects and firstRunInit use them.
    /// The arrival loop starts here only if the intro has already played in this run.
    /// </summary>
    void Start()
    {
        state = MainGameState.Free;
        buildingScrolling = (BuildingScrollingBehaviour)FindObjectOfType(typeof(BuildingScrollingBehaviour));
        carSet = (CarSetBehaviour)FindObjectOfType(typeof(CarSetBehaviour));
        allChairs = GetComponentsInChildren<ChairBehaviour>();
        allSits = GetComponentsInChildren<SitBehaviour>();
        trashBinSet = GetComponentInChildren<TrashBinSetBehaviour>();
        allDishBins = GetComponentsInChildren<DishBinBehaviour>();
        tables = GetComponentsInChildren<TableBehaviour>();
        // Cleared on every Start, so an override set through setOverrideMinigame lasts only until
        // this scene starts again.
        minigameOverride = string.Empty;

        registerListenedObjects();
        DataPersistence.getInstance().loadData();

        firstRunInit();

        LanguageManager.Load(Application.systemLanguage);

        if(StartAnimationBehaviour.animationPlayed)
        {
            Invoke("tryToAddNewAnimal", 3);
        }
    }

    /// <summary>
    /// Routes touches on the trash bin set, every dish bin and every table to this object, where
    /// OnTouchRelease sorts them by source.
    /// </summary>
    private void registerListenedObjects()
    {
        trashBinSet.GetComponent<UnityInputDetectorBehaviour>().addExternalListener(gameObject);

        foreach (DishBinBehaviour dishBin in allDishBins)
        {
            dishBin.GetComponent<UnityInputDetectorBehaviour>().addExternalListener(gameObject);
        }

        foreach (TableBehaviour table in tables)
        {
            table.GetComponent<UnityInputDetectorBehaviour>().addExternalListener(gameObject);
        }
    }

    public BuildingScrollingBehaviour getBuildingScrolling()
    {
        return buildingScrolling;
    }

    /// <summary>
    /// Static, so this setup runs once per application run rather than on every load of the scene.
    /// </summary>
    private static bool firstRun = true;

    private void firstRunInit()
    {
        if(firstRun)
        {
            firstRun = false;

            buildingScrolling.GoToFloor(0, 2);

            resetPlayList();
            resetAnimalList();
        }
    }

    /// <summary>
    /// Rebuilds the animal pool from every MiniGameAnimalType, minus the types of clients already
    /// in the scene. Unlike resetPlayList, it keeps no minimum.
    /// </summary>
    private void resetAnimalList()
    {
        MiniGameAnimalType[] allAnimalTypes = (MiniGameAnimalType[]) Enum.GetValues(typeof(MiniGameAnimalType));
        animalList = new List<MiniGameAnimalType>(allAnimalTypes);

        RestaurantClientBehaviour[] restaurantClients = (RestaurantClientBehaviour[]) FindObjectsOfType(typeof(RestaurantClientBehaviour));

        foreach (RestaurantClientBehaviour client in restaurantClients)
        {
            if (animalList.Contains(client.animalType))
            {
                animalList.Remove(client.animalType);
            }
        }
    }

    /// <summary>
    /// Rebuilds the game pool from every game type, minus the excluded games and the games that
    /// current guests are already thinking about; one game is always left, so the pool is never
    /// empty even when the guests hold every game.
    /// </summary>
    private void resetPlayList()
    {
        RestaurantClientBehaviour.GameType[] allGameTypes = (RestaurantClientBehaviour.GameType[]) Enum.GetValues(typeof(RestaurantClientBehaviour.GameType));
        playList = new List<RestaurantClientBehaviour.GameType>(allGameTypes);

        removeNotWantedGames();

        RestaurantClientBehaviour[] restaurantClients = (RestaurantClientBehaviour[])FindObjectsOfType(typeof(RestaurantClientBehaviour));

        foreach (RestaurantClientBehaviour client in restaurantClients)
        {
            if (playList.Contains(client.gameType) && playList.Count > 1)
            {
                playList.Remove(client.gameType);
            }
        }
    }

    /// <summary>
    /// Washing is never given to a guest; it starts only from a dish bin release.
    /// </summary>
    private void removeNotWantedGames()
    {
        playList.Remove(RestaurantClientBehaviour.GameType.miniGame07Washing);
    }

    void Update()
    {
        switch (state)
        {
            case MainGameState.Free:
                FreeUpdate();
                break;
            case MainGameState.UserFingerDragScene:
                break;
        }
    }

    private static Vector3 lastPos = new Vector3(-1,-1,-1);

    /// <summary>
    /// The first held frame stores the press position in the static lastPos, where (-1,-1,-1) means
    /// no press. Later frames measure from that point, and a release restores the sentinel. For a
    /// press at (100,200), moving to (120,215) gives a distance of 25, which is not above 25;
    /// moving to (130,200) gives 30 and switches the state.
    /// </summary>
    private void FreeUpdate()
    {
        if (Input.GetMouseButton(0))
        {
            if (Vector3.Distance(lastPos, new Vector3(-1,-1,-1)) < 0.001f)
            {
                lastPos = Input.mousePosition;
                return;
            }

            if (Vector3.Distance(lastPos, Input.mousePosition) > 25)
            {
                state = MainGameState.UserFingerDragScene;
                lastPos = new Vector3(-1, -1, -1);
            }
        }
        else
        {
            lastPos = new Vector3(-1, -1, -1);
        }
    }

    /// <summary>
    /// The suffix is appended to "miniGame" and parsed as a GameType, so "05Soup" selects
    /// miniGame05Soup.
    /// </summary>
    public static void setOverrideMinigame(string minigameSuffix)
    {
        minigameOverride = minigameSuffix;
        Debug.Log("override: " + minigameSuffix);
    }

    private void checkMinigameOverride(RestaurantClientBehaviour touchedRestaurantClient)
    {
        if(minigameOverride.Length > 0)
        {
            touchedRestaurantClient.gameType = (RestaurantClientBehaviour.GameType)Enum.Parse(typeof(RestaurantClientBehaviour.GameType), "miniGame" + minigameOverride);
        }

    }

    /// <summary>
    /// Returns at once while a loading screen instance exists or assertAllowAnimalAction refuses. A
    /// client is tested first; then the trash bin (no action), a dish bin (the washing game) and a
    /// table (save only).
    /// </summary>
    private void OnTouchRelease(UnityInputDetectorTouch touch)
    {
        if (LoadingScreenBehaviour.isInstanceNull() == false)
        {
            return;
        }

        if (assertAllowAnimalAction())
        {
            RestaurantClientBehaviour touchedRestaurantClient = getTouchedRestaurantClient(touch);

            if (touchedRestaurantClient != null)
            {
                doRestaurantClientAction(touchedRestaurantClient);
            }
            else if (touch.source.GetComponent<TrashBinSetBehaviour>() != null)
            {
                //do nothing, its not actual game... 
            }
            else if (touch.source.GetComponent<DishBinBehaviour>() != null)
            {
                startGame(RestaurantClientBehaviour.GameType.miniGame07Washing);
            }
            else if (touch.source.GetComponent<TableBehaviour>() != null)
            {
                DataPersistence.getInstance().saveData();
            }

        }

    }

    /// <summary>
    /// Takes the client from the touch source or else from its parent. The parent case covers
    /// children such as the thinking cloud, which copies the client's listeners. Returns null if
    /// neither has a client.
    /// </summary>
    private RestaurantClientBehaviour getTouchedRestaurantClient(UnityInputDetectorTouch touch)
    {
        RestaurantClientBehaviour touchedRestaurantClient = touch.source.GetComponent<RestaurantClientBehaviour>();
        
        if (touchedRestaurantClient == null)
        {
            touchedRestaurantClient = touch.source.transform.parent.GetComponent<RestaurantClientBehaviour>();
        }

        return touchedRestaurantClient;
    }

    /// <summary>
    /// Every tap plays a click. chairId is tested first, so a client holding both ids goes to its
    /// game; the DataStore copy then supplies the game type. A client on a sit moves only if a
    /// chair is free.
    /// </summary>
    private void doRestaurantClientAction(RestaurantClientBehaviour restaurantClient)
    {
        audio.PlayOneShot(clickSound);
        
        if (restaurantClient.chairId > -1)
        {
            DataPersistence.getInstance().saveData();

            checkMinigameOverride(restaurantClient);

            DataStore.GetInstance().storeData(restaurantClient);
            startGame(DataStore.GetInstance().GameType);
        }
        else if (restaurantClient.sitId > -1)
        {
            List<ChairBehaviour> freeChairs = getFreeChairs();
            
            if (freeChairs.Count > 0)
            {
               
               moveAnimalFromSitToRandomChair(restaurantClient, freeChairs);

            }

        }
    }

    /// <summary>
    /// Refuses while a minigame is starting, a trash piece is being dragged or the building is
    /// being dragged, so drag releases are not read as taps.
    /// </summary>
    private bool assertAllowAnimalAction()
    {
        bool result = true;

        if (this.ignoreTouch)
        {
            result = false;
        }
        else if (TrashPieceBehaviour.isPieceBeingDragged())
        {
            result = false;
        }
        else if (this.buildingScrolling.isDragging())
        {
            result = false;
        }

        return result;
    }

    /// <summary>
    /// The sit is freed and the chair marked taken before the one-second tween, and the collider is
    /// off so the moving animal cannot be tapped. The target places the feet on the chair marker:
    /// marker (3,5) with feet at local (0,-1,0) gives (3,6) at the animal's own z.
    /// </summary>
    private void moveAnimalFromSitToRandomChair(RestaurantClientBehaviour restaurantClient, List<ChairBehaviour> freeChairs)
    {
        makeSitFree(restaurantClient.sitId);
         
        ChairBehaviour targetChair = freeChairs[UnityEngine.Random.Range(0, freeChairs.Count)];

        targetChair.setHasAnimal(true);

        object[] parameters = { restaurantClient, targetChair };

        restaurantClient.GetComponent<BoxCollider>().enabled = false;

        Vector3 chairMarkerPos = targetChair.transform.FindChild("chairMarker").position;
        Vector3 targetPos = new Vector3(chairMarkerPos.x, chairMarkerPos.y, restaurantClient.transform.position.z)
                            - restaurantClient.getFeetPosition();

        iTween.MoveTo(restaurantClient.gameObject,
            iTween.Hash("position", targetPos,
                        "time", 1.0f,
                        "oncomplete", "OnAnimalMoveToChairFromSit",
                        "oncompletetarget", gameObject,
                        "oncompleteparams", parameters));

        GetComponent<BuildingScrollingBehaviour>().GoToFloor(targetChair.floor);
    }

    /// <summary>
    /// Clears the flag of the first sit with this id; the client keeps its own sitId.
    /// </summary>
    private void makeSitFree(int sitId)
    {
        foreach (SitBehaviour sit in allSits)
        {
            if (sit.sitId == sitId)
            {
                sit.hasAnimalOn = false;
                break;
            }
        }
    }

    private List<ChairBehaviour> getFreeChairs()
    {
        List<ChairBehaviour> result = new List<ChairBehaviour>();

        foreach (ChairBehaviour chair in allChairs)
        {
            if (chair.getHasAnimal() == false)
            {
                result.Add(chair);
            }
        }

        return result;
    }

    /// <summary>
    /// iTween.Stop halts every running tween. The enum name, such as miniGame05Soup, is handed to
    /// the loading screen as the next scene.
    /// </summary>
    private void startGame(RestaurantClientBehaviour.GameType gameType)
    {
        ignoreTouch = true;
        iTween.Stop();

        LoadingScreenBehaviour.nextScene = Enum.GetName(typeof(RestaurantClientBehaviour.GameType), gameType);

        Application.LoadLevelAdditive("loading");
    }

    /// <summary>
    /// The parameters are read in the order they were packed. chairId is set before the table copy
    /// is made, so the copy inherits it. The copy replaces the moving object, but it is appended to
    /// allAnimals rather than put in the same slot.
    /// </summary>
    void OnAnimalMoveToChairFromSit(object paramsObject)
    {
        RestaurantClientBehaviour clientFromFloor = (RestaurantClientBehaviour)((object[])paramsObject)[0];
        ChairBehaviour chair = (ChairBehaviour)((object[])paramsObject)[1];

        clientFromFloor.transform.parent = chair.transform;
        clientFromFloor.chairId = chair.chairId;

        // Finds the index of the entry with the moving client's id, so it can be removed once the
        // replacement exists.
        int i = 0;
        foreach (GameObject animal in allAnimals)
        {
            if(animal.GetComponent<RestaurantClientBehaviour>().clientId == clientFromFloor.clientId)
            {
                break;
            }
            i++;
        }

        GameObject animalFromResources = loadAnimalFromResources(clientFromFloor);
        animalFromResources.transform.parent = chair.transform;
        animalFromResources.transform.position = getChairPosition(chair.transform, animalFromResources.transform);
            
        clientFromFloor.transform.parent = null;
        Destroy(clientFromFloor.gameObject);

        allAnimals.RemoveAt(i);
        allAnimals.Add(animalFromResources);

        animalFromResources.GetComponent<UnityInputDetectorBehaviour>().addExternalListener(gameObject);

        DataPersistence.getInstance().saveData();

        animalFromResources.GetComponent<RestaurantClientBehaviour>().playHappySound();
    }

    /// <summary>
    /// Loads the table prefab named after the animal type plus "Table" and copies all five fields
    /// from the given client.
    /// </summary>
    private GameObject loadAnimalFromResources(RestaurantClientBehaviour restaurantClient)
    {
        GameObject animal = (GameObject) Instantiate(Resources.Load("Main/Animals/Table/" + Enum.GetName(typeof(MiniGameAnimalType), restaurantClient.animalType) + "Table"));
        
        RestaurantClientBehaviour behaviour = animal.GetComponent<RestaurantClientBehaviour>();
        behaviour.animalType = restaurantClient.animalType;
        behaviour.gameType = restaurantClient.gameType;
        behaviour.clientId = restaurantClient.clientId;
        behaviour.chairId = restaurantClient.chairId;
        behaviour.sitId = restaurantClient.sitId;

        return animal;
    }

    /// <summary>
    /// The marker position minus the bottomMarker's local offset, with z taken from the marker. For
    /// example, marker (2,4,1) and offset (0,-0.5,0) give (2,4.5,1).
    /// </summary>
    public static Vector3 getChairPosition(Transform chair, Transform animal)
    {
        Transform marker = chair.FindChild("chairMarker");
        Vector3 result = marker.position;

        Vector3 relativeAnchorPos = animal.FindChild("bottomMarker").transform.localPosition;
        result -= relativeAnchorPos;
        result.z = marker.transform.position.z;

        return result;
    }

    private bool assertValidNumberOfAnimals()
    {
        bool result = true;

        int chairsCount = allChairs.Length;
        int animalCount = allAnimals.Count;

        if (animalCount >= chairsCount)
        {
            result = false;
        }

        return result;
    }

    /// <summary>
    /// The free-sit and animal-count checks run only when no animal is waiting and the car set is
    /// ready.
    /// </summary>
    private bool assertAnimalCanBeAdded()
    {
        bool result = false;

        bool prematureAnimalAvailable = assertAnimalIsWaiting();
        
        if (prematureAnimalAvailable == false)
        {
            bool carAvailable = this.carSet.isReady();
            
            if (carAvailable)
            {
                bool validNumberOfAnimals = this.assertValidNumberOfAnimals();
                bool emptySitAvailable = this.assertEmptySit();

                if (emptySitAvailable && validNumberOfAnimals)
                {
                    result = true;
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Moving to a chair clears only the sit's flag, and the client keeps its sitId. So only
    /// animals never placed on a sit count as waiting.
    /// </summary>
    private bool assertAnimalIsWaiting()
    {
        bool result = false;

        foreach (GameObject animal in allAnimals)
        {
            if (animal.GetComponent<RestaurantClientBehaviour>().sitId < 0)
            {
                result = true;
                break;
            }
        }

        return result;
    }

    private bool assertEmptySit()
    {
        bool result = false;

        foreach (var item in allSits)
        {
            if (item.hasAnimalOn == false)
            {
                result = true;
                break;
            }
        }

        return result;
    }

    private void tryResetAnimalList()
    {
        if (animalList.Count == 0)
        {
            resetAnimalList();
        }
    }

    /// <summary>
    /// Re-arms itself before any check, so the loop goes on whether or not an animal comes. The new
    /// animal joins allAnimals with sitId -1, which blocks further arrivals until
    /// putWaitingAnimalToSit seats it.
    /// </summary>
    public void tryToAddNewAnimal()
    {
        Invoke("tryToAddNewAnimal", 3f);

        if (assertAnimalCanBeAdded())
        {
            tryResetAnimalList();
            //chose new animal
            int chosenIndex = UnityEngine.Random.Range(0, animalList.Count);
            MiniGameAnimalType chosenAnimal = animalList[chosenIndex];
            animalList.RemoveAt(chosenIndex);

            GameObject animal = loadAnimalToMainBuilding(chosenAnimal);
            allAnimals.Add(animal);

            bringByCar(animal.GetComponent<RestaurantClientBehaviour>());

            DataPersistence.getInstance().saveData();
        }
    }

    private void bringByCar(RestaurantClientBehaviour restaurantClient)
    {
        carSet.attachPassengerAndCome(restaurantClient);
    }

    /// <summary>
    /// Gives each animal without a sit the first free sit and saves each time. The inner break
    /// moves on to the next animal; an animal that finds no free sit keeps waiting.
    /// </summary>
    public void putWaitingAnimalToSit()
    {
        foreach (GameObject animal in allAnimals)
        {
            RestaurantClientBehaviour restaurantClient = animal.GetComponent<RestaurantClientBehaviour>();
            if (restaurantClient.sitId < 0)
            {
                foreach (SitBehaviour sit in allSits)
                {
                    if (sit.hasAnimalOn == false)
                    {
                        restaurantClient.sitId = sit.sitId;
                        sit.hasAnimalOn = true;

                        restaurantClient.transform.position = sit.transform.position - restaurantClient.getFeetPosition();

                        DataPersistence.getInstance().saveData();

                        restaurantClient.playHungrySound();

                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// The game drawn is removed from playList, and the pool is refilled at once if that emptied
    /// it. The animal's touches are routed to this object.
    /// </summary>
    private GameObject loadAnimalToMainBuilding(MiniGameAnimalType chosenAnimalType)
    {
        GameObject animal = (GameObject)Resources.Load("Main/Animals/Full/" + Enum.GetName(typeof(MiniGameAnimalType), chosenAnimalType) + "FullPrefab");
        animal = (GameObject)Instantiate(animal);
        animal.transform.parent = this.transform.root;
  
        animal.GetComponent<RestaurantClientBehaviour>().animalType = chosenAnimalType;

        int i = Mathf2.BetterRandomInt(0, playList.Count - 1);
        animal.GetComponent<RestaurantClientBehaviour>().gameType = playList[i];
        playList.RemoveAt(i);

        if (playList.Count == 0)
        {
            resetPlayList();
        }

        animal.GetComponent<RestaurantClientBehaviour>().clientId = findClientId();
        animal.GetComponent<UnityInputDetectorBehaviour>().addExternalListener(gameObject);

        return animal;
    }

    /// <summary>
    /// Returns the smallest non-negative id not used in allAnimals: ids 0, 1 and 3 give 2. It runs
    /// before the new animal joins the list.
    /// </summary>
    private int findClientId()
    {
        int result = 0;

        while (true)
        {
            bool fine = true;
            foreach (GameObject animal in allAnimals)
            {
                if (animal.GetComponent<RestaurantClientBehaviour>().clientId == result)
                {
                    fine = false;
                    break;
                }
            }

            if (fine)
            {
                break;
            }
            else
            {
                result++;
            }
        }

        return result;
    }

    /// <summary>
    /// Physics.gravity is global, so leaving the scene resets it to standard downward gravity.
    /// </summary>
    void OnDestroy()
    {
        Physics.gravity = new Vector3(0, -9.81f, 0);
    }

    public static RestaurantClientBehaviour findClientByChairId(int chairId)
    {
        RestaurantClientBehaviour[] allClients = (RestaurantClientBehaviour[]) FindObjectsOfType(typeof(RestaurantClientBehaviour));
        List<RestaurantClientBehaviour> allClientsCollection = new List<RestaurantClientBehaviour>(allClients);

        return allClientsCollection.Find(client => client.chairId == chairId);
    }

    /// <summary>
    /// The order of the result follows the chair array; chairs without a client add nothing.
    /// </summary>
    public static List<RestaurantClientBehaviour> findClientsByFloorId(int floorId)
    {
        List<RestaurantClientBehaviour> result = new List<RestaurantClientBehaviour>();

        ChairBehaviour[] allChairs = (ChairBehaviour[]) FindObjectsOfType(typeof(ChairBehaviour));
        List<ChairBehaviour> allChairsCollection = new List<ChairBehaviour>(allChairs);

        List<ChairBehaviour> filteredChairCollection = allChairsCollection.FindAll(chair => chair.floor == floorId);

        RestaurantClientBehaviour[] allClients = (RestaurantClientBehaviour[])FindObjectsOfType(typeof(RestaurantClientBehaviour));
        List<RestaurantClientBehaviour> allClientsCollection = new List<RestaurantClientBehaviour>(allClients);

        foreach (ChairBehaviour chair in filteredChairCollection)
        {
            var client = allClientsCollection.Find(c => c.chairId == chair.chairId);
            if (client != null)
            {
                result.Add(client);
            }
        }
        
        return result;
    }
}
