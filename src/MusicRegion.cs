using UnityEngine;

/// <summary>
/// Music regions fade the music as the player moves between them; canFade, shared by all of them,
/// is turned off by scenes that hold the music themselves (night, reveals).
/// </summary>
public class MusicRegion : MonoBehaviour
{
	public static bool canFade = true;
}
