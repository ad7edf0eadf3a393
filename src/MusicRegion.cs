using UnityEngine;

/// <summary>
/// A stretch of the world with its own music. canFade says whether the regions may fade the music;
/// a set piece that brings its own music turns it off. (Only the flag for now: the regions come
/// with a later issue.)
/// </summary>
public class MusicRegion : MonoBehaviour
{
	public static bool canFade = true;
}
