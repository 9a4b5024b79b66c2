/*
 * Runs the free-coins popup, which offers a reward video and then a claim step. Other code sets
 * flags through SetIsShowImageClaim and SetIsBack, and Update acts on them in the next frame.
 * Claiming spawns five coins that fly from the claim image to the shop image. It grants bonuses
 * after a delay and returns to the previous canvas half a second later.
 */
using UnityEngine;
using UnityEngine.UI;

public class CanvasFreeCoins : MonoBehaviour {

	public GameObject controlSound;
	public GameObject preGold;
	public GameObject canvasAnimation1;
	public GameObject imageShop;
	private ControlMain control;

	public GameObject controlMain;
	public GameObject imageVideo;
	public GameObject imageClaim;
	public GameObject buttonCloseFree1;
	public GameObject buttonCloseFree2;
	public GameObject buttonVideo;
	public GameObject buttonClaim;

	private bool isShowImageClaim;
	private bool isBack;

	void Awake () {
		this.isShowImageClaim = false;
		this.isBack = false;
		this.control = controlMain.GetComponent<ControlMain> ();
		this.buttonCloseFree1.GetComponent<Button> ().onClick.AddListener( () => {
			this.control.PlaySoundClick();
			this.control.CanvasBack();
		});
		this.buttonCloseFree2.GetComponent<Button> ().onClick.AddListener( () => {
			this.control.PlaySoundClick();
			this.control.CanvasBack();
		});
		this.buttonVideo.GetComponent<Button> ().onClick.AddListener( () => {
			this.control.PlaySoundClick();
			// Without a loaded reward, the click only plays the sound. Otherwise the panel scales
			// out and the video starts 0.3 s later.
			if (this.control.IsRewardLoaded()) {
				this.gameObject.GetComponent<UIScale>().Disapper();
				Invoke("ShowRewardVideo", 0.3f);
			}
		});
		this.buttonClaim.GetComponent<Button> ().onClick.AddListener( () => {
			this.control.PlaySoundClick();
			this.PlayAnimationBonusWords();
			// Blocks repeat claims until ShowImageClaim enables the button again.
			this.buttonClaim.GetComponent<Button>().interactable = false;
			this.Back ();
		});
	}

	/// <summary>
	/// Each flag triggers its action once and is then cleared.
	/// </summary>
	void Update() {
		if (this.isShowImageClaim) {
			ShowImageClaim();
			this.isShowImageClaim = false;
		} 
		if (this.isBack) {
			this.Back();
			this.isBack = false;
		}
	}

	public void ShowRewardVideo() {
		control.ShowRewardVideo ();
	}

	public void ShowImageVideo() {
		SetImageVideo ();
		this.gameObject.GetComponent<UIScale> ().Display ();
	}

	public void SetIsShowImageClaim() {
		this.isShowImageClaim = true;
	}

	public void SetIsBack() {
		this.isBack = true;
	}

	public void ShowImageClaim() {
		SetImageClaim ();
		this.gameObject.GetComponent<UIScale> ().Display ();
		this.buttonClaim.GetComponent<Button>().interactable = true;
	}

	public void SetImageVideo() {
		imageVideo.SetActive (true);
		imageClaim.SetActive (false);
	}

	public void SetImageClaim() {
		imageVideo.SetActive (false);
		imageClaim.SetActive (true);
	}

	public void PlayAnimationBonusWords() {
		Invoke ("InstantiateGold", 0.1f);
	}
	
	public void InstantiateGold () {
		int i = 5;
		this.controlSound.GetComponent<ControlSound> ().PlayCollectCoin ();
		// Each pass schedules one BonusGold call, so Bonus(4) runs five times about 0.66 s later.
		while (i > 0) {
			GameObject g = Instantiate (preGold);
			g.GetComponent<RectTransform> ().SetParent (canvasAnimation1.transform);
			g.GetComponent<RectTransform> ().position = this.imageClaim.transform.position;
			g.GetComponent<ImageGold> ().SetTargetPosition(this.imageShop.transform
				                                                         .position);
			g.GetComponent<ImageGold> ().Move ();
			i--;
			Invoke ("BonusGold", 0.66f);
		}
	}
	
	public void BonusGold () {
		this.controlMain.GetComponent<ControlMain> ().Bonus (4);
	}

	public void Back() {
		Invoke ("BackNow", 0.5f);
	}

	public void BackNow() {
		// The delayed back runs only if this canvas is still current, so it does nothing when the
		// user has already closed it.
		if (this.control.IsCanvasFreeCoins ()) {
			this.control.CanvasBack ();
		}
	}
}
