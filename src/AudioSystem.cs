using UnityEngine;

/// <summary>
/// Plays the interface sounds: 0 for a tap, 1 for a delete, 2 for a save.
/// </summary>
public class AudioSystem : MonoBehaviour {

	public static AudioSystem instance;

	public AudioSource audioSource;
	public AudioClip[] clips;

	void Awake ()
	{
		instance = this;
	}

	public void PlaySound (int index)
	{
		audioSource.clip = clips [index];
		audioSource.Play ();
	}
}
