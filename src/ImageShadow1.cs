/*
 * Places a column shadow on a horizontal line at shadowY, using the same centring as the tile
 * columns, and keeps it behind its siblings. The column index is stored so ResetHorizontalOffset
 * can reposition it when the offset changes. Destroy fades it out and removes it after 0.2 s.
 */
using UnityEngine;

public class ImageShadow1 : MonoBehaviour
{
    private RectTransform rect;

    private int dataPosition;

    private readonly float disableTime = 0.2f;

    void Awake()
    {
        rect = gameObject.GetComponent<RectTransform>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SetDataPosition(int i, int width, float quadSize, float shadowY, float horizontalOffset)
    {
        dataPosition = i;
        float y;
        if (width % 2 == 0)
        {
            // Width 4, tile 100: y = 150, so column 0 sits at -150 plus horizontalOffset.
            y = (width / 2 * quadSize) - (quadSize / 2f);
        }
        else
        {
            y = (width / 2 * quadSize);
        }
        rect.anchoredPosition3D = new Vector3(-y + dataPosition * quadSize + horizontalOffset, shadowY, 0f);
        SetFirst();
    }

    public void ResetHorizontalOffset(int width, float quadSize, float shadowY, float horizontalOffset)
    {
        float y;
        if (width % 2 == 0)
        {
            y = (width / 2 * quadSize) - (quadSize / 2f);
        }
        else
        {
            y = (width / 2 * quadSize);
        }
        rect.anchoredPosition3D = new Vector3(-y + dataPosition * quadSize + horizontalOffset, shadowY, 0f);
    }

    public int GetDataPosition()
    {
        return dataPosition;
    }

    public void Display()
    {
        gameObject.GetComponent<UIAlpha>().Display();
    }

    public void Disapper()
    {
        gameObject.GetComponent<UIAlpha>().Disapper();
    }

    public void Destroy()
    {
        gameObject.GetComponent<UIAlpha>().Disapper();
        Invoke("DestroyNow", disableTime);
    }

    public void DestroyNow()
    {
        Destroy(gameObject);
    }

    public void SetFirst()
    {
        // As first sibling it draws beneath the others under the same parent.
        rect.SetAsFirstSibling();
    }
}
