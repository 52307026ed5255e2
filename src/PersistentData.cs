/*
 * Holds user settings and converts them to and from an ampersand-joined key=value string, the form
 * that PersistentStorageManager stores.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class PersistentData {
	public bool showPromotion = true;
	public bool showPurchase = true;
	public bool playSound = true;
	public bool playMusic = true;
	
	public SystemLanguage language = SystemLanguage.English;
	
	public string ToSaveString() {
		List<string> entries = new List<string>();
   	entries.Add("showPromotion=" + showPromotion);
   	entries.Add("showPurchase=" + showPurchase);
   	entries.Add("playSound=" + playSound);
   	entries.Add("playMusic=" + playMusic);

   	// For example, the defaults give
   	// "showPromotion=True&showPurchase=True&playSound=True&playMusic=True".
   	return string.Join("&", entries.ToArray());
	}
	
	public bool FromString(string data) {
		
		List<string> list = new List<string>(data.Split('&'));
		
		Dictionary<string, string> dict = new Dictionary<string, string>();
		
		foreach(string pair in list) {
			string[] parts = pair.Split('=');
			// Any entry without exactly one '=' rejects the whole string, and an empty string is
			// rejected the same way.
			if(parts.Length != 2) {
				return false;
			}
			
			// A later duplicate key overwrites an earlier one.
			dict[parts[0]] = parts[1];
		}
		
		try {
			
			foreach(var entry in dict) {
				// Unknown keys are ignored.
				switch(entry.Key) {
				case "showPromotion":
					// bool.Parse throws on anything other than true or false in any case, and the
					// catch then returns false. Fields set before the throw keep their new values.
					showPromotion = bool.Parse(entry.Value);
					break;
				case "showPurchase":
					showPurchase = bool.Parse(entry.Value);
					break;
				case "playSound":
					playSound = bool.Parse(entry.Value);
					break;
				case "playMusic":
					playMusic = bool.Parse(entry.Value);
					break;
				}
			}
			
		} catch(Exception e) {
			Debug.Log("exception while parsing saved data " + e.Message);
			return false;
		}
		return true;
		
	}
}
