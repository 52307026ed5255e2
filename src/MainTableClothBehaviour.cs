/*
 * Tests whether a point lies strictly inside the collider's x and y bounds and shows a chosen
 * pattern frame. A successful test also records that a cloth is displayed, which the table manager
 * polls.
 */
using UnityEngine;

public class MainTableClothBehaviour : MonoBehaviour {
	private bool tableClothDisplayed;
	void Start () {
	
	}
	
	void Update () {
		
	}
	
	/// <summary>
	/// Only x and y are compared and z is ignored; once set, tableClothDisplayed never goes back to
	/// false.
	/// </summary>
	public bool assertPointOverSurface(Vector3 position)
	{ 
		if(position.x > this.collider.bounds.min.x  )
		{
			if(position.x < this.collider.bounds.max.x  )
			{
				if(position.y > this.collider.bounds.min.y  )
				{
					if(position.y < this.collider.bounds.max.y  )
					{ 
						tableClothDisplayed = true;
						return true;
					}
				}
			}
		}
		return false;
	}
	
	public void ShowTableClothPattern(int patternNumber)
	{
		GetComponent<PackedSprite>().PlayAnim(0, patternNumber);
	}

	public bool assertIfClothIsDisplayed()
	{
		return tableClothDisplayed;
	}
}
