using UnityEngine;

/// <summary>
/// One image of the level-complete screen: it fades in and out, plays and stops its Animation, and
/// ResetStatus puts it back where and as it was placed.
/// </summary>
public class ImageAnimation : MonoBehaviour
{
    public string clip = "ImageAnimation";

    private RectTransform rect;
    private Animation anim;
    private Vector3 position;
    private Vector3 scale;
    private Vector3 angles;

    private void Awake()
    {
        rect = gameObject.GetComponent<RectTransform>();
        anim = gameObject.GetComponent<Animation>();
        position = rect.anchoredPosition3D;
        scale = rect.localScale;
        angles = rect.eulerAngles;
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
        gameObject.GetComponent<UIAlpha>().Display();
    }

    public void Disapper()
    {
        gameObject.GetComponent<UIAlpha>().Disapper();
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
