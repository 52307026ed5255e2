using UnityEngine;
using System.Collections.Generic;

public class CornSoupSpoon : MonoBehaviour
{
	List<Rigidbody> touched;
	bool pushed;

	
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	void FixedUpdate()
	{
		pushed = false;
	}
	
	/// <summary>
	/// While anything stays in the trigger, every rigidbody within 1 unit gets a velocity-change
	/// push away from the spoon once each physics step.
	/// </summary>
	void OnTriggerStay(Collider collider)
	{
		if (pushed)
			return;
		pushed = true;
		
		Collider[] allObjectsClose = Physics.OverlapSphere(transform.position, 1.0f);
		
			foreach (Collider element in allObjectsClose)
			{
				if (element.rigidbody != null)				
					{
						element.rigidbody.AddExplosionForce(3.0f, transform.position, 1.0f, 0, ForceMode.VelocityChange);
					}
			}
	}
}
