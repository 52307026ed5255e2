/*
 * Keeps a list of listener GameObjects and broadcasts named messages to them with SendMessage,
 * dropping destroyed listeners as it goes.
 */
using System.Collections.Generic;
using UnityEngine;

public class DispatchingMonoBehaviour : MonoBehaviour
{
	
	private List<GameObject> listeners = new List<GameObject>();
	
	public void AddEventListener(GameObject go)
	{
		listeners.Add(go);
	}
	
	public void RemoveEventListener(GameObject go)
	{
		listeners.Remove(go);
	}
	
	public void DispatchMessage(string message, object parameter)
	{
		GameObject go;
		// Walking backwards keeps the remaining indices valid after RemoveAt drops a destroyed
		// listener.
		for (int i = listeners.Count-1; i >= 0; i--) {
			go = listeners[i];
			// A destroyed GameObject tests false here.
			if (go) {
				if (parameter != null) {
					go.SendMessage(message, parameter, SendMessageOptions.DontRequireReceiver);
				} else {
					go.SendMessage(message, SendMessageOptions.DontRequireReceiver);
				}
			
			} else {
				listeners.RemoveAt(i);
			}
		}
	}
}
