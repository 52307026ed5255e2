using UnityEngine;

public class PreBowlBehaviour : MonoBehaviour {
  
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
    /// <summary>
    /// Same test as the pan's: the point's z is set to the collider depth before checking against
    /// its bounds.
    /// </summary>
    public bool assertPointOverSurface( Vector3 point ){
		CapsuleCollider panCollider = gameObject.GetComponentInChildren<CapsuleCollider>();
		Vector3 newPos = new Vector3(point.x, point.y,panCollider.gameObject.transform.position.z);
        return panCollider.bounds.Contains(newPos);
    }
}
