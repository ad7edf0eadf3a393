using UnityEngine;

/// <summary>
/// The player of the 2D world. Other scripts freeze and unfreeze it while talk or events run.
/// </summary>
public class Player2D : MonoBehaviour
{
	public enum direction
	{
		UP,
		DOWN,
		LEFT,
		RIGHT
	}

	public static Player2D player;
	public direction currentDir = direction.DOWN;
	// Whether the player may interact with what is in front of them; set pieces turn it off.
	public bool interactEnabled = true;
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

	/// <summary>
	/// Whether a solid 2D collider (not a trigger, not the player's own) lies within distance
	/// of the player in the given direction.
	/// </summary>
	public bool IsColliding(direction dir, float distance)
	{
		Vector2 ray = dir == direction.UP ? Vector2.up : dir == direction.DOWN ? Vector2.down : dir == direction.LEFT ? Vector2.left : Vector2.right;
		foreach (RaycastHit2D hit in Physics2D.RaycastAll(transform.position, ray, distance))
		{
			if (!hit.collider.isTrigger && !hit.transform.IsChildOf(transform))
			{
				return true;
			}
		}
		return false;
	}
}
