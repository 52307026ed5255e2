using UnityEngine;

/// <summary>
/// Holds no behaviour of its own; it only marks table objects in the scene.
/// </summary>
public class TableBehaviour : MonoBehaviour
{
	// Use this for initialization
	void Start()
	{
		
	}
	
	// Update is called once per frame
	void Update()
	{
		
	}
	
}
