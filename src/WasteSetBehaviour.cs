using UnityEngine;

/// <summary>
/// Parent of all waste pieces; when it has no children left the recycle round is finished.
/// </summary>
public class WasteSetBehaviour : MonoBehaviour {

	public AudioClip trashPourClip;
	// waste and trash integer counting
	private int childCount;
	private bool  isEffected;

	// trash bin behaviours
	TrashBinBehaviour[] trashBins;

	// mini game recycle controller
	MiniGameRecycleBehaviour miniGameRecycleBehaviour;

	// Use this for initialization
	void Awake () {
		// Runs in Awake so the pour sound starts as the set appears.
		playPourSound ();
		miniGameRecycleBehaviour = (MiniGameRecycleBehaviour)FindObjectOfType(typeof(MiniGameRecycleBehaviour));
		// Bins are gathered once here, so bins created later are never found by id.
		trashBins = (TrashBinBehaviour[])FindObjectsOfType(typeof(TrashBinBehaviour));
	}
	
	// Update is called once per frame
	void Update () {

		// isEffected makes finishRecycle fire once even though the set stays empty every later
		// frame.
		if(checkChildCountZero() && isEffected == false){
			miniGameRecycleBehaviour.finishRecycle();
			isEffected = true;
		}

	}

	public Vector3 getTrashDestroyPointByBinId(int binId){

		TrashBinBehaviour trashBin = getTrashBinById (binId);
		return trashBin.getTrashDestroyPosition ();

	}


	/// <summary>
	/// Returns the first bin with a matching id, or null if none; callers here do not check for
	/// null.
	/// </summary>
	public TrashBinBehaviour getTrashBinById(int binId){
		TrashBinBehaviour targetTrashBin = null;
		foreach (TrashBinBehaviour trashBinBehaviour in trashBins) {
			if(trashBinBehaviour.binId == binId ){
				targetTrashBin = trashBinBehaviour;
				break;
			}
		}

		return targetTrashBin;
	}



	// check if the total waste and trash quantity of the set is zero
	public bool checkChildCountZero(){
		childCount = transform.GetChildCount();
		if(childCount == 0){
			return true;
		}else{
			return false;
		}
	}

	void playPourSound(){
		audio.PlayOneShot (trashPourClip);
	}

}
