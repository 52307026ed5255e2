/*
 * Represents one recycle bin, identified by binId. It shows either the open or the closed lid mesh
 * to signal its mouth state. On each successful drop it notifies the mini-game, spawns a spark at
 * its destroy point and counts the drop, playing a random burp on the second one. The destroy
 * point is read from a child object at Start.
 */
using UnityEngine;

public class TrashBinBehaviour : MonoBehaviour {


	public enum TrashBinMouthState{
		Open,
		Close
	}

	/// <summary>
	/// Counts drops into this bin. The burp fires only when the count equals exactly 2, so later
	/// drops do not replay it.
	/// </summary>
	int trashCollectedCount;
	public AudioClip burbClipSecond;
	public AudioClip burbClipFirst;

	public int binId;

	public GameObject sparkPrefab;

	/// <summary>
	/// Public, but Start overwrites it with the "TrashDestroyPoint" child's position.
	/// </summary>
	public Vector3 trashDestroyPosition;

	// mini game recycle behaviour
	MiniGameRecycleBehaviour miniGameRecycleBehaviour;

	// Use this for initialization
	void Start () {
		miniGameRecycleBehaviour = (MiniGameRecycleBehaviour)FindObjectOfType(typeof(MiniGameRecycleBehaviour));

		Transform destroyPoint = transform.FindChild("TrashDestroyPoint");
		trashDestroyPosition = destroyPoint.position;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void openTrashBinMouth(){
		showTrashLid(TrashBinBehaviour.TrashBinMouthState.Open);
	}

	public void closeTrashBinMouth(){
		showTrashLid(TrashBinBehaviour.TrashBinMouthState.Close);
	}

	public void showDropStar(){

		miniGameRecycleBehaviour.playDropStar();

		// The spark spawns at the destroy point with the bin's own rotation.
		Instantiate(sparkPrefab,getTrashDestroyPosition(),transform.rotation);
		trashCollectedCount ++;
		if (trashCollectedCount == 2) {
			playFullBurp ();
		}

	}

	public Vector3 getTrashDestroyPosition() {
		return trashDestroyPosition;
	}


	public GameObject getTrashBinObject(){
		return transform.gameObject;

	}


	// illustrate the mouth state of the trashbin
	public void showTrashLid(TrashBinBehaviour.TrashBinMouthState binState){

		// Any state other than Open shows the closed lid.
		if (binState ==  TrashBinBehaviour.TrashBinMouthState.Open) {

			transform.FindChild ("TrashBinCloseLid").GetComponentInChildren<MeshRenderer> ().enabled = false;
			transform.FindChild ("TrashBinOpenLid").GetComponentInChildren<MeshRenderer> ().enabled = true;
	
		} else {

			transform.FindChild ("TrashBinCloseLid").GetComponentInChildren<MeshRenderer> ().enabled = true;
			transform.FindChild ("TrashBinOpenLid").GetComponentInChildren<MeshRenderer> ().enabled = false;
		}


	}

	void playFullBurp(){
		// The integer Random.Range excludes its upper bound, so this yields 1 or 2 and each clip
		// is equally likely.
		int clipIndex = Random.Range (1,3);
		print ("clipIndex:  "+clipIndex);
		if (clipIndex == 1) {
			audio.clip = burbClipFirst;
		} else {
			audio.clip = burbClipSecond;
		}

		audio.Play ();
	}
}
