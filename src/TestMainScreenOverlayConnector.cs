/*
 * Connector that holds the promotion, sound and music flags in static fields, so every instance
 * shares them; it starts with promotion on, sound on and music off, and opening or closing the
 * parents page does nothing.
 */
using UnityEngine;

public class TestMainScreenOverlayConnector : IMainScreenOverlayConnector {

	private static bool showPromotion=true;
	private static bool sound = true;
	private static bool music = false;
	
	public bool GetShowPromotion() {
		return showPromotion;
	}
	public bool GetSoundEnabled() {
		return sound;
	}
	
	public bool GetMusicEnabled() {
		return music;
	}
	
	public void SetShowPromotion(bool on){
		showPromotion=on;
	}
	public void SetSoundEnabled(bool on){
		sound = on;
	}
	public void SetMusicEnabled(bool on){
		music = on;
	}
	
	public void CloseParentsPage() {
	}
	
	public void OpenParentsPage() {
	}
}
