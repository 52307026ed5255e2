using UnityEngine;

/// <summary>
/// The plane a promotional image is shown on: a quad of width by height units on this object's
/// mesh.
/// </summary>
public class TexturePlane : MonoBehaviour {

	public float width = 1f;
	public float height = 1f;

	/// <summary>
	/// Builds the quad again at once, so the next texture is put on a plane of the current size.
	/// </summary>
	public void UpdateNow() {
		MeshFilter filter = GetComponent<MeshFilter>();
		if (filter == null) {
			filter = gameObject.AddComponent<MeshFilter>();
		}
		Mesh plane = new Mesh();
		plane.vertices = new Vector3[] {
			new Vector3(-width / 2, height / 2, 0), new Vector3(width / 2, height / 2, 0),
			new Vector3(-width / 2, -height / 2, 0), new Vector3(width / 2, -height / 2, 0)
		};
		plane.uv = new Vector2[] { new Vector2(0, 1), new Vector2(1, 1), new Vector2(0, 0), new Vector2(1, 0) };
		plane.triangles = new int[] { 0, 1, 2, 1, 3, 2 };
		filter.mesh = plane;
	}
}
