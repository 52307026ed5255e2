/*
 * Forwards each collision and trigger callback this object receives to the registered GameObjects,
 * using SendMessage with the same method name. Other objects can then react to this collider's
 * contacts. Receivers without that method are ignored.
 */
using UnityEngine;
using System.Collections.Generic;

public class ColliderEventListener : MonoBehaviour {

	private List<GameObject> listeners;

	void Awake () {
		listeners = new List<GameObject>();
	}

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void DispatchCollision (string message, Collision c) {
		// Walking the list backward lets entries for destroyed objects, which test false, be
		// removed in place without skipping the next listener.
		for (int i=listeners.Count-1; i>=0; i--) {
			GameObject go = listeners[i];
			if (go) {
				go.SendMessage(message, c, SendMessageOptions.DontRequireReceiver);
			} else {
				listeners.RemoveAt(i);
			}
		}
	}
	
	void DispatchTrigger (string message, Collider c) {
		for (int i=listeners.Count-1; i>=0; i--) {
			GameObject go = listeners[i];
			if (go) {
				go.SendMessage(message, c, SendMessageOptions.DontRequireReceiver);
			} else {
				listeners.RemoveAt(i);
			}
		}
	}

	void OnCollisionEnter (Collision c) {
		DispatchCollision("OnCollisionEnter", c);
	}

	void OnCollisionStay (Collision c) {
		DispatchCollision("OnCollisionStay", c);
	}

	void OnCollisionExit (Collision c) {
		DispatchCollision("OnCollisionExit", c);
	}

	void OnTriggerEnter (Collider c) {
		DispatchTrigger("OnTriggerEnter", c);
	}

	void OnTriggerStay (Collider c) {
		DispatchTrigger("OnTriggerStay", c);
	}

	void OnTriggerExit (Collider c) {
		DispatchTrigger("OnTriggerExit", c);
	}

	/// <summary>
	/// Duplicates are kept, so a GameObject added twice receives each message twice.
	/// RemoveEventListener removes one entry per call.
	/// </summary>
	public void AddEventListener (GameObject go) {
		listeners.Add(go);
	}

	public void RemoveEventListener (GameObject go) {
		listeners.Remove(go);
	}


}
