using UnityEngine;

public class OvenFoodSmokeBehaviour : MonoBehaviour {

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Only toggles emission, so particles already emitted stay until they fade.
	/// </summary>
	public void showSmoke(){
		particleEmitter.emit = true;
	}
	
	public void hideSmoke(){
		particleEmitter.emit = false;
	}
}
