/*
 * Switches to the oven view: it enables the child "Oven Camera" and its AudioListener, routes
 * touch input through that camera, and starts the oven with the chosen food.
 */
using UnityEngine;

public class OvenSceneManager : MonoBehaviour {

	private GameObject ovenCamera;
	
	private OvenBehaviour ovenBehaviour;
	
	// Use this for initialization
	void Start () {
		ovenCamera = transform.FindChild("Oven Camera").gameObject;
		ovenBehaviour = (OvenBehaviour) FindObjectOfType(typeof(OvenBehaviour));
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void showOven(OvenBehaviour.OvenFood food){
		setCamera(ovenCamera, true);
		// The food is set before enabling, so the oven's Start, if it has not run yet, sees this
		// food.
		ovenBehaviour.ovenFoodType = food;
		ovenBehaviour.enabled = true;
	}
	
	private void setCamera(GameObject cameraObject, bool cameraEnabled){
		cameraObject.camera.enabled = cameraEnabled;
		cameraObject.GetComponent<AudioListener>().enabled = cameraEnabled;
		if (cameraEnabled) {
			// The input detector is only switched when enabling; disabling leaves its camera
			// unchanged.
			UnityInputDetectorBehaviour.setCamera(cameraObject.camera);
		}
	}
}
