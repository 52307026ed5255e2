/*
 * Runs a three-round game. Each round slides in a randomly chosen, unused cookie and the details
 * set with the same index, then waits until that set reports empty. The cookie is then sent into
 * the box and the set is destroyed. LateUpdate alternates bring and complete states, and
 * currentCookieNumber carries the chosen index between them. After the third cookie a completion
 * effect plays. Three seconds later the ids of the visible box cookies are stored and the eating
 * scene loads.
 */
using UnityEngine;
using System.Collections;

public class GingerCookieMiniGameBehaviour : MonoBehaviour {

	//--
	//subclasses
	//--
	private enum GingerCookieGameState {
		/// <summary>
		/// States run in declaration order; state starts at the enum's first value, BringCookie1,
		/// so the first round begins on the first LateUpdate.
		/// </summary>
		BringCookie1,
		CompleteCookie1, 
		BringCookie2,
		CompleteCookie2, 
		BringCookie3,
		CompleteCookie3,
		CompletedState
	}

	//--
	//attributes
	//--
	//configurable attributes
	public GameObject [] gingerCookies;
	/// <summary>
	/// Indexed in parallel with gingerCookies: the same index selects a cookie and its details set.
	/// </summary>
	public GameObject [] detailsSets;

	//cached attributes
	private SoundBehavior soundBehavior;
	private GingerCookieGameState state;

	private Vector3 gingerCookiePosition;
	private Vector3 detailsSetPosition;
	private BoxBehaviour box;
	private CompletedEffectBehaviour completedEffect;
	private GingerCookieBordersBehaviour borders;

	//state transition
	private ArrayList chosenCookieNumbers = new ArrayList();
	private int currentCookieNumber;

	// Use this for initialization
	void Start () {
		soundBehavior = GetComponentInChildren<SoundBehavior>();
		gingerCookiePosition = transform.FindChild("GingerCookiePosition").position;
		detailsSetPosition = transform.FindChild("DetailsSetPosition").position;
		box = GetComponentInChildren<BoxBehaviour>();
		borders = GetComponentInChildren<GingerCookieBordersBehaviour>();
		completedEffect = GetComponentInChildren<CompletedEffectBehaviour>();
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Each Bring state lasts one frame and moves straight to its Complete state, while Complete
	/// states poll every frame until the set is empty; CompletedState has no branch, so nothing
	/// further happens here.
	/// </summary>
	void LateUpdate() {
		if(state == GingerCookieGameState.BringCookie1) {
			currentCookieNumber = chooseRandomCookieNumber();
			bringCookieWithDetails(currentCookieNumber);

			state = GingerCookieGameState.CompleteCookie1;
		}
		else if( state == GingerCookieGameState.CompleteCookie1) {
			bool isGingerCookieComplete = assertDetailSetIsEmpty(currentCookieNumber);
			if(isGingerCookieComplete) {
				removeCookieWithDetails(currentCookieNumber);
				state = GingerCookieGameState.BringCookie2;
			}
		}
		else if( state == GingerCookieGameState.BringCookie2){
			currentCookieNumber = chooseRandomCookieNumber();
			bringCookieWithDetails(currentCookieNumber);
			
			state = GingerCookieGameState.CompleteCookie2;
		}
		else if( state == GingerCookieGameState.CompleteCookie2) {
			bool isGingerCookieComplete = assertDetailSetIsEmpty(currentCookieNumber);
			if(isGingerCookieComplete) {
				removeCookieWithDetails(currentCookieNumber);
				state = GingerCookieGameState.BringCookie3;
			}

		}
		else if( state == GingerCookieGameState.BringCookie3){
			currentCookieNumber = chooseRandomCookieNumber();
			bringCookieWithDetails(currentCookieNumber);
			
			state = GingerCookieGameState.CompleteCookie3;
		}
		else if( state == GingerCookieGameState.CompleteCookie3) {
			bool isGingerCookieComplete = assertDetailSetIsEmpty(currentCookieNumber);
			if(isGingerCookieComplete) {
				completedEffect.startEffect();
				removeCookieWithDetails(currentCookieNumber);
				state = GingerCookieGameState.CompletedState;

				// Invoke calls goToEndSequence by name after three seconds, so renaming that
				// method breaks the scene change.
				Invoke("goToEndSequence",3.0f);
			}
			
		}
	}

	private void saveCookieBoxState() {
		System.Collections.Generic.List<BoxCookieBehaviour> list = box.getVisibleCookies();

		//turn the cookie record into a list of id's
		System.Collections.Generic.List<int> gingerCookieIds = new System.Collections.Generic.List<int>();
		foreach(BoxCookieBehaviour cookie in list) {
			gingerCookieIds.Add(cookie.id );
		}
		
		//save the id list
		DataStore.GetInstance().gingerCookieIds = gingerCookieIds;
	}

	/// <summary>
	/// Draws again until the index has not been used before, then records it; with 5 cookies and 2
	/// already used, each draw succeeds with chance 3/5. chosenCookieNumbers is never cleared by
	/// this component.
	/// </summary>
	private int chooseRandomCookieNumber() {
		int cookieNumber = Random.Range(0, gingerCookies.Length);
		while( chosenCookieNumbers.Contains(cookieNumber) ) {
			cookieNumber = Random.Range(0, gingerCookies.Length);
		}
		
		chosenCookieNumbers.Add(cookieNumber);

		return cookieNumber;
	}

	
	
	/// <summary>
	/// The box state is saved before the scene load so DataStore holds the cookie ids when the next
	/// scene starts.
	/// </summary>
	private void goToEndSequence() {
		saveCookieBoxState();

		DataPersistence.getInstance().miniGameUpdate(true);
		LoadingScreenBehaviour.nextScene = "miniGame15Eating";
		Application.LoadLevelAdditive("loading");
	}

	private bool assertDetailSetIsEmpty(int detailsSetIndex) {
		bool isEmpty = false;
		DetailsSetBehaviour detailsSet = detailsSets[detailsSetIndex].GetComponent<DetailsSetBehaviour>();
		if(detailsSet.isDetailsSetEmpty() ) {
			isEmpty = true;
		}
		return isEmpty;
	}

	private void bringCookieWithDetails(int index) {
		soundBehavior.playOneShotByType(SoundBehavior.SoundEnum.S047COOKIESLIDEOUT);

		bringGingerCookie(index);
		bringDetailsSet(index);
	}

	private void removeCookieWithDetails(int index) {	
		removeGingerCookie(index);
		removeDetailsSet(index);
	}

	/// <summary>
	/// The border colliders stay off during the one-second slide; iTween then calls enableBorders
	/// on the borders' GameObject when the move ends.
	/// </summary>
	private void bringGingerCookie(int gingerCookieIndex) {
		borders.disableBorders();

		GameObject gingerCookie = gingerCookies[gingerCookieIndex];
		iTween.MoveTo(gingerCookie,iTween.Hash(
			"position",gingerCookiePosition,
			"time",1.0f,
			"oncomplete","enableBorders",
			"oncompletetarget", borders.gameObject,
			"easetype",iTween.EaseType.easeInSine));
	}

	/// <summary>
	/// When the move ends iTween sends activateDetailsSet to the set itself, so a component on that
	/// object must have a method of that name.
	/// </summary>
	private void bringDetailsSet(int detailsSetIndex) {
		GameObject detailsSet = detailsSets[detailsSetIndex];
		iTween.MoveTo(detailsSet,iTween.Hash(
			"position",detailsSetPosition,
			"time",1.0f,
			"oncomplete","activateDetailsSet",
			"oncompletetarget", detailsSet,
			"easetype",iTween.EaseType.easeInSine));
	}

	private void removeGingerCookie(int gingerCookieIndex) {
		GingerCookieBehaviour gingerCookie = gingerCookies[gingerCookieIndex].GetComponent<GingerCookieBehaviour>();
		gingerCookie.putInBox();
	}
	
	
	/// <summary>
	/// Only the details set is destroyed here; the cookie animates into the box and destroys itself
	/// in showInBox.
	/// </summary>
	private void removeDetailsSet(int detailsSetIndex) {
		GameObject detailsSet = detailsSets[detailsSetIndex];
		Destroy(detailsSet);
	}

}
