using UnityEngine;

/// <summary>
/// Developer switch: DevMode marks the build as the developer edition.
/// </summary>
public class PlayerPrefReset : MonoBehaviour
{
	public static bool DevMode;
}
