/*
 * At intervals of playInterval seconds, varied randomly by up to randomIntervalBiasWeight either
 * way, restarts one randomly chosen particle system from crowd.
 */
using UnityEngine;

public class DynamicBirdController : MonoBehaviour
{
    public ParticleSystem[] crowd;
    private float nextPlayTime;
    public float playInterval = 33;
    public float randomIntervalBiasWeight = 0.1f;

    void Awake()
    {
        nextPlayTime = Time.time;
    }

    // Update is called once per frame
    void Update()
    {
        if (nextPlayTime <= Time.time)
        {
            nextPlayTime = Time.time + playInterval * (1 + Random.Range(-randomIntervalBiasWeight, randomIntervalBiasWeight));
            // Truncating a float in [0, Length - 0.01] yields an index from 0 to Length - 1.
            int id = (int)Random.Range(0, crowd.Length - 0.01f);
            crowd[id].Stop();
            crowd[id].Play();
        }
    }
}
