using UnityEngine;

/// <summary>
/// Sets a rect's edges as offsets from its anchors.
/// </summary>
public static class ExpandView
{
    public static void SetRect(RectTransform rect, float left, float right, float top, float bottom)
    {
        rect.offsetMin = new Vector2(left, bottom);
        rect.offsetMax = new Vector2(-right, -top);
    }
}
