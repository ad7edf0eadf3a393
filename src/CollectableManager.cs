using UnityEngine;

/// <summary>
/// Collectables found in the game; each unlock is kept in the save as Collectable_&lt;id&gt;.
/// </summary>
public class CollectableManager : MonoBehaviour
{
	public static CollectableManager manager;

	private void Awake()
	{
		manager = this;
	}

	public void Unlock(int id)
	{
		ZPlayerPrefs.SetInt("Collectable_" + id, 1);
	}
}
