/*
 * Runs the parents page: Start sets the promotion, sound and music toggles from the connector,
 * applies the stored sound and music volumes, and docks the home button to the right screen edge.
 * Toggle changes arrive as OnToggleButton messages and are written back, and a touch on the home
 * button asks the connector to close the page.
 */
using UnityEngine;

public class ParentsPageManager2 : DispatchingMonoBehaviour {

	/// <summary>
	/// Assigned in MainScreenOverlay.Start and read in this Start without a null check.
	/// </summary>
	public static IMainScreenOverlayConnector connector;
	
	private OptionToggleButton2 showPurchaseToggle;
	private OptionToggleButton2 showPromotionToggle;
	private OptionToggleButton2 soundToggle;
	private OptionToggleButton2 musicToggle;
	private ChoiceBox choiceBox;
	
	private void Awake () {
		LanguageManager.Load(Application.systemLanguage);
	}
	
	private void Start () {
		LanguageManager.Load(Application.systemLanguage);
		
		// The toggles are set to their stored values before their fields are, so their messages
		// change nothing; the stored sound and music volumes are applied here.
		showPromotionToggle = prepareToggle("promotiontoggle", connector.GetShowPromotion());
		soundToggle = prepareToggle("soundtoggle", connector.GetSoundEnabled());
		musicToggle = prepareToggle("musictoggle", connector.GetMusicEnabled());
		AudioVolumeControl.SetSoundVolume(soundToggle.isOn()?1:0);
		AudioVolumeControl.SetMusicVolume(musicToggle.isOn()?1:0);
		PrepareCloseButton();
	}

	private void PrepareCloseButton () {
		GameObject homeButton = transform.Find("HomeButton").gameObject;		
		// Moves the button right by the world-space gap between its collider's right edge and the
		// screen's right edge; with the edge at 5 and the collider's right side at 4.2, it moves
		// by 0.8.
		float xButtonRight = homeButton.collider.bounds.max.x;
		float xEdgeRight = Camera.mainCamera.ScreenToWorldPoint(
			new Vector3(Camera.mainCamera.GetScreenWidth(), 0, 0)
			).x;
		
		float gap = xEdgeRight - xButtonRight;
		
		homeButton.transform.position += new Vector3(gap,0,0);	
		
		homeButton.GetComponent<UnityInputDetectorBehaviour>().addExternalListener(gameObject);
	}
	
	private void OnTouch (UnityInputDetectorTouch touch) {
		connector.CloseParentsPage();
	}
	
		
	private OptionToggleButton2 prepareToggle(string goName, bool val) {
		OptionToggleButton2 toggle = GameObject.Find(goName).GetComponent<OptionToggleButton2>();
		toggle.addExternalListener(gameObject);
		toggle.toggle(val);
		return toggle;
	}
	
	private void Update () {
		
	}
	
	private void OnToggleButton(OptionToggleButton2 button) {
		
		if (button == showPromotionToggle) {
			// The promotion setting goes straight to persistent storage rather than through the
			// connector.
			PersistentStorageManager.data.showPromotion = button.isOn();
			PersistentStorageManager.Save();
		} else if (button == soundToggle) {
			connector.SetSoundEnabled(button.isOn());
			AudioVolumeControl.SetSoundVolume(button.isOn()?1:0);
		} else if (button == musicToggle) {
			connector.SetMusicEnabled(button.isOn());
			AudioVolumeControl.SetMusicVolume(button.isOn()?1:0);
		}
		
	}
}
