using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Loads the 2D world scene the save stands in (SceneID).
/// </summary>
public class WorldLoader_2D : MonoBehaviour
{
	public static void LoadWorld()
	{
		SceneManager.LoadScene(ZPlayerPrefs.GetInt("SceneID"));
	}
}
