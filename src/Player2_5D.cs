using UnityEngine;

/// <summary>
/// The player of the 2.5D world, and the stand-in player (fakePlayer) that some scenes move
/// instead of it.
/// </summary>
public class Player2_5D : MonoBehaviour
{
	public enum direction
	{
		UP,
		DOWN,
		LEFT,
		RIGHT
	}

	public static Player2_5D player;
	public static Player2_5D fakePlayer;
	public bool isFake;
	private bool frozen;
	public direction currentDir = direction.DOWN;
	// Whether the player may interact (talk, slash); set while walking.
	public bool interactEnabled = true;
	public bool isMoving;
	[SerializeField]
	private float speed = 3f;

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

	public bool CanInteract()
	{
		return interactEnabled;
	}

	public void SetDirection(direction dir)
	{
		currentDir = dir;
	}

	public void SetSpeed(float newSpeed)
	{
		speed = newSpeed;
	}
}
