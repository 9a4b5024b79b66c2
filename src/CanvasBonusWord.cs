/*
 * Runs the bonus-words popup. Show and Hide set the flag on ControlMain, play sounds, fade the
 * canvas and scale the box. AddTextBonusWords spawns one word button per call, and
 * ClearTextBonusWords destroys all of them. A fill-image progress bar eases toward a target ratio
 * each frame. Hide schedules the clearing 0.2 s later, and any later AddTextBonusWords call
 * cancels that pending clear.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class CanvasBonusWord : MonoBehaviour {

	private Image imageProgress;
	/// <summary>
	/// Fraction the progress bar eases toward; Update moves fillAmount to it.
	/// </summary>
	private float targetAmount;
	private readonly float smoothTime = 0.1f;

	/// <summary>
	/// SmoothDamp's running velocity, carried between frames by reference.
	/// </summary>
	private float velocity;

	public GameObject controlMain;
	public GameObject controlSound;
	public GameObject controlGame;
	public GameObject buttonBonusClose;
	public GameObject buttonBounsWord2;
	public GameObject imageBonusBox;
	public GameObject textBonusWords;
	public GameObject textWordButton;
	public GameObject textBonusGold;
	public GameObject imageProgress1;
	private List<GameObject> buttons;


	void Awake() {
		this.imageProgress = this.imageProgress1.GetComponent<Image> ();
		this.buttons = new List<GameObject> ();
		Vector2 size = this.gameObject.GetComponent<RectTransform> ().sizeDelta;
		// The box fits the canvas width less 34 units at a fixed height of 850; for example, a
		// 1080-wide canvas gives 1046 × 850.
		this.imageBonusBox.GetComponent<RectTransform> ().sizeDelta = new Vector2 (size.x - 34, 850);
		this.buttonBonusClose.GetComponent<Button> ().onClick.AddListener( () => {
			this.controlMain.GetComponent<ControlMain>().PlaySoundClick();
			this.Hide();
		});
		this.buttonBounsWord2.GetComponent<Button> ().onClick.AddListener( () => {
			this.controlMain.GetComponent<ControlMain>().PlaySoundClick();
			this.Hide();
		});
	}
	void Update () {
		// Eases the fill toward the target over about 0.1 s instead of jumping.
		imageProgress.fillAmount = Mathf.SmoothDamp (imageProgress.fillAmount, targetAmount, ref velocity, smoothTime);
	}

	public void CanvansClose () {
		controlMain.GetComponent<ControlMain> ().PlaySoundClick ();
		this.Hide ();
	}

	public void Nothing () {
	}

	/// <summary>
	/// Snaps the bar with no easing: (3, 10) sets both fill and target to 0.3. A j of zero gives a
	/// non-finite ratio.
	/// </summary>
	public void SetAmount (int i, int j) {
		imageProgress.fillAmount = (float) i / (float) j;
		targetAmount = (float) i / (float) j;
	}

	/// <summary>
	/// Sets only the target, so Update animates from the current fill.
	/// </summary>
	public void SetTarget (int i, int j) {
		targetAmount = (float) i / (float) j;
	}

	public void Show() {
		this.controlMain.GetComponent<ControlMain> ().SetIsShowBonusWord (true);
		this.controlSound.GetComponent<ControlSound> ().PlaySoundIn ();
		this.EnableCanvasBonusWord ();
		this.gameObject.GetComponent<CanvasAlpha> ().Display ();
		this.imageBonusBox.GetComponent<UIScale> ().Display ();

	}

	public void Hide() {
		this.controlMain.GetComponent<ControlMain> ().SetIsShowBonusWord (false);
		this.controlSound.GetComponent<ControlSound> ().PlaySoundOut ();
		this.controlGame.GetComponent<ControlGame> ().SetIsShowBonus (false);
		this.gameObject.GetComponent<CanvasAlpha> ().Disapper ();
		this.imageBonusBox.GetComponent<UIScale> ().Disapper ();
		Invoke ("DisableCanvasBonusWord", 0.1f);
		Invoke( "ClearTextBonusWords", 0.2f);
	}

	public void EnableCanvasBonusWord() {
		this.gameObject.GetComponent<Canvas> ().sortingOrder = 200;
	}

	public void DisableCanvasBonusWord() {
	}

	public void AddTextBonusWords(string s) {
		// Stops a clear still pending from Hide, so the word added here survives.
		CancelInvoke ("ClearTextBonusWords");
		// The box is at full scale while the button is added, then returns to near-zero scale
		// afterwards.
		imageBonusBox.GetComponent<RectTransform> ().localScale = Vector3.one;
		GameObject g = Instantiate (textWordButton);
		g.transform.SetParent (textBonusWords.transform);
		g.GetComponent<ButtonTextWord> ().SetWord (s);
		g.SetActive (true);
		this.buttons.Add (g);
		imageBonusBox.GetComponent<RectTransform> ().localScale = new Vector3 (0.0001f, 0.0001f, 0.0001f);
	}

	/// <summary>
	/// Destroys every spawned word button and empties the list; does nothing on an empty list.
	/// </summary>
	public void ClearTextBonusWords() {
		foreach (GameObject g in this.buttons) {
			Destroy (g);
		}
		this.buttons.Clear ();
	}

	public void SetTextProgress(int i, int j) {
		this.SetTarget (i, j);
	}

	public void SetTextBonusGold(int count) {
		this.textBonusGold.GetComponent<Text> ().text = count + "";
	}

	/// <summary>
	/// ResetBottomButton undoes this move only when it is passed the same offset.
	/// </summary>
	public void MoveBottomButton (float f) {
		this.imageBonusBox.GetComponent<RectTransform> ().anchoredPosition3D += new Vector3 (0, f, 0);
		this.buttonBounsWord2.GetComponent<RectTransform> ().anchoredPosition3D += new Vector3 (0, f, 0);
	}

	public void ResetBottomButton (float f) {
		this.imageBonusBox.GetComponent<RectTransform> ().anchoredPosition3D -= new Vector3 (0, f, 0);
		this.buttonBounsWord2.GetComponent<RectTransform> ().anchoredPosition3D -= new Vector3 (0, f, 0);
	}

	/// <summary>
	/// Returns the word list to its parent's origin and leaves the box at near-zero scale.
	/// </summary>
	public void MovePlane () {
		this.imageBonusBox.GetComponent<RectTransform> ().localScale = Vector3.one;
		this.textBonusWords.GetComponent<RectTransform> ().anchoredPosition3D = new Vector3 (0, 0, 0);
		this.imageBonusBox.GetComponent<RectTransform> ().localScale = new Vector3 (0.0001f, 0.0001f, 0.0001f);
	}
}
