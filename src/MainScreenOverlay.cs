/*
 * Sets up the main screen overlay: Start loads the system language, finds the promotion tile,
 * subscribes this object to its touches and hands the shared connector to ParentsPageManager2.
 * Show brings the overlay's own animation in, either jumped to its end or played, and asks the
 * tile to show itself the same way when the connector allows promotions.
 */
using UnityEngine;

public class MainScreenOverlay : DispatchingMonoBehaviour {
	/// <summary>
	/// Defaults to the test connector, which keeps its settings in static fields.
	/// </summary>
	public static IMainScreenOverlayConnector connector = new TestMainScreenOverlayConnector();
	
	private ScreenPromotionScript2 screen;
    private Transform screenButton;	
	private bool touchScreen;
    private PromotionScene promotionScene;
    private ParentLock parentLock;
	
	private void Start () {
		LanguageManager.Load(Application.systemLanguage);
		
		screen = UnityObjectHelper.FindObjectByType<ScreenPromotionScript2>();
        screenButton = screen.transform;
        screenButton.GetComponent<UnityInputDetectorBehaviour> ().addExternalListener (gameObject);
		
		ParentsPageManager2.connector = connector;
        
        promotionScene = UnityObjectHelper.FindObjectByType<PromotionScene>();
        parentLock = UnityObjectHelper.FindObjectByType<ParentLock>();
	}
	
	public void Show(bool animate) {
		// Looked up again because the promo tile may have destroyed itself; if it has, screen is
		// null and no tile is shown.
		screen = UnityObjectHelper.FindObjectByType<ScreenPromotionScript2>();
		if (!animate) {
			AnimationHelper.SetToPercentage (animation, 1);
			if (connector.GetShowPromotion () && screen != null) {
				screen.ShowScreen ();			
			}
		} else {
			animation.Play();
			if (connector.GetShowPromotion () && screen != null) {
				screen.PlayScreenAnimation ();
			}
		}
	}

    private void OnParentButtonAnimation () {
	}	
}
