/*
 * Switches a button between showing a price and showing a count badge, depending on the integer
 * passed to SetCount. Each call rewrites the sprite, visibility and alpha of all four linked
 * objects, so the result depends only on the last count given.
 */
using System;
using UnityEngine;

public class ButtonReset : MonoBehaviour
{
    public GameObject TextPrice;
    public GameObject ImageGold;
    public GameObject ImageCount;
    public GameObject TextCount;

    public Sprite sprite1;
    public Sprite sprite2;

    /// <summary>
    /// Three cases: 0 shows the price, below 100 shows the number, and 100 or more shows "99+".
    /// Negative values take the middle branch, so -3 displays "-3".
    /// </summary>
    public void SetCount(int count)
    {
        // The count elements are hidden by setting alpha to 0 rather than being deactivated, while
        // the price's parent object is reactivated.
        if(count == 0) {
            gameObject.GetComponent<UnityEngine.UI.Image>().sprite = sprite1;
            TextPrice.transform.parent.gameObject.SetActive(true);
            TextPrice.GetComponent<UnityEngine.UI.Text>().color = new UnityEngine.Color(1, 1, 1, 1);
            ImageGold.GetComponent<UnityEngine.UI.Image>().color = new UnityEngine.Color(1, 1, 1, 1);
            ImageCount.GetComponent<UnityEngine.UI.Image>().color = new UnityEngine.Color(1, 1, 1, 0);
            TextCount.GetComponent<UnityEngine.UI.Text>().color = new UnityEngine.Color(1, 1, 1, 0);
        }
        else if (count < 100)
        {
            gameObject.GetComponent<UnityEngine.UI.Image>().sprite = sprite2;
            // Deactivating the price's parent hides the price group.
            TextPrice.transform.parent.gameObject.SetActive(false);
            TextPrice.GetComponent<UnityEngine.UI.Text>().color = new UnityEngine.Color(1, 1, 1, 0);
            ImageGold.GetComponent<UnityEngine.UI.Image>().color = new UnityEngine.Color(1, 1, 1, 0);
            ImageCount.GetComponent<UnityEngine.UI.Image>().color = new UnityEngine.Color(1, 1, 1, 1);
            TextCount.GetComponent<UnityEngine.UI.Text>().color = new UnityEngine.Color(1, 1, 1, 1);
            TextCount.GetComponent<UnityEngine.UI.Text>().text = Convert.ToString(count);
        }
        else
        {
            gameObject.GetComponent<UnityEngine.UI.Image>().sprite = sprite2;
            TextPrice.transform.parent.gameObject.SetActive(false);
            TextPrice.GetComponent<UnityEngine.UI.Text>().color = new UnityEngine.Color(1, 1, 1, 0);
            ImageGold.GetComponent<UnityEngine.UI.Image>().color = new UnityEngine.Color(1, 1, 1, 0);
            ImageCount.GetComponent<UnityEngine.UI.Image>().color = new UnityEngine.Color(1, 1, 1, 1);
            TextCount.GetComponent<UnityEngine.UI.Text>().color = new UnityEngine.Color(1, 1, 1, 1);
            // Caps the label so that, for example, 150 shows "99+".
            TextCount.GetComponent<UnityEngine.UI.Text>().text = "99+";
        }        
    }
}
