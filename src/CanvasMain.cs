/*
 * Runs the main menu. Awake wires the level, settings and theme buttons to the ControlMain
 * controller, and each click first plays the click sound, records this canvas as the previous one
 * and then calls DestroyNativeFan on GameAds. Display hides both buttons at zero scale, then pops
 * the level button in after 0.1 s and the theme button 0.1 s later through an Invoke chain.
 * CancelInvoke in Display, DisplayWithoutAnimation and Disapper stops a pending step from popping
 * a button in after the menu has moved on.
 */
using UnityEngine;
using UnityEngine.UI;

public class CanvasMain : MonoBehaviour {
    private ControlMain control;
    public GameObject controlSound;
    public GameObject controlMain;

    public GameObject buttonSetting;
    public GameObject imageLogo;
    public GameObject buttonLevel;
    public GameObject buttonTheme;
    public GameObject imageNew;

    /// <summary>
    /// Holds the value last passed to SetLevel; the level button hands it to the controller.
    /// </summary>
    private int levelUnlock = 0;

    private void Awake() {
        control = controlMain.GetComponent<ControlMain>();

        buttonLevel.GetComponent<Button>().onClick.AddListener(() => {
            control.PlaySoundClick();
            control.SetLevel(levelUnlock);
            control.SetPreviousCanvas(gameObject);
            control.DisplayCanvasGameTips();
            GameAds.Instance.DestroyNativeFan();
        });

        buttonSetting.GetComponent<Button>().onClick.AddListener(() => {
            control.PlaySoundClick();
            control.SetPreviousCanvas(gameObject);
            control.ShowCanvasSettings();
            GameAds.Instance.DestroyNativeFan();
        });

        buttonTheme.GetComponent<Button>().onClick.AddListener(() => {
            control.PlaySoundClick();
            control.SetPreviousCanvas(gameObject);
            control.ShowCanvasTheme();
            // Opening the theme screen hides the "new" badge.
            SetTheme(false);
            GameAds.Instance.DestroyNativeFan();
        });
    }

    public void DisplayWithoutAnimation() {
        CancelInvoke();

        gameObject.GetComponent<CanvasAlpha>().Display();
        buttonLevel.GetComponent<UIAlpha>().Display();
        buttonLevel.GetComponent<UIScaleTwo>().DisplayWithoutAnimation();
        buttonTheme.GetComponent<UIAlpha>().Display();
        buttonTheme.GetComponent<UIScaleTwo>().DisplayWithoutAnimation();
    }
    public void Display() {
        CancelInvoke();

        gameObject.GetComponent<CanvasAlpha>().Display();
        buttonLevel.GetComponent<RectTransform>().localScale = Vector3.zero;
        buttonTheme.GetComponent<RectTransform>().localScale = Vector3.zero;
        Invoke("DisplayLevel", 0.1f);
    }
    public void DisplayLevel() {
        buttonLevel.GetComponent<UIScaleTwo>().Display();
        buttonLevel.GetComponent<UIAlpha>().Display();
        Invoke("DisplayTheme", 0.1f);
    }
    public void DisplayTheme() {
        buttonTheme.GetComponent<UIScaleTwo>().Display();
        buttonTheme.GetComponent<UIAlpha>().Display();
    }

    public void Disapper() {
        CancelInvoke();

        gameObject.GetComponent<CanvasAlpha>().Disapper();
        buttonLevel.GetComponent<UIScaleTwo>().Disapper();
        buttonLevel.GetComponent<UIAlpha>().Disapper();
        buttonTheme.GetComponent<UIScaleTwo>().Disapper();
        buttonTheme.GetComponent<UIAlpha>().Disapper();
    }

    public void SetLevel(int level) {
        levelUnlock = level;
        // The label is one-based, so level 0 shows "LEVEL 1".
        buttonLevel.transform.Find("Text").gameObject.GetComponent<Text>().text = "LEVEL " + (level + 1);
    }

    /// <summary>
    /// The badge is shown or hidden through its alpha, not by deactivating the object.
    /// </summary>
    public void SetTheme(bool flag) {
        if(flag) {
            imageNew.GetComponent<Image>().color = new Color(1, 1, 1, 1);
        }
        else {
            imageNew.GetComponent<Image>().color = new Color(1, 1, 1, 0);
        }
    }
}
