using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Loads the 2.5D/3D world scene the save stands in (SceneID).
/// </summary>
public class WorldLoader_2_5 : MonoBehaviour
{
	public static WorldLoader_2_5 worldLoader;

	private void Awake()
	{
		worldLoader = this;
	}

	public void LoadWorld()
	{
		SceneManager.LoadScene(ZPlayerPrefs.GetInt("SceneID"));
	}
}
