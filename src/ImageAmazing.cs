using UnityEngine;

/// <summary>
/// The image shown on a win: it scales and fades in, and scales and fades away.
/// </summary>
public class ImageAmazing : MonoBehaviour
{
    public void Display()
    {
        gameObject.GetComponent<UIScale>().Display();
        gameObject.GetComponent<UIAlpha>().Display();
    }

    public void Disapper()
    {
        gameObject.GetComponent<UIScale>().Disapper();
        gameObject.GetComponent<UIAlpha>().Disapper();
    }
}
