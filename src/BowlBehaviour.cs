using UnityEngine;

public class BowlBehaviour : MonoBehaviour {

	public int bowlId;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// A random point within the sphere collider, in world space.
	/// </summary>
	private Vector3 getRandomPointInBowl(){
		Bounds bounds = GetComponent<SphereCollider>().bounds;
		Vector3 diff = Random.insideUnitSphere * bounds.extents.x;
		return bounds.center + diff;
	}

	public void putInBowl(PizzaIngredientBehaviour pizzaIngredient){
		Vector3 newPosition = getRandomPointInBowl();
		// Keeps the ingredient's own z so its draw depth does not change while it sits in the
		// bowl.
		pizzaIngredient.transform.position = new Vector3(newPosition.x,newPosition.y,pizzaIngredient.transform.position.z);
		pizzaIngredient.transform.parent = transform;
	}
}
