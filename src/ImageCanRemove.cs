using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The mark under a listed word that can be removed now.
/// </summary>
public class ImageCanRemove : MonoBehaviour
{
    public void Show()
    {
        GetComponent<Image>().color = new Color(1, 1, 1, 1);
    }

    public void Hide()
    {
        GetComponent<Image>().color = new Color(1, 1, 1, 0);
    }
}
