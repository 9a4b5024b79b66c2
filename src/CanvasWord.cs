/*
 * Shows a word with its meanings, fetched from ControlMain.GetWordMean; the close button plays a
 * click and goes back.
 */
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class CanvasWord : MonoBehaviour
{
    public GameObject ButtonWordClose;
    public GameObject controlMain;
    public GameObject TextWord;
    public GameObject TextPlaneWord;
    private string word;

    void Awake()
    {
        ButtonWordClose.GetComponent<Button>().onClick.AddListener(() => {
            controlMain.GetComponent<ControlMain>().PlaySoundClick();
            controlMain.GetComponent<ControlMain>().CanvasBack();
        });
    }

    public void SetWord(string s)
    {
        StringBuilder sb = new StringBuilder();
        word = s;

        WordMean mean = controlMain.GetComponent<ControlMain>().GetWordMean(word);
        TextWord.GetComponent<Text>().text = word;
        // The text is built as a blank line, then the heading in a size-70 rich-text tag, then
        // each meaning with newlines around it.
        sb.Append("\n");
        
        sb.Append("<size=70>" + mean.word + "</size>");
        sb.Append("\n");
        foreach (string str in mean.means)
        {
            sb.Append("\n" + str + "\n");
        }

        TextPlaneWord.GetComponent<Text>().text = sb.ToString();
    }

    public void MovePlane()
    {
        // The canvas is brought to full scale while the text is moved back to y = -100, then
        // shrunk back to near zero.
        this.gameObject.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
        TextPlaneWord.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, -100, 0);
        this.gameObject.GetComponent<RectTransform>().localScale = new Vector3(0.0001f, 0.0001f, 0.0001f);
    }
}
