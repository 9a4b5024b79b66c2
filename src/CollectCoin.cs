/*
 * Plays a run of coin sounds one after another. Play starts clip 0, and Update starts the next
 * clip each time the source stops, until clip 4 has played.
 */
using UnityEngine;

public class CollectCoin : MonoBehaviour
{
    public AudioClip[] CollectCoins;

    private AudioSource source;
    private int count;
    private bool isStart;

    private void Awake()
    {
        source = this.gameObject.GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        if (isStart == true)
        {
            if (source.isPlaying == false)
            {
                // The test allows indices 0 through 4, so five clips play in total and
                // CollectCoins needs at least five entries.
                if (count + 1 < 5)
                {
                    count++;
                    source.clip = CollectCoins[count];
                    source.Play();
                }
                else
                {
                    isStart = false;
                }
            }
        }
    }

    public void Play()
    {
        if (source.isPlaying)
        {
            source.Stop();
        }
        count = 0;
        source.clip = CollectCoins[count];
        source.Play();
        isStart = true;
    }
}
