using UnityEngine;

/// <summary>
/// Fires the CompletedEffect object's startEffect once when this object has no children left.
/// </summary>
public class finishRecycle : MonoBehaviour {

	private GameObject completeEmmiter;
	private bool isEffected;

	// Use this for initialization
	void Start () {
		completeEmmiter = GameObject.Find("CompletedEffect");

	}
	
	// Update is called once per frame
	void Update () {
			// If CompletedEffect is absent the effect is simply never played.
			if(transform.GetChildCount()==0 && !isEffected && completeEmmiter != null){
					completeEmmiter.SendMessage("startEffect");
					isEffected = true;

			}
	}
}
