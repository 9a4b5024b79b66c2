/*
 * Fades an Image's alpha toward a target with SmoothDamp each frame while keeping its RGB. Display
 * and Disapper also switch a Button's interactable state, so a faded-out button can't be clicked.
 * The WithoutInteractable variants and SetTargetAlpha change only the target.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIAlpha : MonoBehaviour
{

  
    Button button;
    Image image;
    
    float r;
    float g;
    float b;
    float a;

    readonly float smoothTime = 0.1f;

    float targetAlpha;
    float velocity = 0;

    private void Awake()
    {
        image = GetComponent<Image>();
        button = gameObject.GetComponent<Button>();


        

    }

    private void Update()
    {



        // Reads the current color each frame, so RGB changes made elsewhere are kept.
        r = image.color.r;
        g = image.color.g;
        b = image.color.b;
        a = image.color.a;

        a = Mathf.SmoothDamp(a, targetAlpha, ref velocity, smoothTime);
        image.color = new Color(r, g, b, a);


        
    }

    public void SetTargetAlpha(float f)
    {
        targetAlpha = f;
    }

    public void Display()
    {


        // The Button is fetched again and null-checked, so an object without a Button just fades.
        button = gameObject.GetComponent<Button>();
        if (button != null)
            button.interactable = true;

        targetAlpha = 1f;

    }

    public void Disapper()
    {


        button = gameObject.GetComponent<Button>();
        if (button != null)
            button.interactable = false;

        
        targetAlpha = 0f;
    }


    public void DisplayWithoutInteractable()
    {
        targetAlpha = 1f;
    }

    public void DisapperWithoutInteractable()
    {
      

        targetAlpha = 0f;
    }

}
