using UnityEngine;

public class OnCornPieceIdentifier : MonoBehaviour {

	private SoundBehavior soundBehavior;

	// Use this for initialization
	void Start () {
		soundBehavior = (SoundBehavior) FindObjectOfType(typeof(SoundBehavior));
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnCollisionEnter(Collision col){
		// Hits from the spawned falling kernels themselves do not play the drop sound.
		if (col.gameObject.name != "cornRiceOutSide(Clone)")
		{
			soundBehavior.playOneShotByType (SoundBehavior.SoundEnum.S019CORNDROP);
		}
	}
}
