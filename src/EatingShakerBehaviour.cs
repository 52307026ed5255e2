/*
 * Makes a salt or pepper shaker draggable. Touching flips it upside down, and dragging steers its
 * rigidbody toward the pointer as the plate does. Fast movement emits particles and plays the
 * matching sound. Releasing the mouse button stops the particles and resets the rotation to
 * identity.
 */
using UnityEngine;

public class EatingShakerBehaviour : MonoBehaviour
{
    public bool isDragged;
    public int shakerId;
    private Vector3 lastPosition;
    private Bounds tableBounds;
    private float offSet = 1;
    private float maxPower = 20f;
    private ParticleEmitter shakerEffect;
    private float shakeValue = 20f;
    private SoundBehavior soundBehavior;
    /// <summary>
    /// Set on each touch, so the first shake of a grab stops whatever SoundBehavior is playing
    /// before the shaker sound starts.
    /// </summary>
    private bool soundFirstStart;


    void Start()
    {
        soundBehavior = (SoundBehavior)FindObjectOfType(typeof(SoundBehavior));
        tableBounds = GameObject.Find("Table").renderer.bounds;
        shakerEffect = GetComponentInChildren<ParticleEmitter>();
    }

    void Update()
    {
        if (isDragged)
        {
            if (Input.GetMouseButton(0))
            {
                doMove();
            }
            else if (Input.GetMouseButtonUp(0))
            {
                shakerEffect.emit = false;
                gameObject.transform.rotation = Quaternion.identity;
                isDragged = false;
            }
        }
    }

    void OnTouch(UnityInputDetectorTouch t)
    {
        soundFirstStart = true;
        isDragged = true;
        gameObject.transform.rotation = new Quaternion(0f, 0f, 180f, 0f);
    }

    private void doMove()
    {
        Vector3 point = Camera.mainCamera.ScreenToWorldPoint(Input.mousePosition);
        point.z = 0;
        Vector3 forceVector = point - transform.position;
        forceVector.z = 0;
        forceVector *= 1 / Time.deltaTime;
        float mag = forceVector.magnitude;
        forceVector.Normalize();
        forceVector *= Mathf.Min(mag, maxPower);
        rigidbody.velocity = forceVector;

        // Tests the uncapped speed: 0.5 units in one frame at 60 fps gives 30, above 20, so
        // particles flow; 0.2 units gives 12 and stops them.
        if (mag > shakeValue)
        {
            StartEffect();
        }
        else
        {
            shakerEffect.emit = false;
        }
        lastPosition = point;
    }

    void OnTouchRelease(UnityInputDetectorTouch t)
    {

    }

    private void StartEffect()
    {
        // shakerId 1 plays the salt clip and any other id the pepper clip. A new clip starts only
        // when nothing is playing, so the sound restarts while shaking continues.
        if (shakerId == 1)
        {
            if (soundFirstStart)
            {
                soundBehavior.stopClip();
                soundFirstStart = false;
            }
            if (!soundBehavior.isAudioPlaying())
            {
                soundBehavior.playClipByType(SoundBehavior.SoundEnum.S070SALT);
            }
        }
        else
        {
            if (soundFirstStart)
            {
                soundBehavior.stopClip();
                soundFirstStart = false;
            }
            if (!soundBehavior.isAudioPlaying())
            {
                soundBehavior.playClipByType(SoundBehavior.SoundEnum.S069PEPPER);
            }
        }
        shakerEffect.emit = true;

    }
    void OnCollisionEnter(Collision collision)
    {
        // Any collision, not only one with the table, plays the placing sound.
        soundBehavior.playOneShotByType(SoundBehavior.SoundEnum.S005PLACEINGREDIENTS);
    }
}
