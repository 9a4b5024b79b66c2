/*
 * Controls one chapter entry in a scrolling list. While auto is on, it builds its ImageChapter
 * child only when its world y lies inside the top/bottom band and destroys the child once it
 * leaves. Expand, lock and current state are kept in fields, so a newly built child gets them back
 * in CreateImageChapter. Separately, Update eases the entry's anchored position toward
 * targetPosition with SmoothDamp, moving in 1020-unit steps.
 */
using UnityEngine;

public class ChapterControl : MonoBehaviour
{
    public GameObject imageObject;
    private GameObject imageChapter;
    
    private int chapter;
    private bool isAuto;
    private bool isMoving;
    private bool isExpand;
    private RectTransform rect;

    private Vector3 targetPosition ;
    private readonly float smoothTime = 0.1f;
    /// <summary>
    /// SmoothDamp updates this velocity on every call, and it carries over between frames.
    /// </summary>
    private Vector3 velocityV3;

    private int unlock;
    /// <summary>
    /// The value -1 means no lock call has been made yet, so a new child gets no lock state. The
    /// value 0 means all locked, 1 means SetLock with the stored unlock value, and 2 means all
    /// unlocked.
    /// </summary>
    private int unlockStatus = -1;

    private float top;
    private float bottom;
    private bool isCurrent;
    private int currentCount;

    void Awake()
    {
        isAuto = false;
        isMoving = false;
        rect = this.gameObject.GetComponent<RectTransform>();
    }

    // Update is called once per frame
    void Update()
    {
        //Imageを動的作成&&削除
        if (isAuto)
        {
            if (rect.position.y < top && rect.position.y > bottom)
            {
                if (imageChapter == null)
                {
                    CreateImageChapter();
                }
            }
            else
            {
                if (imageChapter != null)
                {
                    DestroyImageChapter();
                }
            }
        }

        //Positionを動的変わる
        if (isMoving)
        {
            rect.anchoredPosition3D = Vector3.SmoothDamp(rect.anchoredPosition3D, targetPosition, ref velocityV3, smoothTime);
            // Only the y distance is checked, and movement stops once it is under 1 unit.
            if (Mathf.Abs(rect.anchoredPosition3D.y - targetPosition.y) < 1)
            {
                isMoving = false;
            }
        }
    }

    public void CreateImageChapter()
    {
        if (imageChapter == null)
        {
            imageChapter = Instantiate(imageObject);
            imageChapter.GetComponent<RectTransform>().SetParent(this.gameObject.transform);
            imageChapter.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 0, 0);
            imageChapter.GetComponent<RectTransform>().sizeDelta = imageObject.GetComponent<RectTransform>().sizeDelta;
            imageChapter.GetComponent<ImageChapter>().FindComponent();
            imageChapter.GetComponent<ImageChapter>().SetChapter(chapter);
            imageChapter.GetComponent<ImageChapter>().SetChapterControl(this.gameObject);
            // These steps replay the stored current, expand and lock state, because the child is
            // rebuilt each time it re-enters the band.
            if (isCurrent)
            {
                SetCurrent(currentCount);
            }
            else
            {
                ClearCurrentAll();
            }
            // ExpandInit and CollapseInit read imageChapter without a null check, so they only
            // work once the child exists, as it does here.
            if (isExpand)
            {
                ExpandInit();
            }
            else
            {
                CollapseInit();
            }

            if (unlockStatus == 0)
            {
                imageChapter.GetComponent<ImageChapter>().SetLockAll();
            }
            else if (unlockStatus == 1)
            {
                imageChapter.GetComponent<ImageChapter>().SetLock(unlock);
            }
            else if (unlockStatus == 2)
            {
                imageChapter.GetComponent<ImageChapter>().SetUnlockAll();
            }
            imageChapter.SetActive(true);
        }
    }

    //Chapter画像を削除する
    public void DestroyImageChapter()
    {
        if (imageChapter != null)
        {
            // After DestroyImmediate, Unity's overloaded null check makes imageChapter compare
            // equal to null at once, so the next pass through Update or CreateImageChapter builds
            // a fresh child.
            DestroyImmediate(imageChapter);
        }
    }

    public void SetChapter(int i)
    {
        this.chapter = i;
    }

    //target位置に移動
    public void SetTargetPosition(Vector3 position)
    {
        isMoving = true;
        targetPosition = position;
    }

    public void MoveUp()
    {
        // The step adds to the target rather than the current position, so two quick calls aim
        // 2040 higher. MoveUpNow instead jumps there and sets the target to the new spot, which
        // ends the easing on the next frame.
        targetPosition += new Vector3(0, 1020, 0);
        isMoving = true;
    }

    public void MoveUpNow()
    {
        rect.anchoredPosition3D += new Vector3(0, 1020, 0);
        targetPosition = rect.anchoredPosition3D;
        isMoving = true;
    }

    public void MoveDown()
    {
        targetPosition -= new Vector3(0, 1020, 0);
        isMoving = true;
    }

    public void MoveDownNow()
    {
        rect.anchoredPosition3D -= new Vector3(0, 1020, 0);
        targetPosition = rect.anchoredPosition3D;
        isMoving = true;
    }

    public void EnableAuto()
    {
        this.isAuto = true;
    }

    public void DisableAuto()
    {
        this.isAuto = false;
    }

    public void ExpandInit()
    {
        Vector2 size = imageChapter.GetComponent<RectTransform>().sizeDelta;
        // The expanded height is 1200 and the collapsed height in CollapseInit is 180. The child's
        // own Expand or Collapse is applied after the size is set.
        imageChapter.GetComponent<RectTransform>().sizeDelta = new Vector2(size.x, 1200);
        imageChapter.GetComponent<ImageChapter>().Expand();
    }

    public void CollapseInit()
    {
        Vector2 size = imageChapter.GetComponent<RectTransform>().sizeDelta;
        imageChapter.GetComponent<RectTransform>().sizeDelta = new Vector2(size.x, 180);
        imageChapter.GetComponent<ImageChapter>().Collapse();
    }

    #region "Expand"
    //展開します
    public void Expand()
    {
        if (imageChapter != null)
        {
            imageChapter.GetComponent<ImageChapter>().Expand();
        }

        // The flag is recorded even when there is no child, so the next child opens in this state.
        // SetExpand and SetCollapse record only the flag.
        isExpand = true;
    }

    public void ExpandNow()
    {
        if (imageChapter != null)
        {
            imageChapter.GetComponent<ImageChapter>().ExpandNow();
        }

        isExpand = true;
    }
    #endregion

    #region "Collapse"
    //折畳みします
    public void Collapse()
    {
        if (imageChapter != null)
        {
            imageChapter.GetComponent<ImageChapter>().Collapse();
        }

        isExpand = false;
    }

    public void CollapseNow()
    {
        if (imageChapter != null)
        {
            imageChapter.GetComponent<ImageChapter>().CollapseNow();
        }
        isExpand = false;
    }

    public void SetExpand()
    {
        isExpand = true;
    }

    public void SetCollapse()
    {
        isExpand = false;
    }

    public bool IsExpand()
    {
        return isExpand;
    }
    #endregion

    //全部Chapter Lockます
    public void SetLockAll()   
    {
        unlockStatus = 0;
        if (imageChapter != null)
        {
            imageChapter.GetComponent<ImageChapter>().SetLockAll();
        }

    }

    //i番目のChapter Lockます
    public void SetLock(int i)
    {
        unlockStatus = 1;
        // The value is kept so that CreateImageChapter can pass it on again to a rebuilt child.
        unlock = i;
        if (imageChapter != null)
        {
            imageChapter.GetComponent<ImageChapter>().SetLock(unlock);
        }
    }

    public void SetUnlockAll()
    {
        unlockStatus = 2;
        if (imageChapter != null)
        {
            imageChapter.GetComponent<ImageChapter>().SetUnlockAll();
        }

    }

    public void SetTop(float i)
    {
        this.top = i;
    }

    public void SetBottom(float i)
    {
        this.bottom = i;
    }

    public void SetCurrent(int i) //i番目のChapterをcurrentにします
    {
        this.isCurrent = true;
        this.currentCount = i;
        if (imageChapter != null)
        {
            imageChapter.GetComponent<ImageChapter>().SetCurrent(currentCount);
        }
    }

    public void ClearCurrentAll()
    {
        this.isCurrent = false;
        if (imageChapter != null)
        {
            imageChapter.GetComponent<ImageChapter>().ClearCurrentAll();
        }
    }

}
