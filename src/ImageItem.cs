/*
 * Plays the ImageItem clip on its Animation, restarting it if it is already running, and destroys
 * the object 5 s after each Play. PlayParticleSystem starts five assigned particle systems and
 * stops ParticleSystem11 again after 0.25 s.
 */
using UnityEngine;

public class ImageItem : MonoBehaviour
{
	public GameObject ParticleSystem7;

	public GameObject ParticleSystem8;

	public GameObject ParticleSystem9;

	public GameObject ParticleSystem10;

	public GameObject ParticleSystem11;

	private Animation anim;

	private void Awake()
	{
		anim = gameObject.GetComponent<Animation>();
	}

	public void Play()
	{
		// Stopping first makes a repeated Play start the clip from its beginning.
		if (anim.isPlaying)
		{
			anim.Stop("ImageItem");
		}
		anim.Play("ImageItem");
		Invoke("DestroyItem", 5f);
	}

	public void DestroyItem()
	{
		Destroy(gameObject);
	}

	public void PlayParticleSystem()
	{
		ParticleSystem11.GetComponent<ParticleSystem>().Play();
		ParticleSystem7.GetComponent<ParticleSystem>().Play();
		ParticleSystem8.GetComponent<ParticleSystem>().Play();
		ParticleSystem9.GetComponent<ParticleSystem>().Play();
		ParticleSystem10.GetComponent<ParticleSystem>().Play();
		Invoke("PlayParticleSystemNow", 0.25f);
	}

	public void PlayParticleSystemNow()
	{
		ParticleSystem11.GetComponent<ParticleSystem>().Stop();
	}
}
