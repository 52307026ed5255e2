using UnityEngine;

public class ConstantRotate : MonoBehaviour {
	public RotatingAxis axis = RotatingAxis.Z;
	public enum RotatingAxis {
		X, Y, Z
	}
	public float speed = 1;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// speed is in degrees per second around the chosen local axis. A negative value reverses
		// the spin.
		float delta = speed*Time.deltaTime;
		transform.Rotate((axis==RotatingAxis.X?delta:0), (axis==RotatingAxis.Y?delta:0),(axis==RotatingAxis.Z?delta:0));
	}
}
