using UnityEngine;

/// <summary>
/// Holds no behaviour of its own; it only marks the trash bin set.
/// </summary>
public class TrashBinSetBehaviour : MonoBehaviour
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
