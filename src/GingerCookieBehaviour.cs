using UnityEngine;
using System.Collections;

/// <summary>
/// Cookie that slides in, is decorated through its child detail sprites, and then flies into the
/// box slot matching its id.
/// </summary>
public class GingerCookieBehaviour : MonoBehaviour {

	//--
	//Attributes
	//--

	//configurable attributes
	public int id;
	public GameObject cookieSparks;

	//cached attributes
	private SoundBehavior soundBehavior;
	private GingerCookieDetailBehaviour[] cookieDetails;
	private BoxBehaviour box;
	
	//--
	//MonoBehaviour methods
	//--
	private void Awake() {
		//get GingerCookieDetailBehaviour[]
		cookieDetails = GetComponentsInChildren<GingerCookieDetailBehaviour>();
	}

	// Use this for initialization
	void Start () {
		soundBehavior = (SoundBehavior) FindObjectOfType(typeof(SoundBehavior));
		// The box is looked up among the siblings' children, so the cookie must sit under the same
		// parent as the BoxBehaviour.
		box = transform.parent.GetComponentInChildren<BoxBehaviour>();
		// Details start hidden and are shown one by one as the child places them; hiding here does
		// not spawn sparks.
		setDetailsVisible(false);
	}
	
	// Update is called once per frame
	void Update () {
	}

	//--
	//Own methods
	//--

	//
	//call this method to get the detail sprites of this cookie by the detailId.
	//
	public GingerCookieDetailBehaviour[] getDetail(int detailId) {
		// Several detail sprites may share one detailId, so every match is returned; an unknown id
		// gives an empty array.
		ArrayList list = new ArrayList();
		foreach(GingerCookieDetailBehaviour detail in cookieDetails) {
			if(detailId == detail.detailId) {
				list.Add(detail);
			}
		}
		GingerCookieDetailBehaviour [] details = (GingerCookieDetailBehaviour[]) list.ToArray(typeof(GingerCookieDetailBehaviour));
		return details;
	}

	private void setDetailsVisible(bool visible){
		foreach(GingerCookieDetailBehaviour detail in cookieDetails) {
			detail.setVisible(visible);
		}
	}

	/// <summary>
	/// Only the first detail with this id is changed, unlike getDetail, which returns all of them.
	/// </summary>
	private void setDetailVisible(int detailId,bool visible) {
		foreach(GingerCookieDetailBehaviour detail in cookieDetails) {
			if(detailId == detail.detailId) {
				detail.setVisible(visible);
				break;
			}
		}
	}

	public void putInBox() {
		Vector3 boxPosition = box.getCookiePositionById(id);

		// Scale and move both take 1.0 s, so the cookie reaches box size just as it lands in its
		// slot.
		iTween.ScaleTo(gameObject,iTween.Hash(
			"scale",new Vector3(0.12f,0.12f,1),
			"time",1.0f,
			"easetype",iTween.EaseType.easeInSine));

		iTween.MoveTo(gameObject,iTween.Hash(
			"position",boxPosition,
			"time",1.0f,
			"oncomplete","showInBox",
			"oncompletetarget",gameObject,
			"easetype",iTween.EaseType.easeInSine));
		
	}

	//will be called when cookie has been put in box.
	private void showInBox() {
		soundBehavior.playOneShotByType(SoundBehavior.SoundEnum.S046GINGERCOOKIEINBOX);

		// The in-box copy is shown before this object is destroyed, so the cookie never disappears
		// from view.
		box.showCookieById(id);

		Destroy(gameObject);
	}

}
