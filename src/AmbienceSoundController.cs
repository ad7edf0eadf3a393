using UnityEngine;

/// <summary>
/// The world's ambience (its AudioSource). Paused holds every ambience still until it is cleared.
/// </summary>
public class AmbienceSoundController : MonoBehaviour
{
	public static bool Paused;

	private bool pausedHere;

	private void Update()
	{
		if (Paused && !pausedHere)
		{
			pausedHere = true;
			GetComponent<AudioSource>().Pause();
		}
		else if (!Paused && pausedHere)
		{
			pausedHere = false;
			GetComponent<AudioSource>().UnPause();
		}
	}
}
