/*
 * Flies a bonus text along a quadratic Bezier curve and then destroys it. Callers set the end
 * point with SetTargetPosition and the duration with SetCount, then call Move. SetTargetPosition
 * takes the current position as the start and uses the target's x with the start's y as the
 * control point.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextBonus : MonoBehaviour {

    RectTransform rect;

    readonly float disableTime = 0.2f;

    bool canMove;

    int count;

    Vector3 P0;
    Vector3 P1;
    Vector3 P2;

    float startTime;
    float time;
    
    private void Awake()
    {
        rect = gameObject.GetComponent<RectTransform>();

        
        
    }

    void Update()
    {
        if(canMove)
        {
            // The curve parameter t runs from 0 to 1 over time seconds, after which the text is
            // held at P2.
            if(Time.time - startTime < time)
            {
                rect.position = BezierCurve(P0, P1, P2, (Time.time - startTime) * (1 / time));
            }
            else
            {
                rect.position = P2;
            }
        }
    }

    public void SetTargetPosition(Vector3 position)
    {
        P0 = rect.position;
        P1 = new Vector3(position.x, rect.position.y, position.z);
        P2 = position;
    }

    public void SetScale(Vector3 scale)
    {
        rect.localScale = scale;

    }

    public void SetText(string s)
    {
        gameObject.GetComponent<Text>().text = s;
    }


    public void SetCount(int i)
    {
        count = i;


        // Duration grows by 0.05 s per count. For example, count 4 gives 0.33 + 0.2 = 0.53 s.
        time = 0.33f + count * 0.05f;


    
        
    }

    public void Move()
    {
        canMove = true;

        startTime = Time.time;


        // Destroys the object 0.4 s after Move starts, whatever the curve duration.
        Invoke("Destroy", disableTime * 2);
    }

    public void Destroy()
    {
        Object.Destroy(gameObject);
    }
   

    public Vector3 BezierCurve(Vector3 p0,Vector3 p1,Vector3 p2,float t)
    {
        return (1 - t) * (1 - t) * p0 + 2.0f * t * (1 - t) * p1 + t * t * p2;
    }

}
