/*
 * Slides a RectTransform toward a target with SmoothDamp for a short time, and fades the canvas
 * through CanvasAlpha.
 */
using UnityEngine;

public class CanvasQuad : MonoBehaviour {
    private RectTransform rect;

    private bool isMoving = false;

    private Vector3 targetPosition = Vector3.zero;
    private Vector3 velocity = Vector3.zero;
    private readonly float smoothTime = 0.1f;
    /// <summary>
    /// How long motion runs after each MovePosition call before StopMove ends it.
    /// </summary>
    private readonly float disableTime = 0.2f;

    private void Awake() {
        rect = gameObject.GetComponent<RectTransform>();
    }
    private void Update() {
        if (isMoving) {
            rect.anchoredPosition3D = Vector3.SmoothDamp(rect.anchoredPosition3D, targetPosition, ref velocity, smoothTime);
        }
    }

    /// <summary>
    /// The target is replaced, not accumulated: it is reset to zero before the position is added.
    /// Motion lasts only until a StopMove runs, 0.2 s after a call, so the element can stop short
    /// of the target.
    /// </summary>
    public void MovePosition(Vector3 position) {
        targetPosition = Vector3.zero;
        isMoving = true;
        targetPosition += position;
        Invoke("StopMove", disableTime);
    }
    private void StopMove() {
        isMoving = false;
    }

    public void Display() {
        gameObject.GetComponent<CanvasAlpha>().Display();
    }
    public void Disapper() {
        gameObject.GetComponent<CanvasAlpha>().Disapper();
    }
}
