/*
 * Publishes the most recently awakened instance through Instance and logs an error when it
 * replaces one; MakeSound plays a clip here.
 */
using UnityEngine;

public class SoundEffectsHelper : MonoBehaviour 
{
	public static SoundEffectsHelper Instance;

	void Awake()
	{
		// Register the singleton
		if (Instance != null)
		{
			Debug.LogError("Multiple instances of SoundEffectsHelper!");
		}
		
		Instance = this;
	}

	private void MakeSound(AudioClip originalClip)
	{
		AudioSource.PlayClipAtPoint(originalClip, transform.position);
	}
}
