/*
 * Loads the language data for the device's system language when the object wakes.
 */
using UnityEngine;

public class FullVersionPage : MonoBehaviour {
	void Awake () {

		LanguageManager.Load(Application.systemLanguage);

    }
}
