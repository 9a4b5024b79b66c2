/*
 * Plays six tile drop clips one after another. Play starts clip 0, and Update switches to the next
 * clip each time the source falls silent, until index 5 has played.
 */
using UnityEngine;

public class TileDrop : MonoBehaviour
{

    public AudioClip[] TileDrops;

    AudioSource source;

    int count;

    bool isStart;

    void Awake()
    {

        source = GetComponent<AudioSource>();

      

    }

    // Update is called once per frame
    void Update()
    {
        if(isStart && !source.isPlaying)
        {
            // Stops after index 5, so TileDrops needs at least six clips.
            if(count + 1 < 6)
            {
                count++;
                source.clip = TileDrops[count];
                source.Play();
            }
            else
            {
                isStart = false;
            }
            
        }

    }

    public void Play()
    {
        if (source.isPlaying)
            source.Stop();

        count = 0;
        source.clip = TileDrops[count];
        source.Play();

        isStart = true;
    }
}
