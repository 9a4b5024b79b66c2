/*
 * Shows a word in its Text. ShowCanvasWord passes that same word to ControlMain on the controlMain
 * object.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextWordButton : MonoBehaviour
{

    public GameObject controlMain;

    string word;

    public void SetWord(string s)
    {
        word = s;

        

        gameObject.GetComponent<Text>().text = word;

    }

    public void ShowCanvasWord()
    {
        controlMain.GetComponent<ControlMain>().ShowCanvasWord(word);
    }


}
