using UnityEngine;

public class ToastedBreadBehaviour : MonoBehaviour 
{
    // Use this for initialization
    void Start() 
    {

    }

    // Update is called once per frame
    void Update() 
    {
    
    }
    
    /// <summary>
    /// The point's z must lie within the collider's depth as well as x and y.
    /// </summary>
    public bool assertPointOnToast(Vector3 point)
    {
        Bounds bounds = GetComponent<BoxCollider>().bounds;
        return bounds.Contains(point);
    }
    
}
