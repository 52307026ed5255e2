using UnityEngine;

/// <summary>
/// Fires the CompletedEffect object's startEffect once when this object has no children left.
/// </summary>
public class finishRecycle : MonoBehaviour {

	private GameObject completeEmitter;
	private bool isEffected;

	// Use this for initialization
	void Start () {
		completeEmitter = GameObject.Find("CompletedEffect");

	}
	
	// Update is called once per frame
	void Update () {
			// If CompletedEffect is absent the effect is simply never played.
			if(transform.GetChildCount()==0 && !isEffected && completeEmitter != null){
					completeEmitter.SendMessage("startEffect");
					isEffected = true;

			}
	}
}
