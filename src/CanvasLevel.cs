/*
 * Builds and animates a scrolling column of chapter rows on a plane inside a ScrollRect.
 * SetChapters clones a template row once per chapter, 210 units apart, and sizes the plane.
 * SetExpand and SetCollapse shift the rows below the affected chapter and resize or move the
 * plane; the animated paths run through Update with SmoothDamp and block raycasts until the move
 * ends. MovePlane makes the same change instantly for a level, where level / 10 picks the chapter
 * and level % 10 the slot inside it. SetChapters must run first, because every other chapter
 * method iterates the list it creates.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CanvasLevel : MonoBehaviour {
    public GameObject chapterControl;
    public GameObject imageChapter;
    public GameObject imagePlane;

    /// <summary>
    /// Shared SmoothDamp time for both the plane position and plane height animations.
    /// </summary>
    private readonly float smoothTime = 0.1f;

    private RectTransform rect;

    private RectTransform planeRect;
    private Vector3 planeTarget;
    private Vector3 velocityV3;
    private float planeHeight;
    private float planeHeigetTarget;
    private float velocuty;
    private bool planeAutoMove;
    private bool planeAutoSize;

    private List<GameObject> chapters;
    private float top;
    private float bottom;
    private int chapterCount;

    private ScrollRect scroll;
 
    private void Awake() {
        rect = gameObject.GetComponent<RectTransform>();
        scroll = gameObject.GetComponent<ScrollRect>();

        planeRect = imagePlane.GetComponent<RectTransform>();
        Vector2 planeSizeDelta = planeRect.sizeDelta;
        // Lowers the plane by half the height difference so its top edge meets the viewport's top
        // edge. For example, a 2000-high plane in a 1000-high viewport gives y = -500.
        planeRect.anchoredPosition3D = new Vector3(0, -(planeSizeDelta.y / 2 - rect.sizeDelta.y / 2), 0);
        planeTarget = planeRect.anchoredPosition3D;
        planeAutoMove = false;
    }
    private void Update() {
        if (planeAutoMove) {
            planeRect.anchoredPosition3D = Vector3.SmoothDamp(planeRect.anchoredPosition3D, planeTarget, ref velocityV3, smoothTime);
            // SmoothDamp only approaches its target, so within 1 unit the plane snaps to it and
            // input is unblocked again. Only this position branch restores blocksRaycasts.
            if (Mathf.Abs(planeRect.anchoredPosition3D.y - planeTarget.y) < 1) {
                planeAutoMove = false;
                planeRect.anchoredPosition3D = planeTarget;
                gameObject.GetComponent<CanvasGroup>().blocksRaycasts = true;
            }
        }

        if (planeAutoSize) {
            planeHeight = planeRect.sizeDelta.y;
            planeHeight = Mathf.SmoothDamp(planeHeight, planeHeigetTarget, ref velocuty, smoothTime);
            planeRect.sizeDelta = new Vector2(planeRect.sizeDelta.x, planeHeight);

            // Same 1-unit snap for the height animation, which can finish before or after the
            // position animation.
            if (Mathf.Abs(planeHeight - planeHeigetTarget) < 1) {
                planeAutoSize = false;
                planeRect.sizeDelta = new Vector2(planeRect.sizeDelta.x, planeHeigetTarget);
            }
        }
    }

    public void SetChapters(int chapter) {
        chapterCount = chapter;
        SetImagePlaneHeight(true);

        // The top and bottom bounds are later compared with each row's world position.y, not its
        // anchored position.
        top = gameObject.GetComponent<RectTransform>().sizeDelta.y / 2 + 1240;
        bottom = -(gameObject.GetComponent<RectTransform>().sizeDelta.y / 2 + 140);

        chapters = new List<GameObject>();
        for (int i = 0; i < chapter; i++) {
            GameObject chapterControlClone = Instantiate(chapterControl);
            chapterControlClone.GetComponent<RectTransform>().SetParent(imagePlane.transform);
            // Each clone sits 210 below the one before it. Row i = 3 is placed 630 below the
            // template's position.
            chapterControlClone.GetComponent<RectTransform>().anchoredPosition3D = chapterControl.GetComponent<RectTransform>().anchoredPosition3D - new Vector3(0, 210 * i, 0);
            chapterControlClone.GetComponent<RectTransform>().sizeDelta = chapterControl.GetComponent<RectTransform>().sizeDelta;
            // The placed position is recorded as the row's target before the row is collapsed and
            // given its bounds.
            chapterControlClone.GetComponent<ChapterControl>().SetTargetPosition(chapterControlClone.GetComponent<RectTransform>().anchoredPosition3D);
            chapterControlClone.GetComponent<ChapterControl>().SetChapter(i);
            chapterControlClone.GetComponent<ChapterControl>().SetCollapse();
            chapterControlClone.GetComponent<ChapterControl>().SetTop(top);
            chapterControlClone.GetComponent<ChapterControl>().SetBottom(bottom);

            chapterControlClone.SetActive(true);
            chapters.Add(chapterControlClone);
        }

        // Only rows whose world y lies strictly between bottom and top get a chapter image. Auto
        // is then disabled on every row.
        foreach(GameObject chapter1 in chapters) {
            Vector3 position = chapter1.GetComponent<RectTransform>().position;
            if (position.y < top) {
                if (chapter1.GetComponent<RectTransform>().position.y > bottom) {
                    chapter1.GetComponent<ChapterControl>().CreateImageChapter();
                }
            }
            chapter1.GetComponent<ChapterControl>().DisableAuto();
        }
    }

    /// <summary>
    /// Input stays blocked for the 0.4 s delay. DisableAutoAll cancels a pending call that has not
    /// yet run.
    /// </summary>
    public void EnableAutoAll() {
        gameObject.GetComponent<CanvasGroup>().blocksRaycasts = false;
        Invoke("EnableAutoAllInvoke", 0.4f);
    }
    public void EnableAutoAllInvoke() {
        foreach (GameObject chapter in chapters) {
            chapter.GetComponent<ChapterControl>().EnableAuto();
        }

        gameObject.GetComponent<CanvasGroup>().blocksRaycasts = true;
    }
    public void DisableAutoAll() {
        CancelInvoke("EnableAutoAllInvoke");

        foreach (GameObject chapter in chapters) {
            chapter.GetComponent<ChapterControl>().DisableAuto();
        }
    }

    /// <summary>
    /// unlock / 10 selects the chapter and unlock % 10 the slot. For unlock = 23, chapters 0 and 1
    /// are fully unlocked, chapter 2 gets SetLock(3) and chapters 3 and up are fully locked.
    /// </summary>
    public void SetUnlockLevel(int unlock) {
        for (int i = 0; i < chapters.Count; i++) {
            if (i > unlock / 10) {
                chapters[i].GetComponent<ChapterControl>().SetLockAll();
            }
            if(i == unlock / 10) {
                chapters[i].GetComponent<ChapterControl>().SetLock(unlock % 10);
            }
            if(i < unlock / 10) {
                chapters[i].GetComponent<ChapterControl>().SetUnlockAll();
            }


        }
    }

    /// <summary>
    /// Starts the plane growing to its expanded height. Only the first other expanded chapter is
    /// collapsed, because of the break, and the rows after it move up. The rows after chapter no
    /// then move down.
    /// </summary>
    public void SetExpand(int no) {
        SetImagePlaneHeightAutoMove(true);

        int collapseNo = -1;
        for (int i = 0; i < chapters.Count; i++) {
            if (chapters[i].GetComponent<ChapterControl>().IsExpand() && i != no) {
                chapters[i].GetComponent<ChapterControl>().Collapse();
                collapseNo = i;
                break;
            }
        }

        if(collapseNo != -1) {
            for (int i = collapseNo + 1; i < chapters.Count; i++) {
                chapters[i].GetComponent<ChapterControl>().MoveUp();
            }
        }

        for (int i = no + 1; i < chapters.Count; i++) {
            chapters[i].GetComponent<ChapterControl>().MoveDown();
        }

        // The expanded plane height is 1350 + (n-1)·210 + 30; for example, n = 5 gives 2220. The
        // target scrolls up 210 per chapter index but is capped at height/2 - viewport/2. With a
        // 2000-high viewport that cap is 110, so no = 2 gives 310, which is pulled back to 110.
        // This target replaces the one set by SetImagePlaneHeightAutoMove, while that method's
        // height target remains.
        float height = 1350 + (chapterCount - 1) * 210 + 30;
        float targetheight = height / 2 - rect.sizeDelta.y / 2;
        planeTarget = new Vector3(0, -(height /2 - rect.sizeDelta.y / 2) + 210 * no, 0);
        if (planeTarget.y > targetheight) {
            float gap = planeTarget.y - targetheight;
            planeTarget -= new Vector3(0,gap,0);
        }
        planeAutoMove = true;

        gameObject.GetComponent<CanvasGroup>().blocksRaycasts = false;
    }

    /// <summary>
    /// Halts the position animation where it is. The size animation and the raycast block are left
    /// as they are.
    /// </summary>
    public void ResetAutoMove() {
        planeAutoMove = false;
    }

    /// <summary>
    /// Shrinks the plane to its collapsed height at once, then moves every row after chapter no up.
    /// </summary>
    public void SetCollapse(int no) {
        SetImagePlaneHeight(false);

        for (int i = no + 1; i < chapters.Count; i++) {
            chapters[i].GetComponent<ChapterControl>().MoveUp();
        }
    }

    /// <summary>
    /// Only chapter level / 10 gets SetCurrent(level % 10); all other chapters are cleared.
    /// </summary>
    public void SetLevel(int level) {
        for(int i = 0; i < chapters.Count; i++) {
            if (i > level / 10) {
                chapters[i].GetComponent<ChapterControl>().ClearCurrentAll();
            }
            if (i == level / 10) {
                chapters[i].GetComponent<ChapterControl>().SetCurrent(level % 10);
            }
            if (i < level / 10) {
                chapters[i].GetComponent<ChapterControl>().ClearCurrentAll();
            }
        }
    }
    public void MovePlane(int level) {
        // Stops ScrollRect inertia so leftover momentum does not move the plane after it is
        // repositioned below.
        scroll.StopMovement();
        SetImagePlaneHeight(true);

        bool isExpanded = false;

        // Scale is forced to 1 while rows are moved and their world positions are tested against
        // top and bottom. At the end it is set to 0.0001, so the canvas stays effectively
        // invisible until its scale is restored elsewhere.
        transform.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);

        int chapter = level / 10;
        // Starts from the top-aligned plane position and scrolls 210 per chapter so the chosen
        // chapter's row comes near the top.
        planeRect.anchoredPosition3D = new Vector3(0, -(planeRect.sizeDelta.y / 2 - rect.sizeDelta.y / 2) + 210 * (chapter), 0);

        int collapse = -1;
        for (int i = 0; i < chapters.Count; i++) {
            // There is no break here, unlike SetExpand, so every other expanded row collapses at
            // once and collapse keeps the last such index.
            if (chapters[i].GetComponent<ChapterControl>().IsExpand() && i != chapter) {
                chapters[i].GetComponent<ChapterControl>().CollapseNow();
                collapse = i;
            }
            if (!chapters[i].GetComponent<ChapterControl>().IsExpand() && i == chapter) {
                chapters[i].GetComponent<ChapterControl>().ExpandNow();
                isExpanded = true;
            }
        }
        
        if (collapse != -1) {
            for (int i = collapse + 1; i < chapters.Count; i++) {
                chapters[i].GetComponent<ChapterControl>().MoveUpNow();
            }
        }
        for (int i = chapter + 1; i < chapters.Count; i++) {
            // Rows below the chosen chapter move down only if it was not already expanded. An
            // already expanded chapter keeps its rows in place.
            if (isExpanded) {
                chapters[i].GetComponent<ChapterControl>().MoveDownNow();
            }
        }

        // Rows inside the band get an image and skip the rest of the loop. All other rows have
        // their image destroyed, so only rows between the bounds hold one.
        foreach (GameObject chapterObject in chapters) {
            Vector3 position = chapterObject.GetComponent<RectTransform>().position;
            if (position.y < top) {
                if (chapterObject.GetComponent<RectTransform>().position.y > bottom) {
                    chapterObject.GetComponent<ChapterControl>().CreateImageChapter();
                    continue;
                }
            }

            chapterObject.GetComponent<ChapterControl>().DestroyImageChapter();
        }

        transform.GetComponent<RectTransform>().localScale = new Vector3(0.0001f, 0.0001f, 0.0001f);
    }

    /// <summary>
    /// The expanded height is 1350 + (n-1)·210 + 30 and the collapsed height is 150 + n·210. For n
    /// = 5 these are 2220 and 1200. The plane is shifted by half the difference, 510 (down when
    /// growing, up when shrinking), so its top edge stays put.
    /// </summary>
    public void SetImagePlaneHeight(bool flag) {
        float height = 1350 + (chapterCount - 1) * 210 + 30;
        float targetheight = 150 + chapterCount * 210;

        float positionY = -(height / 2 - rect.sizeDelta.y / 2);
        float targetY = -(targetheight / 2 - rect.sizeDelta.y / 2);

        float build;
        float adjust;
        if (flag) {
           build = height;
            adjust = positionY - targetY;
        }else {
            build = targetheight;
            adjust = targetY - positionY;
        }

        Vector2 planeSize = imagePlane.GetComponent<RectTransform>().sizeDelta;
        planeRect.sizeDelta = new Vector2(planeSize.x, build);
        planeRect.anchoredPosition3D += new Vector3(0, adjust, 0);
    }
    /// <summary>
    /// Uses the same sizes as SetImagePlaneHeight but only sets targets. Update animates both the
    /// height and the position, and input stays blocked until the position snaps.
    /// </summary>
    public void SetImagePlaneHeightAutoMove(bool flag) {
        float height = 1350 + (chapterCount - 1) * 210 + 30;
        float targetheight = 150 + chapterCount * 210;

        float positionY = -(height / 2 - rect.sizeDelta.y / 2);
        float targetY = -(targetheight / 2 - rect.sizeDelta.y / 2);

        float build;
        float adjust;
        if (flag) {
            build = height;
            adjust = positionY - targetY;
        }
        else {
            build = targetheight;
            adjust = targetY - positionY;
        }

        planeHeigetTarget = build;
        planeTarget = planeRect.anchoredPosition3D + new Vector3(0, adjust, 0);
        planeAutoMove = true;
        planeAutoSize = true;

        gameObject.GetComponent<CanvasGroup>().blocksRaycasts = false;
    }
 
    /// <summary>
    /// Shrinking the height by f while raising the centre by f/2 keeps the top edge fixed and lifts
    /// the bottom edge by f. ResetBottomButton reverses this.
    /// </summary>
    public void MoveBottomButton(float f) {
        rect.anchoredPosition3D += new Vector3(0, f / 2, 0);
        rect.sizeDelta -= new Vector2(0, f);
    }
    public void ResetBottomButton(float f) {
        rect.anchoredPosition3D -= new Vector3(0, f / 2, 0);
        rect.sizeDelta += new Vector2(0, f);
    }
}
