/*
 * Saves the restaurant scene to gameData.xml in the app's persistent data folder and rebuilds the
 * scene from it. saveData writes a GameData root with five sections in a fixed order: statistics,
 * seated animals, animals in chairs, last floor and dirty plates. Every reader finds a section by
 * its child position, not by its name, so that order must not change. loadData first destroys the
 * animals already in the scene, then loads animals, plates and the floor from the file.
 * miniGameUpdate edits the saved file in place after a mini-game, using the client and chair ids
 * that DataStore recorded when the client was chosen.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using System.IO;

public class DataPersistence {

    //SaveData
    private const string gameDataStr = "GameData";
    private const string userStatisticsStr = "UserStatistics";
    private const string stickerStr = "Stickers";
    private const string onSitStr = "onSit";
    private const string inChairStr = "inChair";
    private const string lastFloorStr = "lastFloorIndex";
    private const string trashStr = "trash";
    private const string dirtyPlatesStr = "dirtyPlates";

    /// <summary>
    /// Both scene objects are looked up once, when the instance is built, and are used by every
    /// save and load call on that instance.
    /// </summary>
    private MainBehaviour mainBehaviour;
    private DirtyPlatesGameBehaviour dirtyPlatesGame;

    private DataPersistence(){
        mainBehaviour = (MainBehaviour) GameObject.FindObjectOfType(typeof(MainBehaviour));
        dirtyPlatesGame = (DirtyPlatesGameBehaviour) GameObject.FindObjectOfType(typeof(DirtyPlatesGameBehaviour));
    }

    /// <summary>
    /// Each call builds a new instance, so the scene lookups reflect whatever scene is loaded at
    /// the moment of the call.
    /// </summary>
    public static DataPersistence getInstance(){
        return new DataPersistence();
    }

	public void miniGameUpdate( bool miniGameIsFinished ){
		if ( assertXmlDocumentExists() ){
			XmlDocument xmlDocument = loadXmlDocument();
			// The guest is removed before the plate is added, and both edits go into the same
			// document before the single save; an unfinished mini-game keeps the guest and leaves
			// no plate.
			cleanupAnimalsInformation(xmlDocument, miniGameIsFinished);
            if(miniGameIsFinished){
                updateDirtyPlates(xmlDocument);
            }
			
			saveXmlDocument(xmlDocument);
		}
	}

    /// <summary>
    /// Records a dirty plate for the chair of the last served client, so the plate id used here is
    /// that chair id. It adds at most one Plate per id: if chair 3 already has a Plate with id 3,
    /// nothing is appended.
    /// </summary>
    private void updateDirtyPlates(XmlDocument xmlDocument){

        int lastChairId = DataStore.GetInstance ().lastClientChairId;

        // Index 4 is the dirtyPlates section, because it is the fifth element appended to the root
        // in saveData.
        XmlNode dirtyPlatesNode = xmlDocument.FirstChild.ChildNodes[4];
        
        bool exists = false;
        foreach(XmlElement dirtyPlateNode in dirtyPlatesNode.ChildNodes) {
            string index = dirtyPlateNode.Attributes["id"].Value;
            // Each id attribute must parse as an int, or int.Parse throws and the file is not
            // saved.
            if(int.Parse (index) == lastChairId)
            {
                exists = true;
                break;
            }
        }

        if (!exists) 
        {
            XmlElement plateElement = xmlDocument.CreateElement("Plate");
            plateElement.SetAttribute ("id", lastChairId.ToString ());
            dirtyPlatesNode.AppendChild (plateElement);
        }
    }

    /// <summary>
    /// Writes one Plate element per plate returned by the dirty plates game, taking the id from its
    /// plateId. loadDirtyPlatesInformation later passes these same ids to setPlateDirty.
    /// </summary>
    private void saveDirtyPlatesInformation(XmlDocument xmlDocument, XmlElement elementDirtyPlates) {
        List<DirtyPlateBehaviour> dirtyPlates = dirtyPlatesGame.getDirtyPlates();

        foreach(DirtyPlateBehaviour plate in dirtyPlates) {
            XmlElement plateElement = xmlDocument.CreateElement("Plate");
            plateElement.SetAttribute ("id", plate.plateId.ToString());
            elementDirtyPlates.AppendChild (plateElement);
        }
    }

	/// <summary>
	/// Builds a new document from the live scene and overwrites the file, so anything saved earlier
	/// is replaced and not merged.
	/// </summary>
	public void saveData(){
		XmlDocument xmlDocument = new XmlDocument();
					
		XmlElement elementRoot = xmlDocument.CreateElement (gameDataStr);		
		XmlElement elementUserStatistics = xmlDocument.CreateElement(userStatisticsStr);
        XmlElement elementAnimalOnSit = xmlDocument.CreateElement(onSitStr);
        XmlElement elementAnimalInChair = xmlDocument.CreateElement(inChairStr);
        XmlElement elementLastFloor = xmlDocument.CreateElement(lastFloorStr);
        XmlElement elementDirtyPlates = xmlDocument.CreateElement(dirtyPlatesStr);
		
		//Hierarchy
		elementRoot.AppendChild (elementUserStatistics);
        // This append order fixes the child positions that the loaders read: 1 is onSit, 2 is
        // inChair, 3 is lastFloorIndex and 4 is dirtyPlates.
        elementRoot.AppendChild (elementAnimalOnSit);
        elementRoot.AppendChild (elementAnimalInChair);
        elementRoot.AppendChild (elementLastFloor);
        elementRoot.AppendChild (elementDirtyPlates);

        elementUserStatistics.SetAttribute("what_what", "no_no");

		// The floor is stored as its ToString text in a floor attribute; loadData and
		// getLastFloorIndex parse it back with int.Parse.
		elementLastFloor.SetAttribute ("floor", mainBehaviour.getBuildingScrolling ().getCurrentFloor ().ToString());

		//Animals
        appendAnimalsInformation(xmlDocument, elementAnimalOnSit, elementAnimalInChair);

        //DirtyPlates
        saveDirtyPlatesInformation(xmlDocument, elementDirtyPlates);

		// The root is attached after all its children are filled, and it is the node the readers
		// reach through FirstChild.
		xmlDocument.AppendChild (elementRoot);
					
		//Save Game
		saveXmlDocument(xmlDocument);
	}

    /// <summary>
    /// Marks each saved plate id as dirty in the plates game. An empty dirtyPlates section leaves
    /// every plate as it is.
    /// </summary>
    private void loadDirtyPlatesInformation(XmlDocument xmlDocument) {
        XmlNode dirtyPlatesNode = xmlDocument.FirstChild.ChildNodes[4];

        foreach(XmlElement plateNode in dirtyPlatesNode.ChildNodes) {
            string index = plateNode.Attributes["id"].Value;
            dirtyPlatesGame.setPlateDirty(int.Parse (index));
        }
    }

	/// <summary>
	/// Cleanup runs before the file check, so with no saved file the scene ends up with no animals
	/// and no floor change.
	/// </summary>
	public void loadData(){
		//Clean up previous animals
        cleanUpExistingAnimals();

		if(assertXmlDocumentExists()){
			XmlDocument xmlDocument = loadXmlDocument();

            //Animals   
            loadAnimalsOnSitInformation(xmlDocument); 
            loadAnimalsInChairInformation(xmlDocument);

            //DirtyPlates
            loadDirtyPlatesInformation(xmlDocument);

            //Basic registration for virtual pet (to use the detection of the animals)
            foreach(GameObject obj in mainBehaviour.allAnimals){
                // Every animal in the list, not only the ones loaded here, gets the main object
                // added as an external listener on its input detector.
                obj.GetComponent<UnityInputDetectorBehaviour>().addExternalListener(mainBehaviour.gameObject);
            }
			
			//Scroll to last floorIndex
			string floorIndexValue = xmlDocument.FirstChild.ChildNodes[3].Attributes["floor"].Value;
			// Scrolling runs last, after all animals have been placed.
			int floor = int.Parse(floorIndexValue); 
			mainBehaviour.getBuildingScrolling().GoToFloor(floor);
        }
	}

    /// <summary>
    /// Returns 0 when there is no saved file; otherwise returns the stored floor and loads nothing
    /// into the scene.
    /// </summary>
    public int getLastFloorIndex(){
        int floor = 0;
        if(assertXmlDocumentExists()){
			XmlDocument xmlDocument = loadXmlDocument();
			string floorIndexValue = xmlDocument.FirstChild.ChildNodes[3].Attributes["floor"].Value;
			floor = int.Parse(floorIndexValue);           
        }
        return floor;
    }

    /// <summary>
    /// Finds the first inChair entry whose clientId equals the last client picked. It removes that
    /// entry only when the mini-game finished; otherwise the loop changes nothing.
    /// </summary>
    private void cleanupAnimalsInformation(XmlDocument xmlDocument, bool miniGameIsFinished){

        int lastClientId = DataStore.GetInstance ().lastClientId;

        XmlNode miniGameAnimalNode = xmlDocument.FirstChild.ChildNodes[2];
        
        foreach(XmlElement animalNode in miniGameAnimalNode.ChildNodes) {
            string clientId = animalNode.Attributes["clientId"].Value;
            if(int.Parse (clientId) == lastClientId)
            {
                if(miniGameIsFinished) {
                    miniGameAnimalNode.RemoveChild (animalNode);
                }
                // The loop stops right after RemoveChild, so enumeration never continues over the
                // child list it has just changed.
                break;
            }
        }
    }

    #region Xml Handling stuff
	/// <summary>
	/// Only checks that the file exists; a file that exists but is malformed still makes
	/// loadXmlDocument throw.
	/// </summary>
	private bool assertXmlDocumentExists(){
		bool exists = false;
		string filePath = Path.Combine(Application.persistentDataPath, "gameData.xml");
		if(File.Exists(filePath)){
			exists = true;
		}		
		return exists;
	}

	private XmlDocument loadXmlDocument(){
		XmlDocument xmlDocument = new XmlDocument ();
		// With no resolver, Load does not fetch external resources such as DTDs that the file
		// refers to.
		xmlDocument.XmlResolver = null;
		xmlDocument.Load (Path.Combine(Application.persistentDataPath, "gameData.xml"));
		return xmlDocument;
	}

	/// <summary>
	/// Writes to the same path that the check and load use, replacing the whole file.
	/// </summary>
	private void saveXmlDocument(XmlDocument xmlDocument){
		string filePath = Path.Combine(Application.persistentDataPath, "gameData.xml");
		xmlDocument.Save(filePath);
	}
    #endregion



    #region Animals
    //Here we save all animals and their respective states
    private void appendAnimalsInformation(XmlDocument xmlDocument, XmlElement elementAnimalOnSit, XmlElement elementAnimalInChair){
        List<GameObject> allAnimals = mainBehaviour.allAnimals;
        // The loop index becomes part of the element name, so a name records list position only
        // and is not read back by the loaders.
        for(int i = 0; i < allAnimals.Count; i++){
            RestaurantClientBehaviour restaurantClient = allAnimals[i].GetComponent<RestaurantClientBehaviour>();
            XmlElement animalElement = createElementForAnimal(xmlDocument , i, restaurantClient);

            //We acutally have to check, whether the animal is on a sit OR a chair (on sit chairId is -1)
            if(restaurantClient.chairId < 0){
                // Animals are saved into one of two sections or not at all. chairId -1 with sitId
                // 3 goes to onSit, chairId 2 goes to inChair, and chairId -1 with sitId 0 is
                // dropped from the save.
                if(restaurantClient.sitId > 0){
                    elementAnimalOnSit.AppendChild(animalElement);
                }
            }else{
                elementAnimalInChair.AppendChild(animalElement);
            }
        }
    }

    /// <summary>
    /// Enum values are written by name with Enum.GetName, so the loaders can turn them back with
    /// Enum.Parse.
    /// </summary>
    private XmlElement createElementForAnimal(XmlDocument xmlDocument, int index, RestaurantClientBehaviour restaurantClient){
        //Get all the attributes as strings for storing them inside our xml document
        string elementIndex = index.ToString();
        string animalType = System.Enum.GetName(typeof(MiniGameAnimalType), restaurantClient.animalType);
        string gameType = System.Enum.GetName(typeof(RestaurantClientBehaviour.GameType), restaurantClient.gameType);
        string clientId = restaurantClient.clientId.ToString();
        string sitId = restaurantClient.sitId.ToString();
        string chairId = restaurantClient.chairId.ToString();

        //Add to xml
        XmlElement animalElement = xmlDocument.CreateElement("Animal" + elementIndex);
        animalElement.SetAttribute("type", animalType);
        animalElement.SetAttribute("gameType", gameType);
        animalElement.SetAttribute("clientId", clientId);
        animalElement.SetAttribute("sitId", sitId);
        animalElement.SetAttribute("chairId", chairId);

        //return xml element
        return animalElement;
    }

    //As we load the whole process with OnAwake, we need a clean base to build upon
    private void cleanUpExistingAnimals(){
        // Destroy takes effect later in the frame, but the list is emptied at once, so loaders
        // append to an empty list.
        foreach(GameObject obj in mainBehaviour.allAnimals){
            GameObject.Destroy(obj);
        }
        mainBehaviour.allAnimals.RemoveRange(0, mainBehaviour.allAnimals.Count);
    }

    /// <summary>
    /// Creates a full-body animal for each onSit entry and places it on the sit whose id matches
    /// its own.
    /// </summary>
    private void loadAnimalsOnSitInformation(XmlDocument xmlDocument){
        XmlNode onSitNode = xmlDocument.FirstChild.ChildNodes[1];

        SitBehaviour[] allSits = (SitBehaviour[])GameObject.FindObjectsOfType(typeof(SitBehaviour));

        foreach(XmlElement animalNode in onSitNode.ChildNodes) {

            //Load Full Prefab
            GameObject newChar = (GameObject) Resources.Load("Main/Animals/Full/" + animalNode.Attributes["type"].Value +"FullPrefab");
			// A type attribute T loads the prefab at Main/Animals/Full/TFullPrefab; a missing
			// prefab makes the Instantiate cast fail.
			newChar = (GameObject) GameObject.Instantiate(newChar);
			newChar.transform.parent = mainBehaviour.transform.root;

            
            //Init
            RestaurantClientBehaviour restaurantClient = newChar.GetComponent<RestaurantClientBehaviour>();

            // chairId is not read for seated animals, so it keeps the prefab's value.
            restaurantClient.clientId = int.Parse(animalNode.Attributes["clientId"].Value);
            restaurantClient.sitId = int.Parse(animalNode.Attributes["sitId"].Value);
            restaurantClient.animalType = (MiniGameAnimalType) System.Enum.Parse(typeof(MiniGameAnimalType), animalNode.Attributes["type"].Value);
            restaurantClient.gameType = (RestaurantClientBehaviour.GameType) System.Enum.Parse(typeof(RestaurantClientBehaviour.GameType), animalNode.Attributes["gameType"].Value);

            //Place position (according to the sit)
            setAnimalToSit(restaurantClient, allSits);
            
            mainBehaviour.allAnimals.Add(newChar);
        }
    }

    /// <summary>
    /// Animals with a sitId of 0 or less, or with no matching sit, stay where the prefab was
    /// spawned.
    /// </summary>
    private void setAnimalToSit(RestaurantClientBehaviour restaurantClient, SitBehaviour[] allSits){
        if(restaurantClient.sitId > 0){
            foreach(SitBehaviour sit in allSits){
                if(sit.sitId == restaurantClient.sitId){
                    //We need to update the position according to the feet (of the animal!!)
                    restaurantClient.transform.position = sit.transform.position - restaurantClient.getFeetPosition();
                    // The sit is flagged as taken only when an animal is actually placed on it.
                    sit.hasAnimalOn = true;
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Creates a table animal for each inChair entry from the Main/Animals/Table/TTable prefab and
    /// seats it in its chair.
    /// </summary>
    private void loadAnimalsInChairInformation(XmlDocument xmlDocument){
        XmlNode miniGameAnimalNode = xmlDocument.FirstChild.ChildNodes[2];
        
        ChairBehaviour[] allChairs = (ChairBehaviour[])GameObject.FindObjectsOfType(typeof(ChairBehaviour));
        
        foreach(XmlElement animalNode in miniGameAnimalNode.ChildNodes) {
            
            //Load Table Prefab
            GameObject newChar = (GameObject) Resources.Load("Main/Animals/Table/" + animalNode.Attributes["type"].Value +"Table");
			newChar = (GameObject) GameObject.Instantiate(newChar);
			newChar.transform.parent = mainBehaviour.transform.root;
            
            //Init
            RestaurantClientBehaviour restaurantClient = newChar.GetComponent<RestaurantClientBehaviour>();
            
            restaurantClient.clientId = int.Parse(animalNode.Attributes["clientId"].Value);
            restaurantClient.sitId = int.Parse(animalNode.Attributes["sitId"].Value);
            restaurantClient.chairId = int.Parse(animalNode.Attributes["chairId"].Value);
            restaurantClient.gameType = (RestaurantClientBehaviour.GameType) System.Enum.Parse(typeof(RestaurantClientBehaviour.GameType), animalNode.Attributes["gameType"].Value);
            restaurantClient.animalType = (MiniGameAnimalType) System.Enum.Parse(typeof(MiniGameAnimalType), animalNode.Attributes["type"].Value);

            // All five attributes are set before placing, because putAnimalInChair matches on
            // chairId.
            putAnimalInChair(restaurantClient, allChairs);
            
            mainBehaviour.allAnimals.Add(newChar);
        }
    }

    /// <summary>
    /// Uses the first chair with a matching chairId; with no match the animal keeps its spawn
    /// position and has no chair parent.
    /// </summary>
    private void putAnimalInChair(RestaurantClientBehaviour restaurantClient, ChairBehaviour[] allChairs){
        foreach(ChairBehaviour chair in allChairs){
            if(chair.chairId == restaurantClient.chairId){
                Vector3 newPosition = MainBehaviour.getChairPosition(chair.transform, restaurantClient.transform);
                restaurantClient.transform.position = newPosition;
                // Parenting comes after positioning, so the animal moves with the chair from then
                // on.
                restaurantClient.transform.parent = chair.transform;
                chair.setHasAnimal(true);
                break;
            }
        }
    }
    #endregion
}
