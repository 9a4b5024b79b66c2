/*
 * Drives the shop button and the gold count shown beside it. A click opens the shop after
 * recording which canvas to return to. While the free-coins canvas is showing, the click acts as
 * back instead. Display, Disapper and DisableButtonShop follow the same fade and scale pattern as
 * the other button canvases.
 */
using UnityEngine;
using UnityEngine.UI;

public class CanvasButtonShop : MonoBehaviour {
	
	private ControlMain control;
	
	public GameObject controlMain;
	public GameObject canvasMain;
	public GameObject canvasGame;
	public GameObject canvasTheme;

	public GameObject buttonShop;
	public GameObject textGold;
	private int gold;

	void Awake () {
		this.control = controlMain.GetComponent<ControlMain> ();
		this.buttonShop.GetComponent<Button> ().onClick.AddListener( () => {
			if (!this.control.IsOperate ()) {
				this.control.PlaySoundClick ();
				// With free coins open, the button closes that canvas. With the shop already open,
				// the click only plays the sound.
				if (!this.control.IsCanvasFreeCoins ()) {
					if (!this.control.IsCanvasShop ()) {
						if(this.control.IsCanvasGame ()) {
							this.control.SetPreviousCanvas (this.canvasGame);
						} else if (this.control.IsCanvasMain ()) {
							this.control.SetPreviousCanvas (this.canvasMain);
						} else if (this.control.IsCanvasTheme ()) {
							this.control.SetPreviousCanvas (this.canvasTheme);
						}
						this.control.ShowCanvasShop ();
					}
				} else {
					this.control.CanvasBack();
				}
			}
		});
	}

	public void SetGold(int i) {
		this.gold = i;
		this.textGold.GetComponent<Text> ().text = gold + "";
	}

	public void Display() {
		this.gameObject.GetComponent<CanvasAlpha> ().Display ();
		this.buttonShop.GetComponent<Button>().interactable = true;
		this.buttonShop.GetComponent<RectTransform> ().localScale = Vector3.one;
	}
	
	public void Disapper() {
		this.gameObject.GetComponent<CanvasAlpha> ().Disapper ();
		this.buttonShop.GetComponent<Button> ().interactable = false;
	}
	

	public void DisableButtonShop () {
		this.buttonShop.GetComponent<RectTransform> ().localScale = Vector3.zero;
	}

	/// <summary>
	/// Turns clicks, raycast hits and the press effect on or off together.
	/// </summary>
	public void SetInteractable(bool flag) {
		this.buttonShop.GetComponent<Button> ().interactable = flag;
		this.buttonShop.GetComponent<Image> ().raycastTarget = flag;
		this.buttonShop.GetComponent<ButtonPress> ().SetEnable (flag);
	}
}
