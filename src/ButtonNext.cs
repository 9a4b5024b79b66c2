/*
 * Animates the next-level button's scale and then triggers an interstitial. Display starts a
 * two-phase pop: Update eases the scale toward 1.1 with smoothTime1, then snaps and retargets to 1
 * with the faster smoothTime2. On reaching 1 it re-enables the button and asks ControlMain for an
 * interstitial. Disapper cancels the pop and eases the scale to zero. Both phases share
 * targetScale and velocity, and only x is compared with the goal, which holds because every target
 * is uniform.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonNext : MonoBehaviour
{
    private bool isGrowing = false;
    public GameObject controlMain;
    public GameObject ParticleSystem11;
    public GameObject ParticleSystem12;
    public GameObject ParticleSystem13;
    public GameObject ParticleSystem14;
    private Animation buttonAnimation;
    private RectTransform rect;
    private bool displayFlag = false;
    private bool disapperFlag = false;
    private Vector3 targetScale = Vector3.zero;
    private Vector3 velocity = Vector3.zero;
    private readonly float smoothTime1 = 0.1f;
    private readonly float smoothTime2 = 0.03f;

    private void Awake()
    {
        rect = gameObject.GetComponent<RectTransform>();
        buttonAnimation = gameObject.GetComponent<Animation>();

        // Doubles the playback rate of the ping-pong clip; indexing by name requires that clip to
        // exist on the Animation component.
        buttonAnimation["ButtonNextPingPong"].speed = 2;
    }

    private void Update()
    {
        if (displayFlag)
        {
            if (isGrowing)
            {
                rect.localScale = Vector3.SmoothDamp(rect.localScale, targetScale, ref velocity, smoothTime1);
                // Once x is within 0.01 of 1.1, the scale snaps to 1.1 and targetScale becomes 1,
                // so the next frame starts the settle phase.
                if (Mathf.Abs(targetScale.x - rect.localScale.x) < 0.01)
                {
                    rect.localScale = targetScale;
                    targetScale = Vector3.one;
                    isGrowing = false;
                }
            }
            else
            {
                // The shorter smoothTime makes the settle from 1.1 back to 1 quicker than the
                // grow.
                rect.localScale = Vector3.SmoothDamp(rect.localScale, targetScale, ref velocity, smoothTime2);
                if (Mathf.Abs(targetScale.x - rect.localScale.x) < 0.01)
                {
                    rect.localScale = targetScale;
                    displayFlag = false;
                    // Runs once per Display, because displayFlag is cleared just before it.
                    ShowInterstitial();

                }
            }
        }
        if (disapperFlag)
        {
            // Example: shrinking from scale 1, the loop stops once x is below 0.01 and the scale
            // snaps to zero.
            rect.localScale = Vector3.SmoothDamp(rect.localScale, targetScale, ref velocity, smoothTime1);
            if (Mathf.Abs(targetScale.x - rect.localScale.x) < 0.01)
            {
                rect.localScale = targetScale;
                disapperFlag = false;
            }
        }
    }

    public void PlayAnimation()
    {
        if (buttonAnimation.isPlaying)
        {
            buttonAnimation.Stop("ButtonNextPingPong");
        }
        buttonAnimation.Play("ButtonNextPingPong");
    }
    public void PlayAnimationImage()
    {
        if (buttonAnimation.isPlaying)
        {
            buttonAnimation.Stop("ButtonNextImage");
        }
        buttonAnimation.Play("ButtonNextImage");
    }

    public void PlayParticleSystem()
    {
        ParticleSystem11.GetComponent<ParticleSystem>().Play();
        ParticleSystem12.GetComponent<ParticleSystem>().Play();
        ParticleSystem13.GetComponent<ParticleSystem>().Play();
        ParticleSystem14.GetComponent<ParticleSystem>().Play();
    }

    public void ShowInterstitial()
    {
        // Interactability is set true here, at the end of the pop.
        gameObject.GetComponent<Button>().interactable = true;
        controlMain.GetComponent<ControlMain>().ShowInterstitial();
    }

    public void Display()
    {
        // Clearing disapperFlag keeps a pending shrink from pulling against the pop through the
        // shared velocity.
        disapperFlag = false;
        displayFlag = true;
        isGrowing = true;
        // Overshoot target for the pop; isGrowing selects the grow phase.
        targetScale = Vector3.one * 1.1f;
    }

    public void Disapper()
    {
        displayFlag = false;
        disapperFlag = true;
        targetScale = Vector3.zero;
    }

    /// <summary>
    /// Reports the Button's interactable flag, which ShowInterstitial sets true.
    /// </summary>
    public bool GetInteractable()
    {
        return gameObject.GetComponent<Button>().interactable;
    }
}
