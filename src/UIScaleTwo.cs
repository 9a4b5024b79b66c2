/*
 * Eases a UI element's RectTransform scale toward a target each frame with SmoothDamp. Display
 * overshoots to 1.2 and then settles at 1, Disapper shrinks to zero, and DisplayWithoutAnimation
 * snaps to 1.
 */
using UnityEngine;

public class UIScaleTwo : MonoBehaviour
{
    private bool isPopping = false;

    private RectTransform rect;
    private Vector3 targetScale = Vector3.zero;
    private Vector3 velocity = Vector3.zero;
    readonly float smoothTime1 = 0.1f;
    readonly float smoothTime2 = 0.03f;

    void Awake()
    {
        // Update and DisplayWithoutAnimation need this RectTransform cached before they run.
        rect = gameObject.GetComponent<RectTransform>();
    }

    void Update()
    {
        if (isPopping)
        {
            if (targetScale.x - rect.localScale.x > 0.01f)
            {
                rect.localScale = Vector3.SmoothDamp(rect.localScale, targetScale, ref velocity, smoothTime1);
                return;
            }
            else
            {
                // isPopping stays set after settling, so this branch keeps pinning the target at 1
                // with the 0.03 smoothing time every frame.
                targetScale = Vector3.one;
                rect.localScale = Vector3.SmoothDamp(rect.localScale, targetScale, ref velocity, smoothTime2);
            }

        }
        else
        {
            rect.localScale = Vector3.SmoothDamp(rect.localScale, targetScale, ref velocity, smoothTime1);
        }
    }

    public void Display()
    {
        isPopping = true;
        targetScale = Vector3.one * 1.2f;
    }

    public void DisplayWithoutAnimation()
    {
        isPopping = false;
        rect.localScale = Vector3.one;
        targetScale = Vector3.one;
    }

    public void Disapper()
    {
        isPopping = false;
        targetScale = Vector3.zero;
    }
}
