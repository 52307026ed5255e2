using UnityEngine;

/// <summary>
/// Stays hidden until playShiningAnimation is called.
/// </summary>
public class CutLineShiningBehaviour : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{		
		GetComponent<Renderer>().enabled = false;
	}

	// Update is called once per frame
	void Update ()
	{
		
	}

	public void playShiningAnimation ()
	{
		GetComponent<Renderer> ().enabled = true;
		GetComponent<PackedSprite> ().PlayAnim (0);
	}
}
