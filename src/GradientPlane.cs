/*
 * Builds a quad whose top two vertices use topColor and bottom two use bottomColor. It draws the
 * quad with a vertex-colour shader, so the two colours blend into a vertical gradient. It also
 * runs in the editor, where Update rewrites the vertex colours when either colour differs from the
 * one recorded in Start.
 */
using UnityEngine;

[ExecuteInEditMode]
public class GradientPlane : MonoBehaviour {

	public Color topColor = Color.blue;
	public Color bottomColor = Color.white;

	private Color prevTopColor;
	private Color prevBottomColor;
	private MeshFilter filter;

	// Use this for initialization
	void Start () {
		try {
			gameObject.AddComponent (typeof (MeshFilter));
			gameObject.AddComponent (typeof (MeshRenderer));
		} catch (System.Exception) {
			// do nothing
		}

		prevTopColor = topColor;
		prevBottomColor = bottomColor;



		Mesh m = new Mesh();
		m.vertices = new Vector3[]{
			new Vector3(-1f,1f,1f), new Vector3(1f,1f,1f),
			new Vector3(-1f,-1f,1f), new Vector3(1f,-1f,1f)
		};
		m.colors = new Color[]{topColor,topColor,bottomColor,bottomColor};
		// Vertices are ordered top-left, top-right, bottom-left, bottom-right, so the indices
		// 0,1,2 and 1,3,2 form the quad's two triangles.
		m.triangles = new int[]{0,1,2,1,3,2};

		Material gradientMaterial = new Material("Shader \"Vertex Color Only\"{Subshader{Blend SrcAlpha OneMinusSrcAlpha \nBindChannels{Bind \"vertex\", vertex Bind \"color\", color}Pass{}}}");

		filter = GetComponent <MeshFilter>();
		filter.mesh = m;

		renderer.material = gradientMaterial;

	}
	
	// Update is called once per frame
	void Update () {
		if (prevTopColor != topColor || prevBottomColor != bottomColor) {
			Mesh m = filter.sharedMesh;
			m.colors = new Color[]{topColor,topColor,bottomColor,bottomColor};
			filter.sharedMesh = m;
		}
	}
}
