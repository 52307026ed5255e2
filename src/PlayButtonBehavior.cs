using UnityEngine;

public class PlayButtonBehavior : MonoBehaviour
{
    void Start () {
        
    }
	
    // Update is called once per frame
    void Update () {
        
    }

    /// <summary>
    /// Turns taps on the button on or off by enabling its collider.
    /// </summary>
    public void TriggerButton(bool on)
    {
        collider.enabled = on;
    }
}
