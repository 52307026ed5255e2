using System.Collections.Generic;

public class DataStore
{
    public DataStore()
    { }

    /// <summary>
    /// Lazily created single shared instance that lives for the whole run, so values survive scene
    /// changes.
    /// </summary>
    private static DataStore dataStore = null;

    public static DataStore GetInstance()
    {
        if (dataStore == null)
        {
            dataStore = new DataStore();
            dataStore.lastGameIndex = 0;
        }

        return dataStore;
    }

    public int lastGameIndex
    {
        get;
        set;
    }

    public RestaurantClientBehaviour.GameType GameType
    {
        get;
        set;
    }

    public MiniGameAnimalType AnimalType
    {
        get;
        set;
    }

    public int lastClientId
    {
        get;
        set;
    }

    public int lastClientChairId
    {
        get;
        set;
    }

    public YogurtFruitBehaviour.YogurtFruitType fruitType
    {
        get;
        set;
    }

    public List<int> gingerCookieIds
    {
        get;
        set;
    }

    // STORE DATA - after the RestaurantClient animal is touched
    // when the game starts, it only accesses the original data from this object instead of the loaded data
    // so that we dont mess with the original data if the child quits the game 
    public void storeData(RestaurantClientBehaviour restaurantClient)
    {
        AnimalType = restaurantClient.animalType;
        GameType = restaurantClient.gameType;
        lastClientId = restaurantClient.clientId;
        lastClientChairId = restaurantClient.chairId;
    }
}
