using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One chapter's card in the level list: a header with the chapter's number, and ten level buttons
/// (levels chapter*10+1 to chapter*10+10), each with a number, a lock and a current-level mark.
/// </summary>
public class ImageChapter : MonoBehaviour
{
    public GameObject controlMain;
    public GameObject canvasLevel;

    private GameObject buttonChapter;
    private GameObject levels;
    private GameObject[] buttonLevels;
    private bool[] locks;
    private int chapter;
    private GameObject chapterControl;
    private RectTransform rect;
    private float targetHeight = 180;
    private float velocity = 0;
    private readonly float smoothTime = 0.1f;

    /// <summary>
    /// Looks up the header and the ten level buttons by name and joins their taps.
    /// </summary>
    public void FindComponent()
    {
        rect = gameObject.GetComponent<RectTransform>();
        buttonChapter = transform.Find("ButtonChapter").gameObject;
        levels = transform.Find("Levels").gameObject;
        buttonLevels = new GameObject[10];
        locks = new bool[10];
        for (int i = 0; i < 10; i++)
        {
            int count = i;
            buttonLevels[i] = levels.transform.Find("Level" + (i + 1)).gameObject;
            buttonLevels[i].GetComponent<Button>().onClick.AddListener(() => {
                PressLevel(count);
            });
        }
        buttonChapter.GetComponent<Button>().onClick.AddListener(() => {
            controlMain.GetComponent<ControlMain>().PlaySoundClick();
            if (chapterControl.GetComponent<ChapterControl>().IsExpand())
            {
                canvasLevel.GetComponent<CanvasLevel>().SetCollapse(chapter);
                chapterControl.GetComponent<ChapterControl>().Collapse();
            }
            else
            {
                canvasLevel.GetComponent<CanvasLevel>().SetExpand(chapter);
                chapterControl.GetComponent<ChapterControl>().Expand();
            }
        });
    }

    private void Update()
    {
        if (rect != null)
        {
            float height = Mathf.SmoothDamp(rect.sizeDelta.y, targetHeight, ref velocity, smoothTime);
            rect.sizeDelta = new Vector2(rect.sizeDelta.x, height);
        }
    }

    /// <summary>
    /// A level that can be played starts as the main menu's LEVEL button does; a locked one does
    /// nothing.
    /// </summary>
    public void PressLevel(int i)
    {
        if (!locks[i])
        {
            controlMain.GetComponent<ControlMain>().PlaySoundClick();
            controlMain.GetComponent<ControlMain>().SetLevel(chapter * 10 + i);
            controlMain.GetComponent<ControlMain>().DisplayCanvasGameTips();
        }
    }

    public void SetChapter(int i)
    {
        chapter = i;
        buttonChapter.transform.Find("Text").gameObject.GetComponent<Text>().text = "CHAPTER " + (chapter + 1);
        for (int j = 0; j < 10; j++)
        {
            buttonLevels[j].transform.Find("Text").gameObject.GetComponent<Text>().text = (chapter * 10 + j + 1) + "";
        }
    }

    public void SetChapterControl(GameObject g)
    {
        chapterControl = g;
    }

    public void Expand()
    {
        targetHeight = 1200;
        levels.SetActive(true);
    }

    public void ExpandNow()
    {
        Expand();
        rect.sizeDelta = new Vector2(rect.sizeDelta.x, targetHeight);
    }

    public void Collapse()
    {
        targetHeight = 180;
        levels.SetActive(false);
    }

    public void CollapseNow()
    {
        Collapse();
        rect.sizeDelta = new Vector2(rect.sizeDelta.x, targetHeight);
    }

    public void SetLockAll()
    {
        SetLock(-1);
    }

    /// <summary>
    /// Levels 0..i of the chapter can be played; the rest are locked.
    /// </summary>
    public void SetLock(int i)
    {
        for (int j = 0; j < 10; j++)
        {
            locks[j] = j > i;
            buttonLevels[j].transform.Find("ImageLock").gameObject.SetActive(locks[j]);
        }
    }

    public void SetUnlockAll()
    {
        SetLock(9);
    }

    public void SetCurrent(int i)
    {
        ClearCurrentAll();
        buttonLevels[i].transform.Find("ButtonCurrent").gameObject.GetComponent<ButtonCurrent>().SetCurrent();
    }

    public void ClearCurrentAll()
    {
        foreach (GameObject button in buttonLevels)
        {
            button.transform.Find("ButtonCurrent").gameObject.GetComponent<ButtonCurrent>().ClearCurrent();
        }
    }
}
