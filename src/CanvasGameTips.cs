/*
 * Shows and hides a tips overlay. Display fades the canvas in, runs the text's own display effect
 * and then sets the message. The two bottom-button methods only pass the offset on to the text
 * component.
 */
using UnityEngine;
using UnityEngine.UI;

public class CanvasGameTips : MonoBehaviour {
    public GameObject textGameTips;

    public void Display(string tips) {
        gameObject.GetComponent<CanvasAlpha>().Display();
        textGameTips.GetComponent<TextGameTips>().Display();
        textGameTips.GetComponent<Text>().text = tips;
    }
    public void Disapper() {
        gameObject.GetComponent<CanvasAlpha>().Disapper();
        textGameTips.GetComponent<TextGameTips>().Disapper();
    }

    public void MoveBottomButton(float f) {
        textGameTips.GetComponent<TextGameTips>().MoveBottomButton(f);
    }
    public void ResetBottomButton(float f) {
        textGameTips.GetComponent<TextGameTips>().ResetBottomButton(f);
    }
}
