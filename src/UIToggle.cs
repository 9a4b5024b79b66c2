/*
 * Builds an ON/OFF switch from two prefab copies, an icon and a label, parented under this object.
 * Open and Close set the label text and swap which side each child is anchored to. Awake must run
 * first, since both methods use the children it creates.
 */
using UnityEngine;

public class UIToggle : MonoBehaviour
{
    public Sprite sprite;
    public GameObject preImage;
    public GameObject preText;
    private GameObject image;
    private GameObject text;
    /// <summary>
    /// This is the total toggle width. The label gets what the 96-wide icon leaves: 228 - 96 = 132
    /// by 96.
    /// </summary>
    readonly float width = 228;
    private Vector2 size = new Vector2(96, 96);

    void Awake()
    {
        if(image == null)
        {
            image = Instantiate(preImage);
            image.GetComponent<RectTransform>().SetParent(gameObject.transform);
            image.GetComponent<RectTransform>().sizeDelta = size;
            // With the pivot matching the anchor, a zero anchored position sits the child flush
            // against whichever edge Open or Close anchors it to.
            image.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
            image.GetComponent<UnityEngine.UI.Image>().sprite = sprite;
        }

        if (text == null)
        {
            text = Instantiate(preText);
            text.GetComponent<RectTransform>().SetParent(gameObject.transform);
            text.GetComponent<RectTransform>().sizeDelta = new Vector2(width - size.x, size.y);
            text.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
        }
    }

    public void Open()
    {
        text.GetComponent<UnityEngine.UI.Text>().text = "ON";
        // The label goes to the left edge and the icon to the right edge; Close mirrors this.
        text.GetComponent<RectTransform>().anchorMin = new Vector2(0, 0.5f);
        text.GetComponent<RectTransform>().anchorMax = new Vector2(0, 0.5f);
        text.GetComponent<RectTransform>().pivot = new Vector2(0, 0.5f);

        image.GetComponent<RectTransform>().anchorMin = new Vector2(1, 0.5f);
        image.GetComponent<RectTransform>().anchorMax = new Vector2(1, 0.5f);
        image.GetComponent<RectTransform>().pivot = new Vector2(1, 0.5f);
    }

    public void Close()
    {
        text.GetComponent<UnityEngine.UI.Text>().text = "OFF";
        text.GetComponent<RectTransform>().anchorMin = new Vector2(1, 0.5f);
        text.GetComponent<RectTransform>().anchorMax = new Vector2(1, 0.5f);
        text.GetComponent<RectTransform>().pivot = new Vector2(1, 0.5f);

        image.GetComponent<RectTransform>().anchorMin = new Vector2(0, 0.5f);
        image.GetComponent<RectTransform>().anchorMax = new Vector2(0, 0.5f);
        image.GetComponent<RectTransform>().pivot = new Vector2(0, 0.5f);
    }
}
