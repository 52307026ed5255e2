/*
 * Lazily builds the single PersistentData from the PlayerPrefs key "data" and writes it back on
 * Save.
 */
using UnityEngine;

public class PersistentStorageManager {
	
	private static PersistentData _data;
	
	public static PersistentData data {
		get {
			if(_data == null) {
				
				_data = new PersistentData();
				
				if(PlayerPrefs.HasKey("data")) {
					
					string saveData = PlayerPrefs.GetString("data");
					Debug.Log("from prefs: " + saveData);
					
					// Unreadable saved data is deleted, which leaves the defaults or any values
					// parsed before the failure.
					if(!_data.FromString(saveData)) {
						PlayerPrefs.DeleteKey("data");
					}
					
				}
				
			}
			return _data;
		}
	}
	
	public static void Save() {
		// Reads _data directly, so data must have been read at least once before Save.
		string saveData = _data.ToSaveString();
		Debug.Log("to prefs: " + saveData);
		if(saveData != null) {
			PlayerPrefs.SetString("data", saveData);
		}
	}
}
