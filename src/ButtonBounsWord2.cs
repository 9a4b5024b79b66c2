/*
 * Eases a progress image each frame toward targetAmount. SetTarget changes only the target, so the
 * bar animates, while SetAmount sets both the fill and the target, so the bar jumps.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonBounsWord2 : MonoBehaviour
{
    public GameObject ImageProgress;

    private Image imageProgress;
    private float targetAmount = 0f;
    private float velocity = 0;
    private readonly float smoothTime = 0.1f;

    private void Awake()
    {
        imageProgress = ImageProgress.GetComponent<Image>();
    }

    private void Update()
    {
        imageProgress.fillAmount = Mathf.SmoothDamp(imageProgress.fillAmount, targetAmount, ref velocity, smoothTime);
    }

    public void SetAmount(int i, int j)
    {
        imageProgress.fillAmount = (float)i / (float)j;
        targetAmount = (float)i / (float)j;

    }
    public void SetTarget(int i, int j)
    {
        targetAmount = (float)i / (float)j;
    }
}
