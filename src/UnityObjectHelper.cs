using UnityEngine;

public class UnityObjectHelper {

	/// <summary>
	/// The first loaded object of type T, or null.
	/// </summary>
	public static T FindObjectByType<T>() where T : Object {
		return (T) Object.FindObjectOfType(typeof(T));
	}
}
