using UnityEngine;

/// <summary>
/// The music: one AudioSource on the controller's object. ChangeMusic puts on a new clip (none
/// keeps the current one) and moves the volume to the given one at fadeSpeed per second;
/// stopAfterFade stops the music once it is silent.
/// </summary>
public class MusicController : MonoBehaviour
{
	public static MusicController controller;

	private float targetVolume = 1f;
	private float fadeSpeed;
	private bool stopAfterFade;

	private void Awake()
	{
		controller = this;
		targetVolume = GetComponent<AudioSource>().volume;
	}

	public static void ChangeMusic(AudioClip clip, bool stopAfterFade, float volume, bool keepTime, float fadeSpeed)
	{
		AudioSource source = controller.GetComponent<AudioSource>();
		if (clip != null && clip != source.clip)
		{
			float time = source.time;
			source.clip = clip;
			source.Play();
			if (keepTime)
			{
				source.time = time;
			}
		}
		controller.targetVolume = volume;
		controller.fadeSpeed = fadeSpeed;
		controller.stopAfterFade = stopAfterFade;
	}

	private void Update()
	{
		AudioSource source = GetComponent<AudioSource>();
		source.volume = Mathf.MoveTowards(source.volume, targetVolume, fadeSpeed * Time.deltaTime);
		if (stopAfterFade && source.volume <= 0f)
		{
			source.Stop();
		}
	}
}
