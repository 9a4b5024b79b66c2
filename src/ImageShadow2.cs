/*
 * Sizes and places one horizontal shadow strip spanning length tiles, drawn over its siblings.
 */
using UnityEngine;

public class ImageShadow2 : MonoBehaviour
{
    private RectTransform rect;
    private int length;

    void Awake()
    {
        rect = gameObject.GetComponent<RectTransform>();
    }

    public void SetLength(int l, int offset, float quadSize, float shadowY, float scale, float horizontalOffset)
    {
        length = l;
        if (length == 0)
        {
            // A zero length removes the strip instead of laying it out.
            Destroy(gameObject);
        }
        else
        {
            rect.anchoredPosition3D = new Vector3(-quadSize / 2f * offset + horizontalOffset, shadowY, 0f);
            // Width is 130 per tile before scaling, so length 3 with scale 0.5 shows 195 wide.
            rect.sizeDelta = new Vector2(130 * length, 50);
            rect.localScale = new Vector3(scale, scale, scale);
            SetLast();
        }
    }

    public void SetLast()
    {
        rect.SetAsLastSibling();
    }
}
