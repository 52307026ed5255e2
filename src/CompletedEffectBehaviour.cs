using UnityEngine;

public class CompletedEffectBehaviour : MonoBehaviour {
    private SoundBehavior soundBehavior;

	void Awake () {
        soundBehavior = (SoundBehavior) FindObjectOfType(typeof(SoundBehavior));
        // Emission is off until startEffect is called, even right after instantiation.
        particleEmitter.emit = false;
	}
	
	void Update () {
	    
	}

    /// <summary>
    /// SoundBehavior is looked up again if it was not found in Awake.
    /// </summary>
    public void startEffect() {
        if (soundBehavior == null) {
            soundBehavior = (SoundBehavior) FindObjectOfType(typeof(SoundBehavior));
        }
        soundBehavior.playOneShotByType(SoundBehavior.SoundEnum.S011SPARKLESTAR);
        particleEmitter.emit = true;
    }

    /// <summary>
    /// Emits a single burst instead of switching continuous emission on.
    /// </summary>
    public void PlayOnceEffect() {
        if (soundBehavior == null) {
            soundBehavior = (SoundBehavior) FindObjectOfType(typeof(SoundBehavior));
        }
        soundBehavior.playOneShotByType(SoundBehavior.SoundEnum.S011SPARKLESTAR);
        particleEmitter.Emit();
    }

    public void stopEffect() {
        particleEmitter.emit = false;
    }
}
