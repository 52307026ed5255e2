/*
 * Gives the pan's pouring anchor and a hit test that says whether a point lies over the pan's
 * surface collider. The bowl and the oil bottle use both when they are released.
 */
using UnityEngine;

public class EggPanBehaviour : MonoBehaviour {
  private Transform panFood; 
  private Transform bottlePoint;
  private CapsuleCollider panCollider;
    
	// Use this for initialization
	void Start () {
        bottlePoint = transform.FindChild("BottlePoint");
        panCollider = transform.FindChild("PanSurfaceCollider").GetComponent<CapsuleCollider>();
	}
	
	// Update is called once per frame
	void Update () {
	}
    
    public Vector3 getBottlePosition(){
        return bottlePoint.position;
    }
    
    public bool assertPointOverSurface( Vector3 point ){
		// The point's z is replaced with the collider's z, so only x and y decide the result and a
		// sprite at another depth can still count.
		Vector3 newPos = new Vector3(point.x, point.y,panCollider.gameObject.transform.position.z);
        return panCollider.bounds.Contains(newPos);
    }
}
