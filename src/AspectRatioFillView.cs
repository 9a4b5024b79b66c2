/*
 * Sizes a UI Image so its sprite covers the whole screen without distortion. Start compares the
 * screen's width-to-height ratio with the sprite's. If the screen is relatively wider, the rect is
 * stretched across the width and the AspectRatioFitter derives the height; otherwise it is
 * stretched vertically and the width follows. Awake must cache the three components before Start
 * uses them.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(AspectRatioFitter))]
public class AspectRatioFillView : MonoBehaviour
{
    private AspectRatioFitter scaleFitter;
    private Image img;
    private RectTransform rt;

    private void Awake()
    {
        scaleFitter = GetComponent<AspectRatioFitter>();
        img = GetComponent<Image>();
        rt = GetComponent<RectTransform>();
    }
    // Use this for initialization
    void Start()
    {
        if (img.sprite != null)
        {
            setImageScaleToFillScreen();
        }
    }

    private void setImageScaleToFillScreen()
    {
        // Casts to float before dividing, since integer division would turn 1920/1080 into 1
        // instead of about 1.78.
        float screenAspectRatio = (float)Screen.width / Screen.height;

        float imageAspectRatio = img.sprite.rect.width / img.sprite.rect.height;

        // Example: a 16:9 screen (1.78) with a 4:3 sprite (1.33) takes this branch, so the width
        // fills the screen and the height becomes width / 1.33, overflowing the top and bottom.
        if (screenAspectRatio >= imageAspectRatio)
        {
            rt.pivot = new Vector2(0.5f, 0.5f);
            rt.anchorMin = new Vector2(0f, 0.5f);
            rt.anchorMax = new Vector2(1f, 0.5f);

            ExpandView.SetRect(rt, -2, -2, -2, -2);

            scaleFitter.aspectMode = AspectRatioFitter.AspectMode.WidthControlsHeight;
        }
        else
        {
            rt.pivot = new Vector2(0.5f, 0.5f);
            rt.anchorMin = new Vector2(0.5f, 0f);
            rt.anchorMax = new Vector2(0.5f, 1f);

            ExpandView.SetRect(rt, -2, -2, -2, -2);

            scaleFitter.aspectMode = AspectRatioFitter.AspectMode.HeightControlsWidth;
        }

        // The fitter gets the sprite's ratio, not the screen's, so the image keeps its own
        // proportions whichever side is driving.
        scaleFitter.aspectRatio = imageAspectRatio;

    }
}
