using UnityEngine;

/// <summary>
/// The player of the 2.5D world, and the stand-in player (fakePlayer) that some scenes move
/// instead of it.
/// </summary>
public class Player2_5D : MonoBehaviour
{
	public static Player2_5D player;
	public static Player2_5D fakePlayer;
	public bool isFake;
	private bool frozen;

	private void Awake()
	{
		if (isFake)
		{
			fakePlayer = this;
		}
		else
		{
			player = this;
		}
	}

	public void FreezePlayer()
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
