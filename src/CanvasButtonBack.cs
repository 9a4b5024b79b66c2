/*
 * Wraps the shared back button. A click plays a sound and asks ControlMain to go back, unless
 * ControlMain reports an operation in progress. Display and Disapper fade the canvas and toggle
 * clicks. DisableButtonBack hides the button by zero scale until the next Display.
 */
using UnityEngine;
using UnityEngine.UI;

public class CanvasButtonBack : MonoBehaviour {
	private ControlMain control;
	public GameObject ControlMain;
	public GameObject buttonBack;

	void Awake () {
		this.control = ControlMain.GetComponent<ControlMain> ();
		this.buttonBack.GetComponent<Button> ().onClick.AddListener( () => {
			if (!this.control.IsOperate ()) {
			this.control.PlaySoundClick ();
			this.control.CanvasBack ();	
			}
		});
	}

	public void Display() {
		this.gameObject.GetComponent<CanvasAlpha> ().Display ();
		this.buttonBack.GetComponent<Button>().interactable = true;
		this.buttonBack.GetComponent<RectTransform> ().localScale = Vector3.one;
	}

	public void Disapper() {
		this.gameObject.GetComponent<CanvasAlpha> ().Disapper ();
		this.buttonBack.GetComponent<Button> ().interactable = false;
	}

	public void DisableButtonBack () {
		this.buttonBack.GetComponent<RectTransform> ().localScale = Vector3.zero;
	}
}
