/*
 * Eases a RectTransform's anchored position toward a target with SmoothDamp. SetTargetPosition
 * gives an absolute target, while MoveUp and MoveDown aim a distance from the current position.
 * Each of them starts movement, and Update stops it once the position is within 1 unit of the
 * target.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UIPosition : MonoBehaviour
{


    RectTransform rect;

    
   
    readonly float smoothTime = 0.1f;
    Vector3 targetPosition = Vector3.zero;
    Vector3 velocity = Vector3.zero;
    bool isMoving;

    private void Awake()
    {
        rect = gameObject.GetComponent<RectTransform>();
    }

    private void Update()
    {

        if (isMoving)
        {

            rect.anchoredPosition3D = Vector3.SmoothDamp(rect.anchoredPosition3D, targetPosition, ref velocity, smoothTime);

            // Only x and y are compared, so z is ignored. On stopping, the position is left up to
            // 1 unit short rather than snapped to the target.
            if(Mathf.Abs(rect.anchoredPosition3D.x - targetPosition.x) < 1f && Mathf.Abs(rect.anchoredPosition3D.y - targetPosition.y) < 1f)
            {
                isMoving = false;
            }
            
        }
    }

    public void SetTargetPosition(Vector3 position)
    {
        
        targetPosition = position;
        
        isMoving = true;

        
    }

    public void MoveUp(float f)
    {
        // The distance is measured from the current position, not from the pending target. So two
        // MoveUp(100) calls made mid-move end less than 200 above the start.
        targetPosition = rect.anchoredPosition3D + Vector3.up * f;
        isMoving = true;


    }

    public void MoveDown(float f)
    {
        targetPosition = rect.anchoredPosition3D + Vector3.down * f;
        isMoving = true;


    }

}
