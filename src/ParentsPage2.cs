/*
 * Loads the system language and looks up a Loader on wake; AssertLoadingFinished reports true only
 * when no Loader object was found.
 */
using UnityEngine;

public class ParentsPage2 : MonoBehaviour {
	
	private Loader loader;
	private bool animationShowed;
	
	private void Awake() {
		
		LanguageManager.Load(Application.systemLanguage);
		
		loader = (Loader) FindObjectOfType(typeof(Loader));
	}
	
	private void Start() {
		
	}
	
	private void Update() {
		
	}
	
	private bool AssertLoadingFinished() {
		bool result = false;
		
		if (loader == null) {
			result = true;
		}
		
		return result;
	}
}
