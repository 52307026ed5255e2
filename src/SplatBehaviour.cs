/*
 * A splat grows from zero scale over 0.3 s. When moveSplat is called, its sprite gets a random z
 * rotation of 0 to 359 degrees, and it falls 5 units over 1 s with an ease-in, destroying itself
 * through iTween's oncomplete callback.
 */
using UnityEngine;

public class SplatBehaviour : MonoBehaviour {

	// Use this for initialization
	void Start () 
    {
        iTween.ScaleFrom(this.gameObject, new Vector3(0, 0, 0), 0.3f);
	}
	
	// Update is called once per frame
	void Update () 
    {
	}

    public void moveSplat()
    {
        this.applySpriteRotation();
        iTween.MoveBy(this.gameObject, iTween.Hash("amount", new Vector3(0.0f, -5.0f, 0.0f), "time", 1.0f,
           "oncomplete", "destroySplat", "oncompletetarget", this.gameObject, "easetype", iTween.EaseType.easeInSine));
    }

    private void applySpriteRotation()
    {
        Transform spriteTransform = this.GetComponentInChildren<PackedSprite>().transform;
        spriteTransform.Rotate(new Vector3(0.0f, 0.0f, 
            Random.Range(0, 360)));
    }

    private void destroySplat()
    {
        Destroy(this.gameObject);
    }
}
