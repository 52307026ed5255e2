using UnityEngine;

public class WokSmokeBehaviour : MonoBehaviour {
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	/// <summary>
	/// Toggles continuous emission of the attached particle emitter.
	/// </summary>
	public void showSmoke() {
		particleEmitter.emit = true;
	}
	
	public void hideSmoke() {
		particleEmitter.emit = false;	
	}
}
