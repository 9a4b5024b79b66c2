/*
 * Shows a message box. Show activates it and raises its sorting order to the stored order (50
 * unless SetOrder changed it), then fades and scales it in. Hide only animates it out and leaves
 * it active; DisenableMessageBox deactivates it and drops the order to -1.
 */
using UnityEngine;
using UnityEngine.UI;

public class CanvasMessageMox : MonoBehaviour {
    private int order = 50;

    public void Show() {
        EnableMessageBox();

        gameObject.GetComponent<CanvasAlpha>().Display();
        gameObject.GetComponent<UIScale>().Display();
    }
    public void Hide() {
        gameObject.GetComponent<CanvasAlpha>().Disapper();
        gameObject.GetComponent<UIScale>().Disapper();
    }
    public void EnableMessageBox() {
        gameObject.SetActive(true);
        gameObject.GetComponent<Canvas>().sortingOrder = order;
    }
    public void DisenableMessageBox() {
        gameObject.SetActive(false);
        gameObject.GetComponent<Canvas>().sortingOrder = -1;
    }

    public void SetOrder(int i) {
        order = i;
    }

}
