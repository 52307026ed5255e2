/*
 * Drives the animal's face in the eating scene. The eyes blink on a frame counter, and the mouth
 * opens when food is picked up. A drop inside the mouth starts a timed chewing phase, which ends
 * in a happy animation and sound. Other scripts call OpenMouth, CloseMouth and AssertIfInMouth,
 * and the manager polls isEating and isFinishedEating. AttachChewingEffect must run before a drop
 * succeeds, because AssertIfInMouth uses the chewing effect it stores.
 */
using UnityEngine;

public class EatingAnimalBehaviour : MonoBehaviour
{
    public GameObject mouth;
    public GameObject eyes;
    public bool isEating { get; private set; }
    public bool isFinishedEating { get; private set; }
    /// <summary>
    /// Frame count since the scene started; it drives both blinking and the eating timeout.
    /// </summary>
    private int counter;
    private int maxEatingTime;
    private EatingChewingEffectBehaviour chewingAnim;
    /// <summary>
    /// World units added to each side of the mouth's bounds when AssertIfInMouth tests a point.
    /// </summary>
    private float allowedOffset = 1.0f;
    private AudioSource audioSource;
    private TextureLoader textureLoader;

    public AudioClip eating;
    public AudioClip happy;
    public AudioClip hungry;

    public Material animalMaterial;

    void Start()
    {
        textureLoader = (TextureLoader)FindObjectOfType(typeof(TextureLoader));

        isEating = false;
        isFinishedEating = false;

        audioSource = GetComponentInChildren<AudioSource>();

        if (animalMaterial != null)
        {
            textureLoader.loadBinaryAtlases(animalMaterial);
        }
    }

    void Update()
    {
        // Tries a blink every 120th frame, skipped while the eyes are already animating. Blinking
        // stops for good once eating is finished, since the eyes then hold the happy animation.
        if (counter % 120 == 0 && !eyes.GetComponent<PackedSprite>().IsAnimating() && !isFinishedEating)
        {
            Blink();
        }

        if (isEating && !isFinishedEating)
        {
            EatingFood();
        }
        counter++;
    }

    public void OpenMouth()
    {
        audioSource.PlayOneShot(hungry);
        mouth.GetComponent<PackedSprite>().PlayAnim(2);
    }

    public void CloseMouth()
    {
        mouth.GetComponent<PackedSprite>().RevertToStatic();
    }

    public bool AssertIfInMouth(Vector3 point)
    {
        bool isIn = false;
        // Accepts the point if it lies within the mouth renderer's bounds widened by allowedOffset
        // on x and y; z is ignored. Example: bounds with x from 2 to 4 accept any x strictly
        // between 1 and 5.
        if (point.x > mouth.renderer.bounds.min.x - allowedOffset)
        {
            if (point.x < mouth.renderer.bounds.max.x + allowedOffset)
            {
                if (point.y > mouth.renderer.bounds.min.y - allowedOffset)
                {
                    if (point.y < mouth.renderer.bounds.max.y + allowedOffset)
                    {
                        // Only the first successful drop counts; while eating, a point inside the
                        // mouth still returns false.
                        if (!isEating)
                        {
                            isIn = true;
                            isEating = true;
                            chewingAnim.StartEffect();
                            ChewTheFood();
                            // Chewing lasts 70 frames: if counter is 500 here, EatingFood finishes
                            // on frame 571.
                            maxEatingTime = counter + 70;
                        }
                    }
                }
            }
        }
        return isIn;
    }

    private void EatingFood()
    {
        if (counter > maxEatingTime)
        {
            audioSource.Stop();
            chewingAnim.StopEffect();
            mouth.GetComponent<PackedSprite>().PlayAnim(1);
            eyes.GetComponent<PackedSprite>().PlayAnim(1);
            isFinishedEating = true;
            audioSource.loop = false;
            audioSource.PlayOneShot(happy);
        }
    }

    private void Blink()
    {
        eyes.GetComponent<PackedSprite>().PlayAnim(0);
    }

    private void ChewTheFood()
    {
        if (!isFinishedEating)
        {
            audioSource.loop = true;
            audioSource.clip = eating;
            audioSource.Play();
            mouth.GetComponent<PackedSprite>().PlayAnim(0);
        }
    }

    public void AttachChewingEffect()
    {
        chewingAnim = (EatingChewingEffectBehaviour)FindObjectOfType(typeof(EatingChewingEffectBehaviour));

        // Moves the effect found in the scene under the object named Chewing_Position and sets its
        // local z to -2.
        chewingAnim.gameObject.transform.parent = GameObject.Find("Chewing_Position").transform;
        chewingAnim.transform.localPosition = new Vector3(0, 0, -2);
    }
}
