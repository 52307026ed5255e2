/*
 * Plays one voice clip per call, loaded from Resources by animal and mood name, and cuts off
 * whatever the AudioSource was playing.
 */
using UnityEngine;



[RequireComponent (typeof (AudioSource))]
public class AnimalSoundsBehaviour : MonoBehaviour {

    public enum AnimalSound { happy, moaning, curious, satisfied, hurt, };
	// Use this for initialization
	void Start () {
		this.audio.playOnAwake = false;
	}
	
	// Update is called once per frame
	void Update () {

	}

    public void playSound(MiniGameAnimalType animal, AnimalSound type)
    {
        Debug.Log("playing sounds/voice/" + animal + " " + type);
        // The path is the two enum names joined by a space, so the hurt mood gives
        // "sounds/voice/<animal name> hurt".
        AudioClip sound = Resources.Load(("sounds/voice/" + animal.ToString()+" " + type.ToString())) as AudioClip;
		this.audio.Stop();
        this.audio.PlayOneShot(sound);
    }
}
