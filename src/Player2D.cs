using UnityEngine;

/// <summary>
/// The player of the 2D world. Other scripts freeze and unfreeze it while talk or events run.
/// </summary>
public class Player2D : MonoBehaviour
{
	public static Player2D player;
	private bool frozen;

	private void Awake()
	{
		player = this;
	}

	public void FreezePlayer(string animation = null)
	{
		frozen = true;
	}

	public void UnfreezePlayer()
	{
		frozen = false;
	}

	public bool Frozen()
	{
		return frozen;
	}
}
