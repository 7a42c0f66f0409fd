/*
 * Plays the AudioSource on this object only while TemplateHelpers reports sound on.
 */
using UnityEngine;

public class SoundController : MonoBehaviour
{
	private AudioSource source;

	void Awake()
	{
		source = GetComponent<AudioSource>();
	}

	public void Play()
	{
		if (TemplateHelpers.isSoundOn())
			source.Play();
	}
}
