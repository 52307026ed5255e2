using UnityEngine;

public class MixerFruitsBehaviour : MonoBehaviour {

	YogurtFruitBehaviour.YogurtFruitType fruitType;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Called again on removal, so the stored type is re-read from whatever fruit is present; with
	/// no fruit children, indexing fails.
	/// </summary>
	private YogurtFruitBehaviour[] getFruitsAndStoreTheirType() {
		YogurtFruitBehaviour[] fruits = GetComponentsInChildren<YogurtFruitBehaviour>();
		fruitType = fruits[0].fruitType; // IMPORTANT: all fruits must have the same type
		return fruits;
	}

	public YogurtFruitBehaviour.YogurtFruitType getFruitsType() {
		return fruitType;
	}

	public void showFruitsFullShaking() {
		YogurtFruitBehaviour[] fruits = getFruitsAndStoreTheirType();
		foreach (YogurtFruitBehaviour fruit in fruits) {
			fruit.showShakingAnimation();
		}
	}

	public void removeFruitsFullShaking() {
		YogurtFruitBehaviour[] fruits = getFruitsAndStoreTheirType();
		foreach (YogurtFruitBehaviour fruit in fruits) {
			// Destroying the fruit leaves only yogurt animations for the later stages.
			Destroy(fruit.gameObject);
		}
	}
}
