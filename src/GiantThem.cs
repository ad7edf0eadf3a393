using UnityEngine;

/// <summary>
/// The giant Them of the bad ending; them is the one in the scene.
/// </summary>
public class GiantThem : MonoBehaviour
{
	public static GiantThem them;

	private void Awake()
	{
		them = this;
	}
}
