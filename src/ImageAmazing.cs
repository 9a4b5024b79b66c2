using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The image shown on a win: it scales and fades in, and scales and fades away.
/// </summary>
public class ImageAmazing : MonoBehaviour
{
    private RectTransform rect;
    private Image image;
    private Vector3 targetScale = Vector3.zero;
    private Vector3 velocity = Vector3.zero;
    private float targetAlpha = 0;
    private float velocityAlpha = 0;
    private readonly float smoothTime = 0.1f;

    private void Awake()
    {
        rect = gameObject.GetComponent<RectTransform>();
        image = gameObject.GetComponent<Image>();
    }

    private void Update()
    {
        rect.localScale = Vector3.SmoothDamp(rect.localScale, targetScale, ref velocity, smoothTime);
        Color c = image.color;
        image.color = new Color(c.r, c.g, c.b, Mathf.SmoothDamp(c.a, targetAlpha, ref velocityAlpha, smoothTime));
    }

    public void Display()
    {
        targetScale = Vector3.one;
        targetAlpha = 1;
    }

    public void Disapper()
    {
        targetScale = Vector3.zero;
        targetAlpha = 0;
    }
}
