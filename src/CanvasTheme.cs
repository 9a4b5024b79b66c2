/*
 * Builds a three-column grid of theme tiles inside a scrollable plane and keeps each tile's state
 * in step with calls from elsewhere. SetThemes clones the ThemeControl template param+1 times,
 * flags the last clone as coming soon, and creates buttons only for tiles whose world y lies
 * inside the top/bottom band. Every tile starts with auto off; EnableAutoAll turns it on 0.2
 * seconds later. SetCurrent, SetNew and SetUnlock find tiles by list position, so SetThemes must
 * run first.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class CanvasTheme : MonoBehaviour
{
    public GameObject controlMain;
    public GameObject canvasMain;
    public GameObject ImagePlaneTheme;
    public GameObject ThemeControl;

    private RectTransform rect;
    private RectTransform planeRect;
    private float top;
    private float bottom;
    private int themesCount;
    /// <summary>
    /// Holds the caller's array itself, not a copy, so SetUnlock's writes are seen by whoever
    /// passed it in and by GetUnlock's callers.
    /// </summary>
    private bool[] unlock;

    private List<GameObject> themeControls;

    private ScrollRect scroll;

    void Awake()
    {
        scroll = gameObject.GetComponent<ScrollRect>();
        rect = gameObject.GetComponent<RectTransform>();
        planeRect = ImagePlaneTheme.GetComponent<RectTransform>();
    }

    public void ResetPlaneTheme()
    {
        scroll.StopMovement();
        float f;
        // Example: plane height 2000 and view height 1000 give f = -500, which shifts the plane
        // down by the difference of the half heights; with centred anchors this lines the plane's
        // top edge up with the view's top edge.
        f = -(planeRect.sizeDelta.y / 2 - rect.sizeDelta.y / 2);
        planeRect.anchoredPosition3D = new Vector3(0, f, 0);
    }

    //themeを設定する
    public void SetThemes(int param, int current, bool[] unlock)
    {
        this.unlock = unlock;
        // These are band limits, later compared against world position.y. For a view 1200 tall,
        // top is 1250 and bottom is -700. Each tile also receives them for its own checks.
        top = gameObject.GetComponent<RectTransform>().sizeDelta.y / 2 + 650;
        bottom = -(gameObject.GetComponent<RectTransform>().sizeDelta.y / 2 + 100);

        // The extra slot is the coming-soon tile at index param, so unlock must hold at least
        // param entries.
        themesCount = param + 1;
        themeControls = new List<GameObject>();

        for (int i = 0; i < themesCount; i++)
        {
            if (i == (themesCount - 1))
            {
                GameObject obj;
                RectTransform rt;
                obj = Instantiate(ThemeControl);
                rt = obj.GetComponent<RectTransform>();
                rt.SetParent(ImagePlaneTheme.transform);
                rt.anchoredPosition3D = ThemeControl.GetComponent<RectTransform>().anchoredPosition3D;
                // Integer division picks the row and i % 3 picks the column. For example, i = 4
                // with a width of 1080 gives x = 360 and y = 628, the middle of the second row.
                float x = (rect.sizeDelta.x / 3) * (i % 3);
                float y = 628 * (i / 3);
                rt.anchoredPosition3D += new Vector3(x, -y, 0);
                rt.sizeDelta = new Vector2(rect.sizeDelta.x / 3, 628);
                //最後のtheme作る
                obj.GetComponent<ThemeControl>().SetIsComingSoon(true);
                obj.SetActive(true);
                obj.GetComponent<ThemeControl>().SetTop(top);
                obj.GetComponent<ThemeControl>().SetBottom(bottom);
                themeControls.Add(obj);
                break;
            }
            GameObject tile;
            RectTransform tileRect;
            tile = Instantiate(ThemeControl);
            tileRect = tile.GetComponent<RectTransform>();
            tileRect.SetParent(ImagePlaneTheme.transform);
            tileRect.anchoredPosition3D = ThemeControl.GetComponent<RectTransform>().anchoredPosition3D;
            float tileX = (rect.sizeDelta.x / 3) * (i % 3);
            float tileY = 628 * (i / 3);
            tileRect.anchoredPosition3D += new Vector3(tileX, -tileY, 0);
            tileRect.sizeDelta = new Vector2(rect.sizeDelta.x / 3, 628);
            tile.GetComponent<ThemeControl>().SetCount(i);
            tile.GetComponent<ThemeControl>().SetIsUnlock(unlock[i]);
            if (i == current)
            {
                tile.GetComponent<ThemeControl>().SetIsCurrent(true);
            }
            else
            {
                tile.GetComponent<ThemeControl>().SetIsCurrent(false);
            }
            tile.GetComponent<ThemeControl>().SetTop(top);
            tile.GetComponent<ThemeControl>().SetBottom(bottom);
            tile.SetActive(true);
            themeControls.Add(tile);
        }

        foreach (GameObject g in themeControls)
        {
            // Tiles outside the band get no button now; MovePlane creates or destroys buttons as
            // the plane moves.
            if (g.GetComponent<RectTransform>().position.y < top && g.GetComponent<RectTransform>().position.y > bottom)
            {
                g.GetComponent<ThemeControl>().CreateButtonTheme();
            }
            g.GetComponent<ThemeControl>().DisableAuto();
        }
    }

    public void EnableAutoAll()
    {
        // Invoke finds the method by its name string, so renaming EnableAutoAllInvoke breaks this
        // without any compile error.
        Invoke("EnableAutoAllInvoke", 0.2f);
    }

    public void EnableAutoAllInvoke()
    {
        foreach (GameObject g in themeControls)
        {
            g.GetComponent<ThemeControl>().EnableAuto();
        }
    }

    public void DisableAutoAll()
    {
        foreach (GameObject g in themeControls)
        {
            g.GetComponent<ThemeControl>().DisableAuto();
        }
    }

    public void MovePlane(int level)
    {
        // World positions shrink with scale, so the canvas is restored to full size before the
        // band test and shrunk back to near zero afterwards, which keeps it out of sight.
        gameObject.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
        foreach (GameObject g in themeControls)
        {
            if (g.GetComponent<RectTransform>().position.y < top && g.GetComponent<RectTransform>().position.y > bottom)
            {
                g.GetComponent<ThemeControl>().CreateButtonTheme();
            }
            else
            {
                g.GetComponent<ThemeControl>().DestroyButtonTheme();
            }
        }

        gameObject.GetComponent<RectTransform>().localScale = new Vector3(0.0001f, 0.0001f, 0.0001f);
    }

    public void SetCurrent(int i)
    {
        for (int j = 0; j < themeControls.Count; j++)
        {
            if (j == i)
            {
                themeControls[j].GetComponent<ThemeControl>().SetIsCurrent(true);
                // Selecting a tile that is still marked new clears its flag, updates CanvasMain
                // with false and tells ControlMain which index to clear.
                if (themeControls[j].GetComponent<ThemeControl>().IsNew())
                {
                    themeControls[j].GetComponent<ThemeControl>().SetIsNew(false);
                    canvasMain.GetComponent<CanvasMain>().SetTheme(false);
                    controlMain.GetComponent<ControlMain>().ClearNewTheme(j);
                }
            }
            else
            {
                themeControls[j].GetComponent<ThemeControl>().SetIsCurrent(false);
            }
        }
    }

    public void SetNew(int i)
    {
        // Runs even when i matches no tile.
        canvasMain.GetComponent<CanvasMain>().SetTheme(true);
        for (int j = 0; j < themeControls.Count; j++)
        {
            if (j == i)
            {
                themeControls[j].GetComponent<ThemeControl>().SetIsNew(true);
            }
        }
    }

    public void SetUnlock(int no)
    {
        // An index outside the array throws IndexOutOfRangeException before any tile is touched.
        unlock[no] = true;
        for (int j = 0; j < themeControls.Count; j++)
        {
            if (j == no)
            {
                themeControls[j].GetComponent<ThemeControl>().SetIsUnlock(true);
            }
        }
    }

    public bool[] GetUnlock()
    {
        return unlock;
    }

    public void MoveBottomButton(float f)
    {
        // Example: f = 200 takes 200 off the height and raises the centre by 100, so with a
        // centred pivot the top edge stays put and the bottom edge rises. ResetBottomButton undoes
        // this only when it is given the same f.
        this.rect.anchoredPosition3D += new Vector3(0, f / 2, 0);
        this.rect.sizeDelta -= new Vector2(0, f);
    }

    public void ResetBottomButton(float f)
    {
        this.rect.anchoredPosition3D -= new Vector3(0, f / 2, 0);
        this.rect.sizeDelta += new Vector2(0, f);
    }
}
