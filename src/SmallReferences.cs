/*
 * Makes a button open UrlApp when clicked. When LoadImage is called, it downloads ImageApp through
 * WWW and shows the result as the button's sprite. The click listener is added in Start, so it is
 * not attached until the first frame. On a successful load, the image is tinted white and its
 * first child is activated.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SmallReferences : MonoBehaviour
{
    public string UrlApp;
    public string ImageApp;

    void Start()
    {
        GetComponent<Button>().onClick.AddListener(OnClick);
    }

    public void OnClick()
    {
        Application.OpenURL(UrlApp);

    }
    public void LoadImage()
    {
        StartCoroutine(LoadBannerPromote(ImageApp, GetComponent<Image>()));
    }
    IEnumerator LoadBannerPromote(string url, Image img)
    {
        // A failed download still yields a texture; on error the banner is left as it was.
        WWW www = new WWW(url);
        yield return www;
        if (!string.IsNullOrEmpty(www.error))
        {
            yield break;
        }
        // Uses the whole texture with a bottom-left pivot of (0, 0).
        img.sprite = Sprite.Create(www.texture, new Rect(0, 0, www.texture.width, www.texture.height), new Vector2(0, 0));

        if (img.sprite != null)
        {
            img.color = UnityEngine.Color.white;

            // Requires the image to have at least one child, because GetChild(0) throws otherwise.
            img.transform.GetChild(0).gameObject.SetActive(true);
        }


    } 

 
                
                
}
