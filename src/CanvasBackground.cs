/*
 * Switches a canvas between numbered backgrounds, each either a prefab spawned as a child or a
 * sprite on a shared Image, and shows or hides them alongside a CanvasAlpha fade. Parallel arrays
 * indexed by the background number hold prices, levels, names and sprites, which the getters
 * return. Display and Disapeer act on whichever child SetBackground last created.
 */
using UnityEngine;
using UnityEngine.UI;


public class CanvasBackground : MonoBehaviour
{
    public GameObject imageBackground;
    public string[] prices;
    public string[] Levels;
    public string[] backgroundName;
    public Sprite[] imageBackgroundsSmall;
    public Sprite[] imageBackgrounds;
    public GameObject[] preBackgrounds;
    GameObject background;
    CanvasGroup group;
    int currentNo;

    private void Awake()
    {
        group = GetComponent<CanvasGroup>();
    }
    private void Update()
    {
        // Each frame, alpha below 0.1 is snapped to zero, so a fade that stops near zero ends
        // fully transparent.
        if (group.alpha < 0.1)
        {
            group.alpha = 0;
        }
    }

    public void SetBackground(int no)
    {
        currentNo = no;
        Destroy(background);
        background = null;
        // The number must index both preBackgrounds and imageBackgrounds; a null prefab slot falls
        // back to the sprite Image.
        if(preBackgrounds[no] != null)
        {
            GameObject obj = Instantiate(preBackgrounds[no]);
            obj.transform.SetParent(gameObject.transform);
            background = obj;
            imageBackground.SetActive(false);
        }
        else
        {
            imageBackground.SetActive(true);
        }

        // The sprite is set even while the Image is hidden, so Disapeer can reveal the matching
        // picture.
        imageBackground.GetComponent<Image>().sprite = imageBackgrounds[no];
    }
    public int GetCurrentNo()
    {
        return currentNo;
    }
    public void ChangeNowAndNext()
    {
    }

    public string[] GetPrice()
    {
        return prices;
    }
    public string[] GetLevel()
    {
        return Levels;
    }
    public string[] GetBackgroundName()
    {
        return backgroundName;
    }
        public Sprite[] GetImageBackgroundsSmall()
    {
        return imageBackgroundsSmall;
    }
    public Sprite[] GetImageBackgrounds()
    {
        return imageBackgrounds;
    }
    public GameObject GetPreBackgrounds(int count)
    {
        return preBackgrounds[count];
    }
    public void Display()
    {
        gameObject.GetComponent<CanvasAlpha>().Display();
        if (background != null)
        {
            background.SetActive(true);
            imageBackground.SetActive(false);

        }
        else
        {
            imageBackground.SetActive(true);

        }


    }
    public void Disapeer()
    {

        gameObject.GetComponent<CanvasAlpha>().Disapper();
        if (background != null)
        {
            background.SetActive(false);
            // Both branches leave the Image active after hiding.
            imageBackground.SetActive(true);
        }
        else
        {
            imageBackground.SetActive(true);
        }
    }
}
