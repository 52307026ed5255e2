/*
 * Shows and hides the panda hand with sounds and animations, and replays a shake animation at
 * intervals while the hand is not hidden.
 */
using UnityEngine;

public class PandaHandBehaviour : MonoBehaviour {
    private bool isHidden;
    private SoundBehavior soundBehavior;

    private float shakeTime;
    /// <summary>
    /// The shake repeats at most once per this many seconds. isHidden starts false, so shaking
    /// begins even before showHand is called.
    /// </summary>
    private float shakeDelay = 3f;

    void Start () {
        shakeTime = Time.time;
        soundBehavior = (SoundBehavior) FindObjectOfType(typeof(SoundBehavior));
    }
    
    void Update () {
        
    }
    
    void LateUpdate(){
        if (!isHidden) {
            shakeHand();
        }
    }

    public void showHand() {
        if (soundBehavior == null) {
            soundBehavior = (SoundBehavior) FindObjectOfType(typeof(SoundBehavior));
        }
        soundBehavior.playOneShotByType(SoundBehavior.SoundEnum.S001PANDAPAWHANDINTOOL);
        animation.Play("PandaHandAppears");
        isHidden = false;
    }

    /// <summary>
    /// Unlike showHand, this has no fallback lookup, so it needs Start to have found the
    /// SoundBehavior.
    /// </summary>
    public void hideHand() {
        soundBehavior.playOneShotByType(SoundBehavior.SoundEnum.S002PICKUPTOOLFROMPANDAPAW);
        isHidden = true;
        animation.Play("PandaHandDisappears");
    }

    /// <summary>
    /// Example: with shakeTime 10 and a delay of 3, the shake plays on the first frame after 13 s.
    /// The timer then restarts from that frame.
    /// </summary>
    private void shakeHand() {
        float shakeTimeElapsed = Time.time - this.shakeTime;
        if (shakeTimeElapsed > this.shakeDelay) {
            this.shakeTime = Time.time;
            animation.Play("PandaHandShakes");
        }
    }

    private void destroyHand() {
        Destroy(this.gameObject);
    }

}
