/*
 * Controls a juice drop that appears on StartDrop and flies from the Juicer's position to where it
 * sits over 0.4 seconds, then plays a splash animation.
 */
using UnityEngine;

public class SplashJuiceBehaviour : MonoBehaviour {
	public bool IsActive { get; private set; }

	private Vector3 centerPosition;

	// Use this for initialization
	void Start () {
		centerPosition = GameObject.Find("Juicer").transform.position;
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void StartDrop() {
		IsActive = true;
		gameObject.GetComponent<PackedSprite>().Hide(false);
		iTween.MoveFrom(gameObject, iTween.Hash("position", centerPosition, "time", 0.4f, "easeType", iTween.EaseType.linear, "OnComplete", "SplashAnimation"));
	}

	private void SplashAnimation() {
		// IsActive covers only the flight, from StartDrop until this callback.
		if(gameObject.name == "Hit") {
			gameObject.GetComponent<PackedSprite>().PlayAnim(1);
		} else {
			gameObject.GetComponent<PackedSprite>().PlayAnim(0, 0);
		}
		IsActive = false;
	}
}
