using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Saving in the 2D world: SaveGame keeps the scene the player is in (SceneID, which
/// WorldLoader_2D loads), unless saving is turned off (canSave).
/// </summary>
public class GameController_2D : MonoBehaviour
{
	public static bool canSave = true;

	public static void SaveGame()
	{
		if (!canSave)
		{
			return;
		}
		ZPlayerPrefs.SetInt("SceneID", SceneManager.GetActiveScene().buildIndex);
	}
}
