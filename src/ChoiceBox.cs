/*
 * Shows one entry of a string list in a text mesh and steps through it, wrapping at both ends,
 * when its left or right child button is touched. Awake creates the listener list, Start wires
 * both child buttons to this object and shows a pending or first choice, and every index change is
 * announced to registered listeners as an OnChoiceBox message.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChoiceBox : MonoBehaviour {
	public List<string> choices;
	private List<GameObject> listeners;
	private UnityInputDetectorBehaviour leftButton;
	private UnityInputDetectorBehaviour rightButton;
	private tk2dTextMesh text;
	private int currentIndex;
	private bool inited;
	/// <summary>
	/// Value passed to SetChoice before Start ran; null means none was requested.
	/// </summary>
	private string choiceOnStart;
	
	/// <summary>
	/// When set, the displayed text is this function's result for the current choice, while
	/// GetChoice still returns the raw choice.
	/// </summary>
	public TranslationFunction translationFunction;
	
	private void Awake () {
		listeners = new List<GameObject>();
	}
	
	private void Start () {
		
		text = transform.Find("text").GetComponent<tk2dTextMesh>();
		leftButton = transform.Find("leftbutton").GetComponent<UnityInputDetectorBehaviour>();
		rightButton = transform.Find("rightbutton").GetComponent<UnityInputDetectorBehaviour>();
		
		leftButton.addExternalListener(gameObject);
		rightButton.addExternalListener(gameObject);
		
		inited = true;
		
		if (choiceOnStart != null){
			SetChoice(choiceOnStart);
		
		}else if (choices.Count>0){
			SetChoice(choices[0]);				
		}
	}
	
	private void Update () {
		
	}
	
	public void addExternalListener(GameObject go) {
		listeners.Add(go);
	}
	
	public void removeExternalListener(GameObject go) {
		listeners.Remove(go);
	}
	
	public string GetChoice () {
		return choices[currentIndex];
	}
	
	/// <summary>
	/// Calls before Start only record the value, the last one winning; afterwards a value not in
	/// choices gives -1 and is ignored, keeping the current index.
	/// </summary>
	public void SetChoice (string val) {
		if (!inited){
			choiceOnStart = val;
			return;
		}
		
		int index = choices.IndexOf(val);
		
		Debug.Log("set choice "+val+" "+index);
		
		if (index>-1) {
			SetIndex(index);
		}
		
	}
	
	/// <summary>
	/// Negative indexes are ignored, and listeners are notified even when the index is unchanged.
	/// </summary>
	public void SetIndex (int newIndex) {
		
		if (newIndex>-1) {
			currentIndex = newIndex;
			if (translationFunction==null)
				text.text = choices[currentIndex];
			else 
				text.text = translationFunction(choices[currentIndex]);
				
			text.Commit();
			
			foreach(GameObject listener in listeners) {
				listener.SendMessage("OnChoiceBox", this);
			}
		}		
	}
	
	public int GetIndex () {
		return currentIndex;
	}
	
	/// <summary>
	/// Right steps forward and left back, wrapping: with three choices, index 2 plus one gives 3
	/// and wraps to 0, and index 0 minus one gives -1 and wraps to 2.
	/// </summary>
	private void OnTouch (UnityInputDetectorTouch touch) {
		int indexChange = 1;
		
		if (touch.source == leftButton) {
			indexChange = -indexChange;
		} 
		
		int newIndex = currentIndex;
		newIndex += indexChange;
		
		Debug.Log("OnTouch "+currentIndex+"=>"+newIndex);
		
		if (newIndex>=choices.Count) {
			newIndex=0;
		} else if (newIndex<0) {
			newIndex = choices.Count-1;
		}
		
		Debug.Log("OnTouch2 "+currentIndex+"=>"+newIndex);
		
		SetIndex(newIndex);
		
	}
}
