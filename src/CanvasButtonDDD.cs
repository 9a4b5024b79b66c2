/*
 * Wraps the button that opens the level canvas. A click plays a sound, records the main canvas as
 * the one to return to, and only then shows the level canvas. Display and Disapper fade the canvas
 * and toggle clicks. DisableButtonDDD collapses the button to zero scale until Display restores
 * it.
 */
using UnityEngine;
using UnityEngine.UI;

public class CanvasButtonDDD : MonoBehaviour {
	
	private ControlMain control;
	public GameObject controlMain;
	public GameObject canvasMain;

	public GameObject buttonDDD;
	
	void Awake () {
		this.control = controlMain.GetComponent<ControlMain> ();
		this.buttonDDD.GetComponent<Button> ().onClick.AddListener( () => {
			this.control.PlaySoundClick ();
			this.control.SetPreviousCanvas(canvasMain);
			this.control.ShowCanvasLevel();
		});
	}
	
	public void Display() {
		this.gameObject.GetComponent<CanvasAlpha> ().Display ();
		this.buttonDDD.GetComponent<Button>().interactable = true;
		this.buttonDDD.GetComponent<RectTransform> ().localScale = Vector3.one;
	}
	
	public void Disapper() {
		this.gameObject.GetComponent<CanvasAlpha> ().Disapper ();
		this.buttonDDD.GetComponent<Button> ().interactable = false;
	}
	

	public void DisableButtonDDD () {
		this.buttonDDD.GetComponent<RectTransform> ().localScale = Vector3.zero;
	}

}
