/*
 * Gathers the plates and dish bins under this object at start. A drop position is valid when some
 * bin is close enough, and that bin's fill stage advances. It also marks a plate dirty by id and
 * lists the dirty plates.
 */
using System.Collections.Generic;
using UnityEngine;

public class DirtyPlatesGameBehaviour : MonoBehaviour {
	
	private List<DirtyPlateBehaviour> plates;
	private List<DishBinBehaviour> dishBins;
	
	void Start () {
		plates = new List<DirtyPlateBehaviour>(GetComponentsInChildren<DirtyPlateBehaviour>());
		dishBins = new List<DishBinBehaviour>(GetComponentsInChildren<DishBinBehaviour>());
	}
	
	public bool assertProperPlatePosition(Vector2 platePosition) {
		bool validPosition = false;
		foreach (DishBinBehaviour dishBin in dishBins) {
			if (dishBin.assertPositionOverBin(platePosition)) {
				validPosition = true;
				dishBin.increasePlateAmount();
				// The break means one drop fills only the first matching bin, even where bins
				// overlap.
				break;
			}
		}
		return validPosition;
	}
	
	public void setPlateDirty(int plateId) {
		// An unmatched id is ignored, and with duplicate ids only the first plate found is marked.
		DirtyPlateBehaviour plate = plates.Find(obj => obj.plateId == plateId);
		if (plate != null) {
			plate.setDirty(true);
		}
	}
	
	public List<DirtyPlateBehaviour> getDirtyPlates() {
		return plates.FindAll(obj => obj.isDirty());
	}
}
