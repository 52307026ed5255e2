/*
 * Shows and hides the panda's taking hand with named animations. Hiding also destroys the hand's
 * first child one second after the disappear animation starts. shakeHand replays the shake
 * animation when more than shakeDelay seconds have passed since the last shake or since Start.
 */
using UnityEngine;

public class TakingHandBehaviour : MonoBehaviour 
{
    private bool isHidden;
    private float shakeTime;
    private float shakeDelay = 3.0f;
	
    // Use this for initialization
	void Start () 
    {
        this.shakeTime = Time.time;
	}
	
	// Update is called once per frame
	void Update () 
    {
	}

    void LateUpdate()
    {
        if(!this.isHidden)
        {
        }
    }

    public void showHand()
    {
        this.animation.Play("TakingHandAppear");
        this.isHidden = false;
    }

    public void hideHand()
    {
        this.isHidden = true;
        this.animation.Play("TakingHandDisappear");
        this.Invoke("DestroyChild", 1f);
    }

    private void shakeHand()
    {
        float deltaTime = Time.time - this.shakeTime;
        // E.g. with shakeDelay 3 and the last shake at 10, the next shake plays once Time.time
        // exceeds 13.
        if(deltaTime > this.shakeDelay)
        {
            this.shakeTime = Time.time;
            this.animation.Play("TakingHandShake");
        }
    }

    private void DestroyChild()
    {
        Destroy(this.gameObject.transform.GetChild(0).gameObject);
    }
}
