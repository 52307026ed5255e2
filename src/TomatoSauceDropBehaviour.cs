using UnityEngine;

public class TomatoSauceDropBehaviour : MonoBehaviour {

	// Use this for initialization
	void Start () {
		setRandomPicture();
		// Grows the drop from zero size to its own scale over 0.2 seconds.
		iTween.ScaleFrom(gameObject,new Vector3(0f,0f,0f),0.2f);
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	private void setRandomPicture(){
		PackedSprite packedSprite = gameObject.GetComponent<PackedSprite>();
		int spriteCount = packedSprite.GetAnim("Drop").GetFrameCount();
		// Random.Range with ints leaves out the upper bound, so this gives a valid frame index
		// from 0 to spriteCount - 1.
		int randomFrameNumber = Random.Range(0, spriteCount);

		// play the anim of TomatoSauceDrop, starting at a random frame number
		packedSprite.PlayAnim(0,randomFrameNumber);
	}
}
