/*
 * Starts or stops five particle systems as one effect, reaching each through GetComponent on its
 * assigned GameObject each time it is called.
 */
using UnityEngine;

public class ControlParticle : MonoBehaviour
{
    public GameObject ParticleSystem0, ParticleSystem1, ParticleSystem2, ParticleSystem3, ParticleSystem4;

    /// <summary>
    /// Each of the five fields must reference an object that carries a ParticleSystem component,
    /// since every one is looked up and played in turn.
    /// </summary>
    public void Play()
    {
        ParticleSystem0.GetComponent<ParticleSystem>().Play();
        ParticleSystem1.GetComponent<ParticleSystem>().Play();
        ParticleSystem2.GetComponent<ParticleSystem>().Play();
        ParticleSystem3.GetComponent<ParticleSystem>().Play();
        ParticleSystem4.GetComponent<ParticleSystem>().Play();
    }

    public void Stop()
    {
        ParticleSystem0.GetComponent<ParticleSystem>().Stop();
        ParticleSystem1.GetComponent<ParticleSystem>().Stop();
        ParticleSystem2.GetComponent<ParticleSystem>().Stop();
        ParticleSystem3.GetComponent<ParticleSystem>().Stop();
        ParticleSystem4.GetComponent<ParticleSystem>().Stop();

        // Stop on its own only ends emission and lets live particles finish; Clear then removes
        // them, so the effect disappears at once instead of fading out.
        ParticleSystem0.GetComponent<ParticleSystem>().Clear();
        ParticleSystem1.GetComponent<ParticleSystem>().Clear();
        ParticleSystem2.GetComponent<ParticleSystem>().Clear();
        ParticleSystem3.GetComponent<ParticleSystem>().Clear();
        ParticleSystem4.GetComponent<ParticleSystem>().Clear();
    }
}
