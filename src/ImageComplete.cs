/*
 * Wraps a UI badge: it sets and tests its child text, swaps its Image sprite between two assigned
 * sprites, and destroys its own GameObject.
 */
using UnityEngine;
using UnityEngine.UI;

public class ImageComplete : MonoBehaviour
{
	public Sprite imageBlack;
	public Sprite imageWhite;

	private Text textComplete;

	private void Awake()
	{
		// Needs a child named TextComplete that has a Text component.
		textComplete = transform.Find("TextComplete").gameObject.GetComponent<Text>();
	}

	public void SetTextComplete(string s)
	{
		textComplete.text = s;
	}

	public void DestroyCompelete()
	{
		Destroy(gameObject);
	}

	public bool HasText()
	{
		return textComplete.text != string.Empty;
	}

	public void SetWhite()
	{
		gameObject.GetComponent<Image>().sprite = imageWhite;
	}

	public void SetBlack()
	{
		gameObject.GetComponent<Image>().sprite = imageBlack;
	}
}
