using UnityEngine;

/// <summary>
/// Volumes the sound sources read.
/// </summary>
public class SoundVolumeManager : MonoBehaviour
{
	public static float UIVolume = 1f;
	public static float DialougeVolume = 1f;
	public static float GENERAL_VOLUME = 1f;
	public static float GeneralWorldVolume = 1f;
}
