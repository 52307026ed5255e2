/*
 * Controls a juice bit. When shot out, it jumps from its rest point and then drifts in a fixed
 * random direction each frame. When it leaves the JuicerBottom renderer bounds, it returns to its
 * local origin with a new direction and can be shot again. HalfOrangeBehaviour picks bits at
 * random and calls ShootOut.
 */
using UnityEngine;

public class JuiceBitBehaviour : MonoBehaviour {
	public bool shotOut { get; private set; }
	
	private float xMovement;
	private float yMovement;

	private Bounds juicerBottom;

	// Use this for initialization
	void Start () {
		juicerBottom = GameObject.Find("JuicerBottom").renderer.bounds;
		gameObject.transform.RotateAroundLocal(new Vector3(0.0f, 0.0f, 1.0f),Random.Range(1 , 359));
		shotOut = false;

		xMovement = ReturnRandomPositiveOrNegativeNumber();
		yMovement = ReturnRandomPositiveOrNegativeNumber();
	}
	
	void Update() {
		if(shotOut) {
			MoveWithTheJuice();
		}
	}

	void MoveWithTheJuice() {
		
		if(gameObject.transform.position.x > juicerBottom.min.x && gameObject.transform.position.x < juicerBottom.max.x) {
			if(gameObject.transform.position.y > juicerBottom.min.y && gameObject.transform.position.y < juicerBottom.max.y) {
				// The bounds are tested in world space, but the move is in local space. Each frame
				// it moves 0.007 times the movement, so 0.5 gives 0.0035 units.
				gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x + (xMovement * 0.007f), gameObject.transform.localPosition.y + (yMovement * 0.007f), gameObject.transform.localPosition.z);
			} else {
				xMovement = ReturnRandomPositiveOrNegativeNumber();
				yMovement = ReturnRandomPositiveOrNegativeNumber();
				gameObject.transform.localPosition = new Vector3(0, 0, gameObject.transform.localPosition.z);
				shotOut = false;
			}
		} else {
			xMovement = ReturnRandomPositiveOrNegativeNumber();
			yMovement = ReturnRandomPositiveOrNegativeNumber();
			gameObject.transform.localPosition = new Vector3(0, 0, gameObject.transform.localPosition.z);
			shotOut = false;
		}
	}

	public void ShootOut() {
		gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x + (xMovement * 4), gameObject.transform.localPosition.y + (yMovement * 4), gameObject.transform.localPosition.z);
		shotOut = true;
	}

	public void FloatAround() {
	}

	private float ReturnRandomPositiveOrNegativeNumber() {
		float randomNumber = Random.Range (0.11f, 0.8f);
		// Random.Range on ints excludes 10, so only 6 to 9 stay positive: 4 draws in 10, leaving
		// 60% negative. The magnitude lies between 0.11 and 0.8.
		bool isRandomPositive = Random.Range(0, 10) > 5;
		if(!isRandomPositive) {
			randomNumber = -randomNumber;
		}

		return randomNumber;
	}
}
