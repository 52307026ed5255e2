using UnityEngine;

public class AddLockShakerBehaviour : MonoBehaviour {
	
	public GameObject addLock;
	
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	
	/// <summary>
	/// Forwards taps on this area to the lock so the whole region shakes it.
	/// </summary>
	void OnTouchRelease(UnityInputDetectorTouch touch) {
		addLock.GetComponent<AddLockBehaviour>().shakeLock();
    }
}
