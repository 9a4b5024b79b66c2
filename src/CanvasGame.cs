/*
 * Fades the attached canvas in or out through its CanvasAlpha component.
 */
using UnityEngine;
using UnityEngine.UI;

public class CanvasGame : MonoBehaviour {

	public void Display () {
		this.gameObject.GetComponent<CanvasAlpha> ().Display ();
	}

	public void Disapper () {
		this.gameObject.GetComponent<CanvasAlpha> ().Disapper ();
	}
}
