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
	/// The offset is scaled by the length of the extents vector, so it can reach past the sphere's
	/// radius and fall outside the collider.
	/// </summary>
	private Vector3 getRandomPointInBowl(){
		Bounds bounds = GetComponent<SphereCollider>().bounds;
		Vector3 diff = Random.insideUnitSphere * bounds.extents.magnitude;
		return transform.TransformPoint(diff);
	}

	public void putInBowl(PizzaIngredientBehaviour pizzaIngredient){
		Vector3 newPosition = getRandomPointInBowl();
		// Keeps the ingredient's own z so its draw depth does not change while it sits in the
		// bowl.
		pizzaIngredient.transform.position = new Vector3(newPosition.x,newPosition.y,pizzaIngredient.transform.position.z);
		pizzaIngredient.transform.parent = transform;
	}
}
