/*
 * Answers hit tests for the pie and its ketchup child, and swaps the spattered sauce drops for a
 * round ketchup image once saucing ends.
 */
using UnityEngine;

[RequireComponent(typeof(SphereCollider))]
public class PizzaPieBehaviour : MonoBehaviour {

	private Transform ketchupSurface;
	
	// Use this for initialization
	void Start () {
		ketchupSurface = transform.FindChild("KetchupSurface");
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public bool assertPointOnPizza(Vector3 point){
		// Tests the collider's axis-aligned box, so points in the box corners outside the sphere
		// also count as on the pie.
		Bounds colliderBounds = GetComponent<SphereCollider>().bounds;
		return colliderBounds.Contains(point);
	}

	public bool assertPointOnKetchupSurface(Vector3 point){
		Bounds colliderBounds = ketchupSurface.GetComponent<SphereCollider>().bounds;
		return colliderBounds.Contains(point);
	}

	public void showPizzaWithRoundKetchup(){
		removeTomatoSauceDrops();
		showRoundKetchup();
	}

	private void removeTomatoSauceDrops(){
		TomatoSauceDropBehaviour[] dropsOnPizza = GetComponentsInChildren<TomatoSauceDropBehaviour>();
		foreach(TomatoSauceDropBehaviour drop in dropsOnPizza){
			Destroy(drop.gameObject);
		}
	}

	private void showRoundKetchup(){
		GetComponent<PackedSprite>().PlayAnim(0);
	}
}
