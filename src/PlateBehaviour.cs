/*
 * Lets the player drag a plate with the mouse and puts objects at random spots on its surface,
 * parenting them so they move with it. A touch starts the drag, and Update follows the pointer
 * until the left button is released.
 */
using UnityEngine;

public class PlateBehaviour : MonoBehaviour {
    public int plateId;
    private bool isDragged;
    private Transform plateSurface;

    void Start () {
        plateSurface = transform.FindChild("PlateSurface");
    }
    
    void Update () {
        if (isDragged) {
            if (Input.GetMouseButton(0)) {
                doMove();
            } else if (Input.GetMouseButtonUp(0)) {
                isDragged = false;
            }
        }
    }

    void OnTouch(UnityInputDetectorTouch t) {
        isDragged = true;
    }
    
    void doMove(){
        // The mouse position is converted to world space, but the plate keeps its own z.
        Vector3 p = Camera.mainCamera.ScreenToWorldPoint(Input.mousePosition);
        transform.position = new Vector3(p.x, p.y, transform.position.z);
    }
    
    /// <summary>
    /// Random point within the surface's sphere collider, in world space.
    /// </summary>
    private Vector3 getRandomPointOnPlate() {
        plateSurface = transform.FindChild("PlateSurface");
        Bounds bounds = plateSurface.GetComponent<SphereCollider>().bounds;
        // The unit sphere scaled by extents.x gives an offset within the collider's radius.
        // putOnPlate then swaps the z for the surface's z.
        Vector3 direction = UnityEngine.Random.insideUnitSphere * bounds.extents.x;
        return bounds.center + direction;
    }

    public void putOnPlate(GameObject gameObject) {
        Vector3 point = getRandomPointOnPlate();
        // Example: a point drawn at (1, 2, 5) on a surface at z 0 puts the object at (1, 2, 0).
        gameObject.transform.position = new Vector3(point.x, point.y, plateSurface.position.z);
        // Parenting happens after positioning, and the object keeps its world position.
        gameObject.transform.parent = this.transform;
    }
}
