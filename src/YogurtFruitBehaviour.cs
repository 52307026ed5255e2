/*
 * Describes one fruit in the yogurt game: its type, an id matched against plate ids to place it, a
 * looping shake animation, and a switch that turns its collider and gravity on or off together.
 */
using UnityEngine;

public class YogurtFruitBehaviour : MonoBehaviour 
{
    public enum YogurtFruitType {Blueberry = 0, Kiwi = 1, Strawberry = 2};
    public YogurtFruitType fruitType;
    public int fruitId;

	// Use this for initialization
	void Start () 
    {
	}
	
	// Update is called once per frame
	void Update () 
    {
	}

    public void showShakingAnimation()
    {
        this.GetComponentInChildren<Animation>().wrapMode = WrapMode.Loop;
        this.GetComponentInChildren<Animation>().Play();
    }

    public void setPhysicsEnabled(bool physicsEnabled)
    {
        this.gameObject.GetComponentInChildren<Collider>().enabled = physicsEnabled;
        this.gameObject.rigidbody.useGravity = physicsEnabled;
    }
}
