/*
 * Manages one theme slot that holds a child button only while it sits inside a vertical band. In
 * auto mode, Update creates the child while the slot's y lies strictly between bottom and top, and
 * destroys it otherwise. The child is either a copy of ComingSoon or a copy of ButtonObject set up
 * with the stored count and the unlock, current and new flags. The flag setters store each value
 * and also push it to a live ButtonTheme child. SetIsComingSoon only affects the next creation,
 * because it decides which prefab is copied.
 */
using UnityEngine;
using UnityEngine.UI;


public class ThemeControl : MonoBehaviour {

    public GameObject ButtonObject;

    public GameObject ComingSoon;

    GameObject buttonTheme;

    int count;

    RectTransform rect;

    float top;
    float bottom;
    bool isUnlock;
    bool isCurrent;
    bool isNew;

    bool isAuto;

    bool isComingSoon;

    private void Awake()
    {
        rect = gameObject.GetComponent<RectTransform>();
    }

    
	// Update is called once per frame
	void Update () {

        if(isAuto)
        {
            Vector3 p = rect.position;

            // The bounds are strict. With top 1000 and bottom 0, a y of exactly 1000 counts as
            // outside and removes the child.
            if (p.y < top && rect.position.y > bottom)
            {
                // The null check stops a new copy from being made every frame while the slot stays
                // in the band.
                if (buttonTheme == null)
                    CreateButtonTheme();

            }
            else
            {
                if (buttonTheme != null)
                    DestroyButtonTheme();
            }
        }
        
	}

    public void CreateButtonTheme()
    {
        if (buttonTheme == null)
        {

            
            if (isComingSoon)
            {
                buttonTheme = Instantiate(ComingSoon);

                // SetParent keeps the world position, so the anchored position is reset afterwards
                // to place the child at the slot's anchor.
                buttonTheme.GetComponent<RectTransform>().SetParent(gameObject.transform);


                buttonTheme.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 0, 0);

                buttonTheme.GetComponent<RectTransform>().sizeDelta = gameObject.GetComponent<RectTransform>().sizeDelta;



                buttonTheme.SetActive(true);
            }
            else
            {
                buttonTheme = Instantiate(ButtonObject);



                buttonTheme.GetComponent<RectTransform>().SetParent(gameObject.transform);


                buttonTheme.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 0, 0);

                buttonTheme.GetComponent<RectTransform>().sizeDelta = gameObject.GetComponent<RectTransform>().sizeDelta;


                // Pushes the stored state, so a child rebuilt after leaving and re-entering the
                // band shows the latest flags.
                buttonTheme.GetComponent<ButtonTheme>().SetCount(count);
                buttonTheme.GetComponent<ButtonTheme>().SetIsUnlock(isUnlock);
                buttonTheme.GetComponent<ButtonTheme>().SetIsCurrent(isCurrent);
                buttonTheme.GetComponent<ButtonTheme>().SetIsNew(isNew);

                buttonTheme.SetActive(true);
            }

        }
    }

    public void DestroyButtonTheme()
    {
        if (buttonTheme != null)
            Object.DestroyImmediate(buttonTheme);
    }


    public void SetCount(int i)
    {
        count = i;
    }

    public void SetTop(float i)
    {
        top = i;
    }
    public void SetBottom(float i)
    {
        bottom = i;
    }

    public void SetIsUnlock(bool flag)
    {
        isUnlock = flag;

        // A ComingSoon child is skipped. The flag is only stored and is used if a ButtonObject
        // child is built later.
        if (buttonTheme != null && !isComingSoon)
            buttonTheme.GetComponent<ButtonTheme>().SetIsUnlock(flag);
    }
    public void SetIsCurrent(bool flag)
    {
        isCurrent = flag;

        if (buttonTheme != null && !isComingSoon)
            buttonTheme.GetComponent<ButtonTheme>().SetIsCurrent(flag);
    }
    
    public void SetIsNew(bool flag)
    {
        isNew = flag;

        if (buttonTheme != null && !isComingSoon)
            buttonTheme.GetComponent<ButtonTheme>().SetIsNew(flag);
    }

    public bool IsNew()
    {
        return isNew;
    }

    /// <summary>
    /// Without auto mode, Update leaves the child alone, but CreateButtonTheme and
    /// DestroyButtonTheme can still be called directly.
    /// </summary>
    public void EnableAuto()
    {
        isAuto = true;
    }

    public void DisableAuto()
    {
        isAuto = false;
    }

 
    public void SetIsComingSoon(bool flag)
    {
        isComingSoon = flag;
    }

}
