using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The gift of every tenth level: hidden and closed when the complete screen starts, shown and
/// opened by Play, and bursting when COLLECT is pressed.
/// </summary>
public class GameObjectGift : MonoBehaviour
{
    public GameObject ImageGiftClose;
    public GameObject ImageGiftOpen;
    public GameObject ParticleSystemBonus;

    public void PlayInit()
    {
        gameObject.GetComponent<CanvasAlpha>().Disapper();
        ImageGiftClose.SetActive(true);
        ImageGiftOpen.SetActive(false);
        gameObject.GetComponent<Animation>().Stop();
    }

    public void Play()
    {
        gameObject.GetComponent<CanvasAlpha>().Display();
        ImageGiftClose.SetActive(false);
        ImageGiftOpen.SetActive(true);
        gameObject.GetComponent<Animation>().Play("GiftOpen");
    }

    public void PlayBonus()
    {
        ParticleSystemBonus.GetComponent<ParticleSystem>().Play();
        gameObject.GetComponent<CanvasAlpha>().Disapper();
    }
}
