/*
 * Drifts a UI image sideways across its parent and wraps it to the other side once it has fully
 * left. Start places it just past the edge it moves away from and fades it in over one second with
 * DOTween, while Update holds it still until that second has passed.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class DynamicCloud : MonoBehaviour
{
    public float cloudSpeedPercent;
    private Vector3 cloudSpeed = Vector3.zero;
    private RectTransform parent;
    private RectTransform rectTransform;
    private float width;
    private float startTime;

    // Start is called before the first frame update
    void Start()
    {
        rectTransform = GetComponent<RectTransform>();
        var image = GetComponent<Image>();
        parent = transform.parent as RectTransform;
        width = parent.rect.width;
        // Speed is a fraction of the parent's width per second: width 1000 and cloudSpeedPercent
        // 0.05 give 50 units per second.
        cloudSpeed = new Vector3(width * cloudSpeedPercent, 0, 0);

        // Centre offset at which the cloud is fully outside: parent width 1000 and cloud width 200
        // give 600.
        var maxX = width / 2 + rectTransform.rect.width / 2;
        var minX = -maxX;

        transform.localPosition = new Vector3((cloudSpeed.x > 0 ? minX : maxX), transform.localPosition.y, transform.localPosition.z);

        image.color = new Color(1, 1, 1, 0f);
        image.DOFade(1f, 1);

        startTime = Time.time;
    }

    // Update is called once per frame
    void Update()
    {
        if(Time.time - startTime < 1)
        {
            return;
        }

        rectTransform.localPosition = rectTransform.localPosition + cloudSpeed * Time.deltaTime;

        var maxX = width / 2 + rectTransform.rect.width / 2;
        var minX = -maxX;

        if (rectTransform.localPosition.x < minX && cloudSpeedPercent < 0)
        {
            rectTransform.localPosition = new Vector3(maxX, rectTransform.localPosition.y, rectTransform.localPosition.z);
        }
        else if (rectTransform.localPosition.x > maxX && cloudSpeedPercent > 0)
        {
            rectTransform.localPosition = new Vector3(minX, rectTransform.localPosition.y, rectTransform.localPosition.z);
        }
    }
}
