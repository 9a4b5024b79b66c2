using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UIPosition : MonoBehaviour
{


    RectTransform rect;

    float x1;
    float x2;
    float y1;
    float y2;

    
   
    readonly float smoothTime = 0.1f;
    Vector3 targetPosition = Vector3.zero;
    Vector3 velocity = Vector3.zero;
    bool flag;

    private void Awake()
    {
        rect = gameObject.GetComponent<RectTransform>();
    }

    private void Update()
    {

        if (flag)
        {

            // Eases the anchored position toward the target with about 0.1 s smoothing.
            rect.anchoredPosition3D = Vector3.SmoothDamp(rect.anchoredPosition3D, targetPosition, ref velocity, smoothTime);


            x1 = rect.anchoredPosition3D.x;
            y1 = rect.anchoredPosition3D.y;

            x2 = targetPosition.x;
            y2 = targetPosition.y;

            // Stops once within 1 unit on both x and y. z is not checked, and the final position
            // may be up to 1 unit short.
            if(Mathf.Abs(x1 - x2) < 1f && Mathf.Abs(y1 - y2) < 1f)
            {
                flag = false;
            }
            
        }
    }

    public void SetTargetPosition(Vector3 position)
    {
        
        targetPosition = position;
        
        flag = true;

        
    }

    public void MoveUp(float f)
    {
        // Relative to the current position, not the pending target. Calling mid-move offsets from
        // where it is now.
        targetPosition = rect.anchoredPosition3D + Vector3.up * f;
        flag = true;


    }

    public void MoveDown(float f)
    {
        targetPosition = rect.anchoredPosition3D + Vector3.down * f;
        flag = true;


    }

}
