using UnityEngine;

/// <summary>
/// Spins the old assets (its children) around their up axis at spinSpeed degrees per second; the
/// bad ending raises spinSpeed as it escalates.
/// </summary>
public class OldAssetManager : MonoBehaviour
{
	public static float spinSpeed = 10f;

	private void Update()
	{
		foreach (Transform asset in transform)
		{
			asset.Rotate(Vector3.up * spinSpeed * Time.deltaTime);
		}
	}
}
