using UnityEngine;

/// <summary>
/// Them's hum in the 3D chase: its AudioSource plays while this object is active
/// (BuddyHandController3D switches it off when the chase starts).
/// </summary>
public class ThemHumController : MonoBehaviour
{
	private void OnEnable()
	{
		GetComponent<AudioSource>().Play();
	}

	private void OnDisable()
	{
		GetComponent<AudioSource>().Stop();
	}
}
