/*
 * Treats the text typed on its tk2d text mesh as a snippet id. It replaces that text with the
 * localized snippet at start and again after each language load.
 */
using UnityEngine;

public class tk2dLanguageSnippet : MonoBehaviour {
	private tk2dTextMesh text;
	private tk2dMultiFontTextMesh multiText;
	private string snippetID;
	
	// Use this for initialization
	void Start () {

		text = GetComponent<tk2dTextMesh>();
		if(text != null) {
			snippetID = text.text;
		}
		else {
			// Used only when no tk2dTextMesh is attached.
			multiText = GetComponent<tk2dMultiFontTextMesh>();
			snippetID = multiText.text;
		}

		LanguageManager.AddListener(OnLanguageLoad);
		
		OnLanguageLoad();
		
	}
	
	void OnLanguageLoad() {
		if(text != null) {
			text.text = LanguageManager.GetSnippet(snippetID);
			text.Commit();
		} else {
			multiText.text = LanguageManager.GetSnippet(snippetID);
			multiText.Commit();
		}
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnDestroy() {
		// Unregisters so that LanguageManager stops calling back into a destroyed object.
		LanguageManager.RemoveListener(OnLanguageLoad);
	}
}
