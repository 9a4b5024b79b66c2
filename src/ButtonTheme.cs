/*
 * Shows one entry in a list of background themes. SetCount fixes the index and fills the
 * thumbnail, name, required level and price from the CanvasBackground arrays at that index. A
 * click plays the click sound. Then, if the entry is unlocked, it applies the background and goes
 * back; otherwise it opens the buy dialog with the thumbnail and index. SetIsCurrent and SetIsNew
 * show or hide their markers through alpha, and SetIsUnlock toggles the lock image's active state.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonTheme : MonoBehaviour
{
    public GameObject controlMain;
    public GameObject canvasBackground;
    public GameObject ImageTheme;
    public GameObject TextName;
    public GameObject TextLevel;
    public GameObject ButtonUnlock;
    public GameObject TextPrice;
    public GameObject ImageCurrent;
    public GameObject ImageUnlock;
    public GameObject ImageNew;

    private int count;
    private bool isCurrent = false;
    private bool isUnlock = false;
    private bool isNew = false;

    private void Awake()
    {
        gameObject.GetComponent<Button>().onClick.AddListener(() =>
        {
            controlMain.GetComponent<ControlMain>().PlaySoundClick();
            // isUnlock is read at click time and defaults to false, so until SetIsUnlock(true)
            // runs, clicks go to the buy dialog.
            if (isUnlock)
            {
                controlMain.GetComponent<ControlMain>().ChangeBackground(count);
                controlMain.GetComponent<ControlMain>().CanvasBack();
            }
            else
            {
                controlMain.GetComponent<ControlMain>().ShowCanvasBuyTheme(ImageTheme.GetComponent<Image>().sprite, count);
            }

        });
    }

    public void SetCount(int i)
    {
        count = i;
        // count must be a valid index into every CanvasBackground list, or these lookups throw.
        ImageTheme.GetComponent<Image>().sprite = canvasBackground.GetComponent<CanvasBackground>().GetImageBackgroundsSmall()[count];
        TextName.GetComponent<Text>().text = canvasBackground.GetComponent<CanvasBackground>().GetBackgroundName()[count];
        // Example: a level entry of 5 shows "Reach" and "Level 5" on two lines.
        TextLevel.GetComponent<Text>().text = "Reach\nLevel " + canvasBackground.GetComponent<CanvasBackground>().GetLevel()[count];
        TextPrice.GetComponent<Text>().text = canvasBackground.GetComponent<CanvasBackground>().GetPrice()[count];
    }

    public void SetIsCurrent(bool flag)
    {
        isCurrent = flag;
        if (isCurrent)
        {
            ImageCurrent.GetComponent<Image>().color = new Color(1, 1, 1, 1);
        }
        else
        {
            ImageCurrent.GetComponent<Image>().color = new Color(1, 1, 1, 0);
        }
    }
    public void SetIsNew(bool flag)
    {
        isNew = flag;
        if (isNew)
        {
            ImageNew.GetComponent<Image>().color = new Color(1, 1, 1, 1);
        }
        else
        {
            ImageNew.GetComponent<Image>().color = new Color(1, 1, 1, 0);
        }
    }
    public void SetIsUnlock(bool flag)
    {
        if (flag)
        {
            isUnlock = true;
            ImageUnlock.SetActive(false);
        }
        else
        {
            isUnlock = false;
            ImageUnlock.SetActive(true);
        }
    }

    /// <summary>
    /// Replaces only the thumbnail and leaves count unchanged, so a later click still uses the
    /// index from SetCount.
    /// </summary>
    public void SetBackground(Sprite background)
    {
        ImageTheme.GetComponent<Image>().sprite = background;
    }


}
