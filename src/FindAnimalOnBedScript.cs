/*
 * Maps a building floor to the clients sitting on it: floor n (n ≥ 1) covers wards 2(n-1) and
 * 2(n-1)+1, matched against each client's chairId.
 */
using UnityEngine;
using System.Collections.Generic;

public class FindAnimalOnBedScript {

    public FindAnimalOnBedScript() {}

    public static List<RestaurantClientBehaviour> findClientsOnFloor(int floor) {
        if (floor == 0) {
            return new List<RestaurantClientBehaviour>();
        }
        // Floor 3 becomes 2 and then 4, so the wards searched are 4 and 5.
        floor--;
        floor = floor * 2;

        List<RestaurantClientBehaviour> results = new List<RestaurantClientBehaviour> ();
        addAnimalByWard (floor, ref results);
        addAnimalByWard (floor + 1, ref results);

        return results;
    }

	/// <summary>
	/// Every client whose chairId equals wardId shows its satisfied mood.
	/// </summary>
	public static void showSatisfiedOnWard(int wardId){
		RestaurantClientBehaviour[] clients = (RestaurantClientBehaviour[]) Object.FindObjectsOfType (typeof(RestaurantClientBehaviour));
		foreach(RestaurantClientBehaviour client in clients) {
			if(client.chairId == wardId) {
				client.showSatisfiedMood();
			}
		}
	}



    /// <summary>
    /// Each call scans all clients in the scene, so one floor query scans them twice.
    /// </summary>
    private static void addAnimalByWard(int ward, ref List<RestaurantClientBehaviour> ret) {
        RestaurantClientBehaviour[] clients = (RestaurantClientBehaviour[]) Object.FindObjectsOfType (typeof(RestaurantClientBehaviour));

        foreach(RestaurantClientBehaviour client in clients) {
            if(client.chairId == ward) {
                ret.Add(client);
            }
        }
    }
}
