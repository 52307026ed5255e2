/*
 * An on/off switch that flips its state when touched. The "switch" child tweens between its
 * starting local position, which is off, and the "onposition" marker. When the tween completes,
 * the back sprite and the localized On/Off text are updated. Each state change is sent by
 * SendMessage "OnToggleButton" to every registered listener, including this object. The text
 * reloads when the language changes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class OptionToggleButton : MonoBehaviour
{
	private bool on;
	private GameObject toggleGO;
	private Vector3 onPosition;
	private Vector3 offPosition;
	private List<GameObject> listeners;
	private bool active;

	private tk2dSprite buttonBack;
	private tk2dTextMesh buttonText;
	private String buttonTextOn;
	private String buttonTextOff;
	
	void Awake ()
	{
		this.listeners = new List<GameObject>();
	}

	// Use this for initialization
	void Start ()
	{
		this.addExternalListener(this.gameObject);
		
		buttonBack = transform.FindChild("buttonback").GetComponent<tk2dSprite>();
		buttonText = transform.FindChild("text").GetComponent<tk2dTextMesh>();

		toggleGO = transform.Find("switch").gameObject;
		onPosition = transform.Find("onposition").transform.localPosition;
		offPosition = toggleGO.transform.localPosition;
		
		Vector3 pos = offPosition;
		// on is already true here if toggle(true) ran before Start; in that case the switch is
		// placed directly, without a tween.
		if (on) {
			pos = onPosition;	
		}
		toggleGO.transform.localPosition = pos;
								
		active = true;
		
		OnLanguage();
		
		LanguageManager.AddListener(new LanguageLoadCallback(OnLanguage));
	}
	
	void OnLanguage () {
		buttonTextOn = LanguageManager.GetSnippet("on");
		buttonTextOff = LanguageManager.GetSnippet("off");
		
		UpdateButton();
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	private void OnTouch(UnityInputDetectorTouch touch){
		this.toggle(!this.on);
	}
	
	public bool isOn()
	{
		return on;
	}
	
	public void toggle(bool _on)
	{
		// Setting the current state again does nothing and notifies no one.
		if (_on != on) {
			on = _on;
			Vector3 pos = offPosition;
			if (on) {
				pos = onPosition;	
			}
			Hashtable args = new Hashtable();
			args.Add("islocal", true);
			args.Add("time", 0.7f);
			args.Add("position", pos);
			args.Add ("easetype", iTween.EaseType.easeOutCubic);
			// UpdateButton runs when the tween completes, so the sprite and text change after 0.7
			// seconds.
			args.Add("oncomplete", "UpdateButton");
			args.Add("oncompletetarget", gameObject);
			// Before Start, active is false, so only the state and the listeners change; Start
			// then places the switch and OnLanguage updates the look.
			if (active) {
				iTween.MoveTo(toggleGO, args);
			}
				
			foreach(GameObject listener in listeners){
				Debug.Log("dispatching");
				listener.SendMessage("OnToggleButton",this, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
	
	private void UpdateButton(){
		UpdateBack();
		UpdateButtonText();
	}
	
	private void UpdateBack(){
		string spriteName = "button";
		if(on) {
			spriteName += "On";
		} else {
			spriteName += "Off";
		}
		int spriteNumber = buttonBack.GetSpriteIdByName(spriteName);
		buttonBack.SwitchCollectionAndSprite(buttonBack.collection, spriteNumber);
	}
	
	private void UpdateButtonText() {
		
		if(on) {
			buttonText.text = buttonTextOn;
			buttonText.color = Color.white;
		} else {
			buttonText.text = buttonTextOff;
			buttonText.color = Color.gray;
		}
		buttonText.Commit();
	}
	
	public void addExternalListener(GameObject go) {
		listeners.Add(go);
	}
	
	public void removeExternalListener(GameObject go) {
		listeners.Remove(go);
	}
	
	void OnDestroy() {
		// Under C# delegate equality, a new delegate for the same method and target equals the one
		// that was added.
		LanguageManager.RemoveListener(new LanguageLoadCallback(OnLanguage));
	}
}
