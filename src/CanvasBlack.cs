/*
 * Raises this canvas to sorting order 301 and fades it in, fades it out, drops it to order -1, or
 * forwards CanvasBack to ControlMain with a click sound.
 */
using UnityEngine;

public class CanvasBlack : MonoBehaviour {
	public GameObject controlMain;

	public void Display () {
		this.gameObject.GetComponent<Canvas>().sortingOrder = 301;
		this.gameObject.GetComponent<CanvasAlpha>().Display ();
	}

	public void Disapper () {
		this.gameObject.GetComponent<CanvasAlpha>().Disapper ();
	}
	public void DisableCanvas () {
		this.gameObject.GetComponent<Canvas>().sortingOrder = -1;
	}
	public void CanvasBack () {
		controlMain.GetComponent<ControlMain> ().PlaySoundClick ();
		controlMain.GetComponent<ControlMain> ().CanvasBack ();
	}
}
