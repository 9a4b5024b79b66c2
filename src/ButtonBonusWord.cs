/*
 * Drives a bonus-word button. Each frame, Update eases the CanvasGroup alpha toward targetAlpha
 * and the progress fill toward targetAmount with SmoothDamp, so Display, Disapper and SetTarget
 * only change targets. SetAmount makes the fill jump at once. PlayAnimationBonus plays the
 * particles and sets isPlayBonus for 1.2 seconds, during which PlayAnimation skips the "PingPong"
 * clip.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonBonusWord : MonoBehaviour
{
    public GameObject ImageProgress;
    public GameObject ParticleSystemBonus;
    private Image imageProgress;
    private float targetAmount = 0f;
    private float fillVelocity = 0;
    private Animation buttonAnimation;
    private CanvasGroup group;
    private float targetAlpha = 0;
    private float velocity = 0;
    private bool isPlayBonus = false;
    private readonly float smoothTime = 0.1f;

    private void Awake()
    {
        imageProgress = ImageProgress.GetComponent<Image>();
        buttonAnimation = GetComponent<Animation>();
        group = gameObject.GetComponent<CanvasGroup>();
    }

    private void Update()
    {
        group.alpha = Mathf.SmoothDamp(group.alpha, targetAlpha, ref velocity, smoothTime);
        imageProgress.fillAmount = Mathf.SmoothDamp(imageProgress.fillAmount, targetAmount, ref fillVelocity, smoothTime);
    }

    public void PlayAnimation()
    {
        if (!isPlayBonus)
        {
            // Stopping first makes a repeat call restart the clip from its beginning.
            if (buttonAnimation.isPlaying)
            {
                buttonAnimation.Stop("PingPong");
            }
            buttonAnimation.Play("PingPong");
        }

    }
    public void PlayAnimationBonus()
    {
        PlayParticle();
        isPlayBonus = true;
        // Invoke finds the method by its name string, so renaming ResetIsPlayBonus would leave
        // isPlayBonus set.
        Invoke("ResetIsPlayBonus", 1.2f);
    }
    public void Display()
    {
        targetAlpha = 1;
        group.interactable = true;
    }

    public void Disapper()
    {
        targetAlpha = 0;
        group.interactable = false;
    }

    public void SetAmount(int i, int j)
    {
        // Setting fillAmount as well as the target skips the easing; SetAmount(3, 4) shows 0.75
        // immediately.
        imageProgress.fillAmount = (float)i / (float)j;
        targetAmount = (float)i / (float)j;

    }
    public void SetTarget(int i, int j)
    {
        targetAmount = (float)i / (float)j;
    }
    public void ResetIsPlayBonus()
    {
        isPlayBonus = false;
    }
    public void PlayParticle()
    {
        ParticleSystemBonus.GetComponent<ParticleSystem>().Play();
    }
}
