/*
 * Plays one-shot clips through the AudioSource on the same object. The most recently awakened
 * SoundController is the one SharedController returns, and that is null before any has awakened. A
 * cat sound is one clip picked at random.
 */
using UnityEngine;

public class SoundController : MonoBehaviour
{
	private static SoundController instance;

	public AudioClip ButtonSound;
	public AudioClip CoinsSound;
	public AudioClip AppearSound;
	public AudioClip DisappearSound;
	public AudioClip[] CatSounds;

	void Awake()
	{
		instance = this;
	}

	public static SoundController SharedController()
	{
		return instance;
	}

	public void PlayFX(AudioClip clip)
	{
		GetComponent<AudioSource> ().PlayOneShot (clip);
	}

	public void PlayButtonSound()
	{
		PlayFX (ButtonSound);
	}

	public void PlayCatSounds()
	{
		PlayFX (CatSounds [Random.Range (0, CatSounds.Length)]);
	}
}
