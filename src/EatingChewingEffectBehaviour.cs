/*
 * Wraps the particle system used as the chewing effect: the manager tints it to the food's colour,
 * and the animal script bursts and stops it.
 */
using UnityEngine;

public class EatingChewingEffectBehaviour : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {
    }

    public void SetupColor(Color color)
    {
        // Every colour key is replaced by the same colour, so the particles keep one tint for
        // their whole lifetime.
        Color[] cols = new Color[gameObject.GetComponent<ParticleAnimator>().colorAnimation.Length];
        for (int i = 0; i < gameObject.GetComponent<ParticleAnimator>().colorAnimation.Length; ++i)
        {
            cols[i] = color;
        }
        gameObject.GetComponent<ParticleAnimator>().colorAnimation = cols;
    }

    public void StartEffect()
    {
        gameObject.GetComponent<ParticleEmitter>().Emit();
    }

    public void StopEffect()
    {
        gameObject.GetComponent<ParticleEmitter>().emit = false;
    }
}
