/*
 * Makes a child image named "ImageCurrent" pulse while the button is current. Update alternates
 * SmoothDamp toward alpha 0.5 and alpha 0 over a 1-second smoothTime, switching direction once
 * within 0.01 of the goal. ClearCurrent stops the pulse and hides the image immediately.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonCurrent : MonoBehaviour
{
    private Image imageCurrent;
    private bool isCurrent = false;
    private bool isFadingIn = true;
    private float alpha = 0;
    private float velocity = 0;
    private readonly float minAlpha = 0;
    private readonly float smoothTime = 1f;
    private readonly float maxAlpha = 0.5f;
    private void Awake()
    {
        imageCurrent = transform.Find("ImageCurrent").gameObject.GetComponent<Image>();
    }

    private void Update()
    {
        if (isCurrent)
        {
            if (isFadingIn)
            {
                //渐显
                alpha = imageCurrent.color.a;
                // Alpha is read back from the image each frame, so a change made elsewhere is
                // picked up.
                alpha = Mathf.SmoothDamp(alpha, maxAlpha, ref velocity, smoothTime);
                imageCurrent.color = new Color(1, 1, 1, alpha);
                // The 0.01 margin is needed because SmoothDamp approaches its goal gradually and
                // may never reach 0.5 exactly.
                if (maxAlpha - alpha < 0.01)
                {
                    isFadingIn = false;
                }
            }
            else
            {
                //渐隐
                alpha = imageCurrent.color.a;
                alpha = Mathf.SmoothDamp(alpha, minAlpha, ref velocity, smoothTime);
                imageCurrent.color = new Color(1, 1, 1, alpha);
                if (alpha - minAlpha < 0.01)
                {
                    isFadingIn = true;
                }
            }
        }
    }

    public void SetCurrent()
    {
        isCurrent = true;
    }
    public void ClearCurrent()
    {
        isCurrent = false;
        // Fetches the image again so ClearCurrent works even before Awake runs.
        imageCurrent = transform.Find("ImageCurrent").gameObject.GetComponent<Image>();
        imageCurrent.color = new Color(1, 1, 1, 0);
    }
}
