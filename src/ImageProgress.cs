/*
 * SetAmount sets the fill of a ten-step bar at once; SetTarget sets the value that Update eases it
 * toward with SmoothDamp.
 */
using UnityEngine;
using UnityEngine.UI;

public class ImageProgress : MonoBehaviour
{
	public GameObject ImageProgress1;

	private Image imageProgress;

	private void Awake()
	{
		imageProgress = ImageProgress1.GetComponent<Image>();
	}

	private float targetAmount;

	private readonly float smoothTime = 0.1f;

	private float velocity;

	private void Update()
	{
		imageProgress.fillAmount = Mathf.SmoothDamp(imageProgress.fillAmount, targetAmount, ref velocity, smoothTime);
	}

	public void SetAmount(int i)
	{
		i %= 10;
		imageProgress.fillAmount = (float)i / 10f;
		targetAmount = (float)i / 10f;
	}

	public void SetTarget(int i)
	{
		// A multiple of ten becomes a full bar rather than an empty one: 20 gives 1.0, while 23
		// gives 0.3.
		if (i % 10 == 0)
		{
			i = 10;
		}
		else
		{
			i %= 10;
		}
		targetAmount = (float)i / 10f;
	}
}
