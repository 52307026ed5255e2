/*
 * Controls a juice wave that moves only along its local y axis, always in the negative direction.
 * Its parent is turned by a random angle, so each shot heads a different way. ShootOut jumps it
 * ahead four steps and plays its first sprite animation. Update then moves it until it leaves the
 * JuicerBottom bounds. At that point it resets to the local origin, turns the parent by another
 * random amount and waits to be shot again.
 */
using UnityEngine;

public class JuiceWaveBehaviour : MonoBehaviour {
	public bool shotOut { get; private set; }
	
	private float xMovement;
	private float yMovement;
	private Bounds juicerBottom;

	// Use this for initialization
	void Start () {
		juicerBottom = GameObject.Find("JuicerBottom").renderer.bounds;
		shotOut = false;
		gameObject.transform.parent.Rotate(new Vector3(0.0f, 0.0f, 1.0f), (float)Random.Range(1, 359));
		yMovement = ReturnRandomNumber();
	}
	
	void Update() {
		if(shotOut) {
			MoveWithTheJuice();
		}
	}
	
	private float ReturnRandomNumber() {
		// The speed lies between 0.6 and 0.8 and is negated. At 0.03 per frame that gives 0.018 to
		// 0.024 local units per frame.
		float randomNumber = Random.Range (0.6f, 0.8f);
		randomNumber = -randomNumber;
		return randomNumber;
	}
	
	void MoveWithTheJuice() {
		
		if(gameObject.transform.position.x > juicerBottom.min.x && gameObject.transform.position.x < juicerBottom.max.x) {
			if(gameObject.transform.position.y > juicerBottom.min.y && gameObject.transform.position.y < juicerBottom.max.y) {
				gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, gameObject.transform.localPosition.y + (yMovement * 0.03f), gameObject.transform.localPosition.z);
			} else {
				yMovement = ReturnRandomNumber();
				gameObject.transform.localPosition = new Vector3(0, 0, gameObject.transform.localPosition.z);
				gameObject.transform.parent.Rotate(new Vector3(0.0f, 0.0f, 1.0f), 0);
				gameObject.transform.parent.Rotate(new Vector3(0.0f, 0.0f, 1.0f), (float)Random.Range(1, 359));
				shotOut = false;
			}
		} else {
			yMovement = ReturnRandomNumber();
			gameObject.transform.localPosition = new Vector3(0, 0, gameObject.transform.localPosition.z);
			gameObject.transform.parent.Rotate(new Vector3(0.0f, 0.0f, 1.0f), 0);
			gameObject.transform.parent.Rotate(new Vector3(0.0f, 0.0f, 1.0f), (float)Random.Range(1, 359));
			shotOut = false;
		}
	}

	public void ShootOut() {
		gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x + (xMovement * 4), gameObject.transform.localPosition.y + (yMovement * 4), gameObject.transform.localPosition.z);	
		shotOut = true;
		GetComponent<PackedSprite>().PlayAnim(0);
	}
}
