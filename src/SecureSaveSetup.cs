using UnityEngine;

/// <summary>
/// Makes sure the encrypted save is initialised with the same password and salt as Boot.
/// </summary>
public class SecureSaveSetup : MonoBehaviour
{
	public static void Unlock()
	{
		ZPlayerPrefs.Initialize("Potatoes", "Molasses");
	}
}
