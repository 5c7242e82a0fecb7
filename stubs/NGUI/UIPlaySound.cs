// Stands in for NGUI (the Tasharen UI library): UIPlaySound. Keeps only the members the game calls.
using UnityEngine;

/// <summary>Plays its clip once through an AudioSource on its object (NGUI plays it at the listener).</summary>
public class UIPlaySound : MonoBehaviour
{
	public AudioClip audioClip;
	public float volume = 1f;

	public void Play()
	{
		if (audioClip == null)
			return;
		NGUITools.AddMissingComponent<AudioSource>(gameObject).PlayOneShot(audioClip, volume);
	}
}
