using UnityEngine;

/// <summary>
/// The player of the 3D part. Freezing is static, as only one 3D player exists.
/// </summary>
public class Player3D : MonoBehaviour
{
	public static Player3D player;
	public static bool frozen;

	private void Awake()
	{
		player = this;
	}

	public static void Freeze()
	{
		frozen = true;
	}

	public static void UnFreeze()
	{
		frozen = false;
	}
}
