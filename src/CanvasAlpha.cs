/*
 * Fades a CanvasGroup toward a target alpha each frame. Display and Disapper set that target and
 * switch raycast blocking at once, so a canvas that is fading out stops taking clicks immediately.
 */
using UnityEngine;
using UnityEngine.UI;

public class CanvasAlpha : MonoBehaviour
{
    private CanvasGroup group;
    private float targetAlpha = 0;
    private float velocity = 0;
    private readonly float smoothTime = 0.1f;

    private void Awake()
    {
        group = gameObject.GetComponent<CanvasGroup>();
    }

    private void Update()
    {
        group.alpha = Mathf.SmoothDamp(group.alpha, targetAlpha, ref velocity, smoothTime);
    }

    public void Display()
    {
        targetAlpha = 1;
        group.blocksRaycasts = true;
    }

    public void Disapper()
    {
        targetAlpha = 0;
        group.blocksRaycasts = false;
    }
}
