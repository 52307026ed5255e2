/*
 * Holds a chair's id and floor as set in the scene, plus a flag, read and written through the
 * accessors, for whether an animal sits on it.
 */
using UnityEngine;

public class ChairBehaviour : MonoBehaviour
{
	public int chairId;
	public int floor;
	private bool hasAnimal;
	
	void Start()
	{
		
	}
	
	void Update()
	{
		
	}
	
	public void setHasAnimal(bool hasAnimal)
	{
		this.hasAnimal = hasAnimal;
	}
	
	public bool getHasAnimal()
	{
		return hasAnimal;
	}
}
