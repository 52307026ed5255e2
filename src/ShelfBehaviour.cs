/*
 * Slides a shelf in or out by playing its animations, with the same wood-slide sound in both
 * directions.
 */
using UnityEngine;

public class ShelfBehaviour : MonoBehaviour {
  private SoundBehavior soundBehavior;

  // Use this for initialization
    void Start () {
        soundBehavior = (SoundBehavior) FindObjectOfType(typeof(SoundBehavior));
    }
  
  // Update is called once per frame
    void Update () {
        
    }

    public void moveIn() {
        if (soundBehavior == null) {
            soundBehavior = (SoundBehavior) FindObjectOfType(typeof(SoundBehavior));
        }
        soundBehavior.playOneShotByType(SoundBehavior.SoundEnum.S003WOODSLIDEIN);
        animation.Play("ShelfAppears");
    }

    /// <summary>
    /// This relies on the reference from Start. Only moveIn looks it up again when it is missing.
    /// </summary>
    public void moveOut() {
        soundBehavior.playOneShotByType(SoundBehavior.SoundEnum.S003WOODSLIDEIN);
        animation.Play("ShelfDisappears");
    }
}
