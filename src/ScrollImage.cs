/*
 * Scrolls the Image's material texture along one axis by setting its main texture offset each
 * frame to elapsed time times scrollSpeed.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScrollImage : MonoBehaviour
{

    public Image rend;

    public float scrollSpeed = 0.5f;
    public bool isVertical = false;

    void Start()
    {
        rend = GetComponent<Image>();
        
    }

    void Update()
    {
        // The offset keeps growing with time. At speed 0.5 it reaches 1 after two seconds.
        float offset = Time.time * scrollSpeed;
        if(isVertical)
            rend.material.SetTextureOffset("_MainTex", new Vector2(0, offset));
        else
            rend.material.SetTextureOffset("_MainTex", new Vector2(offset, 0));
    }
}
