using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One image of the level-complete screen: it fades in and out, plays and stops its Animation, and
/// ResetStatus puts it back where and as it was placed.
/// </summary>
public class ImageAnimation : MonoBehaviour
{
    public string clip = "ImageAnimation";

    private RectTransform rect;
    private Image image;
    private Animation anim;
    private Vector3 position;
    private Vector3 scale;
    private Vector3 angles;
    private float targetAlpha = 0;
    private float velocity = 0;
    private readonly float smoothTime = 0.1f;

    private void Awake()
    {
        rect = gameObject.GetComponent<RectTransform>();
        image = gameObject.GetComponent<Image>();
        anim = gameObject.GetComponent<Animation>();
        position = rect.anchoredPosition3D;
        scale = rect.localScale;
        angles = rect.eulerAngles;
    }

    private void Update()
    {
        Color c = image.color;
        image.color = new Color(c.r, c.g, c.b, Mathf.SmoothDamp(c.a, targetAlpha, ref velocity, smoothTime));
    }

    public void ResetStatus()
    {
        anim.Stop();
        rect.anchoredPosition3D = position;
        rect.localScale = scale;
        rect.eulerAngles = angles;
    }

    public void Display()
    {
        targetAlpha = 1;
    }

    public void Disapper()
    {
        targetAlpha = 0;
    }

    public void Play()
    {
        anim.Play(clip);
    }

    public void Stop()
    {
        anim.Stop();
    }
}
