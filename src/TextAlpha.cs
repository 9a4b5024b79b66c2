/*
 * Fades the Text's alpha toward a target of 1 or 0, which Display and Disapper set, easing with
 * SmoothDamp each frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextAlpha : MonoBehaviour
{

  
    Text text;
    float alpha;
    readonly float smoothTime = 0.1f;
    float targetAlpha;
    float velocity = 0;

    private void Awake()
    {
        text = GetComponent<Text>();



        

    }

    private void Update()
    {
        alpha = text.color.a;
        alpha = Mathf.SmoothDamp(alpha, targetAlpha, ref velocity, smoothTime);
        // Rebuilds the color as white, so any other tint on the Text is replaced.
        text.color = new Color(1, 1, 1, alpha);
    }

    public void Display()
    {
        targetAlpha = 1f;

    }
    public void Disapper()
    {
        targetAlpha = 0.0f;
    }

   
}
