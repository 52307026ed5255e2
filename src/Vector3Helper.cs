using UnityEngine;

public class Vector3Helper {

	/// <summary>
	/// x and y replaced, z kept.
	/// </summary>
	public static Vector3 ModifyXY(Vector3 vector, float x, float y) {
		return new Vector3(x, y, vector.z);
	}
}
