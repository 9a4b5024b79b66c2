/*
 * Plays either the Vibration or the Shake clip on the attached Animation, stopping whatever is
 * already playing first.
 */
using UnityEngine;

public class ImageSelect : MonoBehaviour
{
    private Animation imageAnimation;

    void Awake()
    {
        imageAnimation = GetComponent<Animation>();
    }

    public void PlayAnimationVibration()
    {
        if (imageAnimation.isPlaying)
        {
            imageAnimation.Stop();
        }
        imageAnimation.Play("Vibration");
    }

    public void PlayAnimationShake()
    {
        if (imageAnimation.isPlaying)
        {
            imageAnimation.Stop();
        }
        imageAnimation.Play("Shake");
    }
}
