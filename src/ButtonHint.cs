/*
 * Sets a hint button's look from the number of hints held. With zero it shows sprite1 and the
 * price with its gold icon. Any other count shows sprite2, hides the price group and shows a count
 * badge, which reads "99+" from 100 up. Hidden text and images are made transparent with alpha 0,
 * while the price's parent object is deactivated.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonHint : MonoBehaviour
{
    public GameObject TextPrice;
    public GameObject ImageGold;
    public GameObject ImageCount;
    public GameObject TextCount;
    public Sprite sprite1;
    public Sprite sprite2;

    public void SetCount(int count)
    {
        // Only zero shows the price; a negative count falls into the next branch and is shown as
        // is. Examples: 42 shows "42" and 150 shows "99+".
        if (count == 0)
        {
            GetComponent<Image>().sprite = sprite1;
            TextPrice.transform.parent.gameObject.SetActive(true);
            TextPrice.GetComponent<Text>().color = new Color(1, 1, 1, 1);
            ImageGold.GetComponent<Image>().color = new Color(1, 1, 1, 1);
            ImageCount.GetComponent<Image>().color = new Color(1, 1, 1, 0);
            TextCount.GetComponent<Text>().color = new Color(1, 1, 1, 0);
        }
        else if(count < 100)
        {
            GetComponent<Image>().sprite = sprite2;
            TextPrice.transform.parent.gameObject.SetActive(false);
            TextPrice.GetComponent<Text>().color = new Color(1, 1, 1, 0);
            ImageGold.GetComponent<Image>().color = new Color(1, 1, 1, 0);
            ImageCount.GetComponent<Image>().color = new Color(1, 1, 1, 1);
            TextCount.GetComponent<Text>().color = new Color(1, 1, 1, 1);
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
}
