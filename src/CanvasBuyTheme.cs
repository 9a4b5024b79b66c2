/*
 * Confirms the purchase of a background theme. SetCount, SetPrice and SetImagePreview load the
 * theme index, price and preview that the Yes button later reads. Yes pays and applies the theme
 * when gold covers the price. Otherwise it opens the shop with this theme canvas as the one to
 * return to. DisplayUI and DisapperUI fade every element and toggle both buttons. The preview
 * shows either an instantiated prefab or the static preview image.
 */
using UnityEngine;
using UnityEngine.UI;

public class CanvasBuyTheme : MonoBehaviour {

	public GameObject canvasTheme;
	public GameObject controlMain;
	public GameObject CanvasBackground;
	private ControlMain control;
	public GameObject ImagePreview;
	public GameObject ImageLogoBig;
	public GameObject ImageButton;
	public GameObject ImageGold;
	public GameObject TextThemePrice;
	public GameObject ButtonYes;
	public GameObject textYes;
	public GameObject ButtonNo;
	public GameObject textNo;
	private int count;
	private int price;
	private GameObject preview;

	void Awake() {
		this.control = controlMain.GetComponent<ControlMain> ();
		this.ButtonYes.GetComponent<Button> ().onClick.AddListener( () => {
			this.control.PlaySoundClick();

			// Equal gold is enough: with 100 gold and a price of 100, the purchase goes through.
			if (this.control.GetGold() >= price) {
				this.control.Pay(price);
				// Unlocks and switches to the background before the dialog hides.
				this.control.UnlockBackground(count);
				this.control.ChangeBackground(count);
				this.control.HideCanvasBuyTheme();
				// Hides any prefab preview and leaves the static image showing.
				if (this.preview != null) {
					this.preview.SetActive(false);
					this.ImagePreview.SetActive(true);
				} else {
					this.ImagePreview.SetActive(true);
				}
			} else {
				this.control.SetPreviousCanvas(canvasTheme);
				this.control.ShowCanvasShop();
			}	
		});
		this.ButtonNo.GetComponent<Button> ().onClick.AddListener (() => {
			this.control.PlaySoundClick();
			this.PressButtonNo();
		});
	}

	public void PressButtonNo() {
		this.control.HideCanvasBuyTheme ();
		if (this.preview != null) {
			this.preview.SetActive(false);
			this.ImagePreview.SetActive(true);
		} else {
			this.ImagePreview.SetActive(true);
		}
	}

	public void SetImagePreview(int count) {
		// Drops the previous prefab preview before one is built for the new index.
		Destroy (this.preview);
		this.preview = null;
		// A prefab preview is used when one exists for this index; otherwise the static image is
		// shown.
		if (this.CanvasBackground.GetComponent<CanvasBackground> ().GetPreBackgrounds (count) != null) {
			GameObject g = Instantiate(this.CanvasBackground.GetComponent<CanvasBackground>().GetPreBackgrounds(count));
			g.transform.SetParent(this.gameObject.transform);
			this.preview = g;
		} else {
			this.ImagePreview.SetActive(true);
		}

	
		// The static sprite is set for every index, so count must be a valid index into the
		// background image array.
		this.ImagePreview.GetComponent<Image> ().sprite = this.CanvasBackground.GetComponent<CanvasBackground>().GetImageBackgrounds()[count];
	}

	public void SetCount(int i) {
		this.count = i;
	}

	public void SetPrice(int i) {
		this.price = i;
		this.TextThemePrice.GetComponent<Text> ().text = "Buy this theme for " + this.price;
	}

	public void DisplayUI() {
		this.ImageLogoBig.GetComponent<UIAlpha>().Display ();
		this.ImageButton.GetComponent<UIAlpha>().Display ();
		// The button image fades only to half opacity.
		this.ImageButton.GetComponent<UIAlpha>().SetTargetAlpha (0.5f);
		this.TextThemePrice.GetComponent<TextAlpha>().Display ();
		this.ImageGold.GetComponent<UIAlpha>().Display ();
		this.ButtonYes.GetComponent<UIAlpha>().Display ();
		this.textYes.GetComponent<TextAlpha>().Display ();
		this.ButtonNo.GetComponent<UIAlpha>().Display ();
		this.textNo.GetComponent<TextAlpha>().Display ();
		ButtonYes.GetComponent<Button> ().interactable = true;
		ButtonNo.GetComponent<Button> ().interactable = true;
		// Shows the prefab preview in place of the static image when one was built.
		if (this.preview != null) {
			this.preview.SetActive(true);
			this.ImagePreview.SetActive(false);
		} else {
			this.ImagePreview.SetActive(true);
		}
	}

	public void DisapperUI() {
		this.ImageLogoBig.GetComponent<UIAlpha>().Disapper ();
		this.ImageButton.GetComponent<UIAlpha>().Disapper ();
		this.TextThemePrice.GetComponent<TextAlpha>().Disapper ();
		this.ImageGold.GetComponent<UIAlpha>().Disapper ();
		this.ButtonYes.GetComponent<UIAlpha>().Disapper ();
		this.textYes.GetComponent<TextAlpha>().Disapper ();
		this.ButtonNo.GetComponent<UIAlpha>().Disapper ();
		this.textNo.GetComponent<TextAlpha>().Disapper ();
		ButtonYes.GetComponent<Button> ().interactable = false;
		ButtonNo.GetComponent<Button> ().interactable = false;
	}

}
