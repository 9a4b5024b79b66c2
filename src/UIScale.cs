/*
 * Pops a UI element into view and shrinks it away by easing its RectTransform scale toward a
 * target every frame with SmoothDamp. Display overshoots to 1.1 and then settles at 1, Disapper
 * eases to zero, and DisplayWithoutAnimation snaps to 1.
 */
using UnityEngine;

public class UIScale : MonoBehaviour
{
    private bool isPopping = false;

    private RectTransform rect;
    private Vector3 targetScale = Vector3.zero;
    private Vector3 velocity = Vector3.zero;
    readonly float smoothTime1 = 0.1f;
    readonly float smoothTime2 = 0.03f;

    void Awake()
    {
        rect = gameObject.GetComponent<RectTransform>();
    }

    void Update()
    {
        if (isPopping)
        {
            // Only x is compared here. Once it is within 0.01 of the target (1.095 against 1.1,
            // for example), the target drops to 1 and eases with the shorter time.
            if (targetScale.x - rect.localScale.x > 0.01f)
            {
                rect.localScale = Vector3.SmoothDamp(rect.localScale, targetScale, ref velocity, smoothTime1);
                return;
            }
            else
            {
                targetScale = Vector3.one;
                rect.localScale = Vector3.SmoothDamp(rect.localScale, targetScale, ref velocity, smoothTime2);
            }

        }
        else
        {
            rect.localScale = Vector3.SmoothDamp(rect.localScale, targetScale, ref velocity, smoothTime1);
        }
    }

    public void SetTargetScale(Vector3 v)
    {
        targetScale = v;
    }

    public void Display()
    {
        isPopping = true;
        targetScale = Vector3.one * 1.1f;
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
