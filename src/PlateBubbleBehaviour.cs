using UnityEngine;

public class PlateBubbleBehaviour : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
    {
	    // The bubbles play their appear animation at index 0 as soon as they spawn; index 1 is the
	    // disappear animation.
	    this.PlayBubblesAppear();
	}
	
	// Update is called once per frame
	void Update () 
    {
	}

    private void PlayBubblesAppear()
    {
        this.PlayAnimation(0);
    }

    public void PlayBubblesDisappear()
    {
        this.PlayAnimation(1);
    }

    private void PlayAnimation(int index)
    {
        this.GetComponent<PackedSprite>().PlayAnim(index);
    }
}
