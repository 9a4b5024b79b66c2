/*
 * Fades a bottom image canvas in and out and changes the image's height by an offset. Given the
 * same value, MoveBottomButton and ResetBottomButton undo each other.
 */
using UnityEngine;
using UnityEngine.UI;

public class CanvasImagesBottom : MonoBehaviour {
    public GameObject ImageBottom;

    public void Display() {
        gameObject.GetComponent<CanvasAlpha>().Display();
    }
    public void Disapper() {
        gameObject.GetComponent<CanvasAlpha>().Disapper();
    }

    public void MoveBottomButton(float f) {
        ImageBottom.GetComponent<RectTransform>().sizeDelta += new Vector2(0, f);
    }
    public void ResetBottomButton(float f) {
        ImageBottom.GetComponent<RectTransform>().sizeDelta -= new Vector2(0, f);
    }
}
