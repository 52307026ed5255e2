/*
 * An on/off switch that slides its switch child between two local positions with an iTween move
 * and labels it with localized on and off texts. Touches flip the state through toggle, which
 * sends an OnToggleButton message to every registered listener, this object included; OnLanguage
 * refreshes the labels whenever the language reloads.
 */
using UnityEngine;
using System.Collections.Generic;

public class OptionToggleButton2 : MonoBehaviour {
	private bool on;
	
	private GameObject toggleGO;
	
	private Vector3 onPosition;
	private Vector3 offPosition;
	
	private List<GameObject> listeners;
	
	private bool active;
	
	private tk2dTextMesh buttonText;
	private string buttonTextOn;
	private string buttonTextOff;
	
	private void Awake () {
		listeners = new List<GameObject>();
	}
	
	private void Start () {
		addExternalListener(gameObject);
		
		buttonText = transform.FindChild("switch/text").GetComponent<tk2dTextMesh>();
		
		toggleGO = transform.Find("switch").gameObject;
		
		onPosition = transform.Find("onposition").transform.localPosition;
		// The switch's scene position is taken as the off position, so the scene must place it
		// there; calls to toggle before Start only change the state, and this block moves the
		// switch to match it.
		offPosition = toggleGO.transform.localPosition;
		
		Vector3 pos = offPosition;
		if (on) {
			pos = onPosition;
		}
		toggleGO.transform.localPosition = pos;
		
		// Until this is set, toggle skips the label update and the tween, since buttonText and the
		// positions have not been read yet.
		active = true;
		
		OnLanguage();
		
		LanguageManager.AddListener(new LanguageLoadCallback(OnLanguage));
	}
	
	private void OnLanguage() {
		buttonTextOn = LanguageManager.GetSnippet("on");
		buttonTextOff = LanguageManager.GetSnippet("off");
		
		UpdateTextsBeforeTween();
		UpdateTextsAfterTween();
	}	
	
	private void Update () {
	
	}
	
	private void OnTouch (UnityInputDetectorTouch touch) {
		toggle(!on);
	}
	
	public bool isOn () {
		return on;
	}
	
	public void toggle (bool _on) {
		
		// Setting the current value again does nothing, so no message is sent.
		if (_on!=on) {
			on = _on;
			
			Vector3 pos = offPosition;
			
			if (on) {
				pos = onPosition;
			}
			
			object[] iTweenArgs = new object[]{"islocal", true, "time", 0.7f, "position", pos, 
				"easetype", iTween.EaseType.easeOutCubic,
				"oncomplete", "UpdateTextsAfterTween", "oncompletetarget", gameObject};		
			
			if (active) {
				UpdateTextsBeforeTween();
				iTween.MoveTo(toggleGO, iTween.Hash(iTweenArgs));
			}
			
			foreach(GameObject listener in listeners) {
				Debug.Log("dispatching");
				listener.SendMessage("OnToggleButton", this, SendMessageOptions.DontRequireReceiver);
			}
		}		
	}
	
	private void UpdateTextsBeforeTween() {
		if (on) {
			buttonText.text = buttonTextOn;	
		} else {
			buttonText.text = buttonTextOff;	
		}
		
		buttonText.Commit();
	}
	
	private void UpdateTextsAfterTween() {
	}
	
	public void addExternalListener(GameObject go) {
		listeners.Add(go);
	}
	
	public void removeExternalListener(GameObject go) {
		listeners.Remove(go);
	}
	
	private void OnDestroy() {
		LanguageManager.RemoveListener(new LanguageLoadCallback(OnLanguage));
	}
}
