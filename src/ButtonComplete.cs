/*
 * Shows a completed-word button that fades through its CanvasGroup and drives Animator booleans. A
 * click is ignored while ControlMain reports IsOperate; otherwise it plays the click sound and
 * opens the word canvas with the current label. Show sets "Before" at once and, 0.6 seconds later
 * through ShowNow, fades in and sets "Show". ToNormal clears both flags and restores the
 * interaction that Hide turns off.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonComplete : MonoBehaviour
{
    public GameObject controlMain;
    public GameObject image1;
    public GameObject image2;
    public GameObject text1;
    private Text text;
    private CanvasGroup group;
    private float targetAlpha = 0;
    private float velocity = 0;
    private Animator anim;

    private readonly float smoothTime = 0.1f;

    private void Awake()
    {
        anim = gameObject.GetComponent<Animator>();
        group = gameObject.GetComponent<CanvasGroup>();
        text = transform.Find("TextButtonComplete").gameObject.GetComponent<Text>();
        gameObject.GetComponent<Button>().onClick.AddListener(() =>
        {
            if (!controlMain.GetComponent<ControlMain>().IsOperate())
            {
                controlMain.GetComponent<ControlMain>().PlaySoundClick();
                // Reads text.text at click time, so the label most recently given to SetText is
                // passed on.
                controlMain.GetComponent<ControlMain>().ShowCanvasWord(text.text);
            }

        });

    }

    private void Update()
    {
        group.alpha = Mathf.SmoothDamp(group.alpha, targetAlpha, ref velocity, smoothTime);
    }

    public void SetText(string s)
    {
        // Looks the child up again so SetText works even when called before Awake has cached it.
        text = transform.Find("TextButtonComplete").gameObject.GetComponent<Text>();
        text.text = s;
    }

    public void Show()
    {


        Invoke("ShowNow", 0.6f);
        anim.SetBool("Before", true);
    }
    public void ShowNow()
    {
        targetAlpha = 1;
        anim.SetBool("Show", true);
    }

    public void Hide()
    {
        targetAlpha = 0;
        group.interactable = false;
    }

    public void ToNormal()
    {
        anim.SetBool("Before", false);
        anim.SetBool("Show", false);
        group.interactable = true;
    }
}
