/*
 * Collects every particle emitter under this object at Start and switches them all on together
 * when the manager calls PlayConfettiEffect.
 */
using UnityEngine;

public class EatingConfettiBehaviour : MonoBehaviour
{
    ParticleEmitter[] confettiPapers;
    void Start()
    {
        confettiPapers = gameObject.GetComponentsInChildren<ParticleEmitter>();
    }

    void Update()
    {
    }

    public void PlayConfettiEffect()
    {
        for (int i = 0; i < confettiPapers.Length; ++i)
        {
            confettiPapers[i].emit = true;
        }
    }
}
