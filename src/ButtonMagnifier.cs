/*
 * Sets a magnifier button's look from its item count and can restart a shake clip. SetCount shows
 * sprite1 and the price with its gold icon when the count is zero. Otherwise it shows sprite2 and
 * a count badge reading "99+" from 100 upward. Hidden parts are made transparent, while the
 * price's parent object is deactivated. PlayAnimation relies on Awake having cached the Animation
 * component.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonMagnifier : MonoBehaviour
{
    public GameObject TextPrice;
    public GameObject ImageGold;
    public GameObject ImageCount;
    public GameObject TextCount;

    private Animation ButtonAnimation;
    public Sprite sprite1;
    public Sprite sprite2;

    private void Awake()
    {
        ButtonAnimation = gameObject.GetComponent<Animation>();
    }

    public void SetCount(int count)
    {
        // Zero is the only value that shows the price; negative counts take the next branch.
        if (count == 0)
        {
            GetComponent<Image>().sprite = sprite1;
            TextPrice.transform.parent.gameObject.SetActive(true);
            TextPrice.GetComponent<Text>().color = new Color(1, 1, 1, 1);
            ImageGold.GetComponent<Image>().color = new Color(1, 1, 1, 1);
            ImageCount.GetComponent<Image>().color = new Color(1, 1, 1, 0);
            TextCount.GetComponent<Text>().color = new Color(1, 1, 1, 0);
        }
        else if (count < 100)
        {
            GetComponent<Image>().sprite = sprite2;
            TextPrice.transform.parent.gameObject.SetActive(false);
            TextPrice.GetComponent<Text>().color = new Color(1, 1, 1, 0);
            ImageGold.GetComponent<Image>().color = new Color(1, 1, 1, 0);
            ImageCount.GetComponent<Image>().color = new Color(1, 1, 1, 1);
            TextCount.GetComponent<Text>().color = new Color(1, 1, 1, 1);
            // 99 is the largest count shown literally; for example, 7 becomes "7".
            TextCount.GetComponent<Text>().text = System.Convert.ToString(count);
        }
        else
        {
            GetComponent<Image>().sprite = sprite2;
            TextPrice.transform.parent.gameObject.SetActive(false);
            TextPrice.GetComponent<Text>().color = new Color(1, 1, 1, 0);
            ImageGold.GetComponent<Image>().color = new Color(1, 1, 1, 0);
            ImageCount.GetComponent<Image>().color = new Color(1, 1, 1, 1);
            TextCount.GetComponent<Text>().color = new Color(1, 1, 1, 1);
            TextCount.GetComponent<Text>().text = "99+";
        }
    }

    public void PlayAnimation()
    {
        // Stopping before Play makes a repeat tap restart the vibration from its first frame.
        if (ButtonAnimation.isPlaying)
        {
            ButtonAnimation.Stop("ButtonMagnifierVibration");
        }
        ButtonAnimation.Play("ButtonMagnifierVibration");
    }
}
