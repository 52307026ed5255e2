/*
 * Crops a sprite's quad mesh to a fraction of its full length, moving two corner vertices and
 * their UVs together so the texture is trimmed rather than squashed. Each cut is relative to the
 * previous one because the mesh is edited in place.
 */
using UnityEngine;

[RequireComponent(typeof(PackedSprite))]
public class SpriteCutter : MonoBehaviour 
{
	/// <summary>
	/// Fraction applied so far; starts at 1 for an uncut mesh.
	/// </summary>
	private float lastCut = 1.0f;
	public bool doVerticalCut;
	
	private Mesh meshData;
	
	void Start () {
	
		
	}
	
	public void cut(float perc)
	{
		if (doVerticalCut)
			verticalCut(perc);
		else
			horizontalCut(perc);
	}
	private void verticalCut(float perc)
	{
		float mod = lastCut;
		lastCut = perc;
		// Converts the total fraction into a step on the already-cut mesh: cut(0.5) then cut(0.25)
		// scales by 0.5 twice, giving 0.25 overall.
		perc /= mod;
		
		MeshFilter mf = GetComponent<MeshFilter>();
		meshData = mf.mesh;
		Vector2[] newUv = meshData.uv;
		
		Vector3 spritetemp = (Vector3)newUv[1];
		
		// Corners 1 and 2 slide along y toward corners 0 and 3, which stay fixed.
		spritetemp.y = newUv [0].y + ((spritetemp.y - newUv [0].y) * perc);   
		
		newUv[1] = spritetemp;
		spritetemp = (Vector3)newUv[2];
		spritetemp.y = newUv[3].y + ((spritetemp.y - newUv[3].y) * perc);
		
		newUv[2] = spritetemp;
		meshData.uv = newUv;
		
		
		Vector3[] newVerts = meshData.vertices;
		spritetemp = newVerts[1];
		spritetemp.y = newVerts [0].y + ((spritetemp.y - newVerts [0].y) * perc);   
		newVerts[1] = spritetemp;
		spritetemp = newVerts[2];
		spritetemp.y = newVerts [3].y + ((spritetemp.y - newVerts [3].y) * perc);   
		newVerts[2] = spritetemp;
		meshData.vertices = newVerts;
		meshData.RecalculateBounds();
		
		mf.mesh = meshData;
	}
	
	private void horizontalCut(float perc)
	{
		float mod = lastCut;
		lastCut = perc;
		perc /= mod;
		
		MeshFilter mf = GetComponent<MeshFilter>();
		meshData = mf.mesh;
		Vector2[] newUv = meshData.uv;
			
		Vector3 temp = (Vector3)newUv[2];
		// Here corners 2 and 3 slide along x toward the fixed corners 1 and 0.
		temp.x = newUv [1].x + ((temp.x - newUv [1].x) * perc);
		newUv[2] = temp;
		temp = (Vector3)newUv[3];
		temp.x = newUv [0].x + ((temp.x - newUv [0].x) * perc);

		newUv[3] = temp;
		meshData.uv = newUv;
		
		Vector3[] newVerts = meshData.vertices;
		
		temp =  newVerts[2];
		temp.x = newVerts [1].x + ((temp.x - newVerts [1].x) * perc);
		newVerts[2] = temp;
		
		temp = newVerts[3];
		temp.x = newVerts [0].x + ((temp.x - newVerts [0].x) * perc);

		newVerts[3] = temp;
		
		meshData.vertices = newVerts;
		meshData.RecalculateBounds();
		mf.mesh = meshData;
		
		}
	// Update is called once per frame
	void Update () {
	
	}
}
