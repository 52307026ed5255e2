/*
 * Loads localized text snippets from comma-separated Resources files into a static id-to-text
 * table. Each file holds alternating id and text entries. The file for the requested language
 * falls back to English when it is absent, and a shared "languages" file is appended after it.
 * Registered callbacks run after each load, and callers read text through GetSnippet.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LanguageManager {

	private static string languageCode;
	private static Dictionary<string, string> lookup;

	private static List<LanguageLoadCallback> listeners;
	
	private static SystemLanguage currentLanguage;
	
	public static void Load(SystemLanguage language) {
		// Reloading the language already in place is skipped, and listeners are not notified.
		if(lookup != null && currentLanguage == language) {
			return;
		}

		TextAsset textAsset = Resources.Load("Language/" + language.ToString()) as TextAsset;
		
		if(textAsset == null) {
			textAsset = Resources.Load("Language/" + SystemLanguage.English.ToString()) as TextAsset;
		}
		
		List<string> items = new List<string>(textAsset.text.Split(','));
		textAsset = Resources.Load("Language/languages") as TextAsset;
		// These entries come after the language entries, so an id found in both takes the
		// "languages" value.
		items.AddRange(textAsset.text.Split(','));
		

		string tempID = string.Empty;
		bool nextDataIsID = true;
		Dictionary<string, string> tempLookup = new Dictionary<string, string>();
		char[] trimChars = {'\r', '\n'};
		
		// Items alternate id and text: "a,Hi,b,Bye" maps a to Hi and b to Bye. An odd trailing id
		// gets no entry.
		for(int i = 0; i < items.Count; i++){
			if(nextDataIsID){
				tempID = items[i];
				// Only ids are trimmed, which removes line breaks left between records.
				tempID = tempID.Trim(trimChars);
				nextDataIsID = false;
			} else {
				tempLookup[tempID] = items[i];
				Debug.Log("added snippet " + tempID + " == " + items[i]);
				nextDataIsID = true;
			}
		}
		

		// The whole table is swapped in before listeners run, so they read the new text.
		lookup = tempLookup;
		currentLanguage = language;

		if(listeners != null) {
			foreach(LanguageLoadCallback cb in listeners) cb();
		}
	}
	
	private static void TryCreateList() {
		listeners = listeners ?? new List<LanguageLoadCallback>();
	}
	
	public static void AddListener(LanguageLoadCallback cb) {
		
		TryCreateList();
		
		//make sure we add it only once
		RemoveListener(cb);
		listeners.Add(cb);
	}
	
	public static void RemoveListener(LanguageLoadCallback cb) {
		TryCreateList();
		listeners.Remove(cb);
	}
	
	public static string GetSnippet(string id) {
		// An unknown id, or no loaded table, gives an empty string.
		string result = string.Empty;
		
		if(lookup != null && lookup.ContainsKey(id)) {
			result = lookup[id];
			// Commas separate entries in the file, so '|' stands for a comma inside text: "Hi|you"
			// returns "Hi,you".
			result = result.Replace('|', ',');
		}
		
		return result;
	}

	public static SystemLanguage GetLoadedLanguage() {
		return currentLanguage;
	}
}
