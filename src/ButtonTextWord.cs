/*
 * Shows a word on a button. SetWord stores the word and displays it in TextWord, a click only
 * plays the click sound, and ShowCanvasWord passes the stored word to ControlMain.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonTextWord : MonoBehaviour
{
    public GameObject controlMain;
    public GameObject TextWord;

    private string word;

    private void Awake()
    {
        gameObject.GetComponent<Button>().onClick.AddListener(() =>
        {
            controlMain.GetComponent<ControlMain>().PlaySoundClick();

        });
    }

    public void SetWord(string s)
    {
        word = s;
        TextWord.GetComponent<Text>().text = word;
    }

    public void ShowCanvasWord()
    {
        // word stays null until SetWord has run.
        controlMain.GetComponent<ControlMain>().ShowCanvasWord(word);
    }
}
