/*
 * Shows a tip at a stored position and slides it 960 units down when Disapper is called. Display
 * puts it back at p with zero scale and lets UIScaleTwo grow it. MoveBottomButton and
 * ResetBottomButton shift p up or down for the next Display.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextGameTips : MonoBehaviour
{


    RectTransform rect;
    readonly float smoothTime = 0.3f;
    Vector3 targetPosition = Vector3.down * 960;
    Vector3 velocity = Vector3.zero;
    bool isSliding;

    Vector3 p;

    private void Awake()
    {
        rect = gameObject.GetComponent<RectTransform>();

        p = Vector3.zero;
        
    }

    private void Update()
    {

        if (isSliding)
        {

            rect.position = Vector3.SmoothDamp(rect.position, targetPosition, ref velocity, smoothTime);

        }
    }




    public void Display()
    {

        

        // Stops any slide first, so Update does not carry on moving the tip from its reset
        // position.
        isSliding = false;
        rect.position = p;
        rect.localScale = Vector3.zero;
        targetPosition = rect.position + Vector3.down * 960;
        gameObject.GetComponent<UIScaleTwo>().Display();


    }
    public void Disapper()
    {
        isSliding = true;
    }

    
    public void MoveBottomButton(float f)
    {
        p += new Vector3(0, f, 0);
    }
    public void ResetBottomButton(float f)
    {
        p -= new Vector3(0, f, 0);
    }

    
}
