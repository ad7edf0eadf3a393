using UnityEngine;

/// <summary>
/// The player of the 2.5D world, and the stand-in player (fakePlayer) that some scenes move
/// instead of it. Unfrozen, it walks on the ground (x and z) with WASD or the arrows at its speed,
/// and the talk key starts the talk of the NPC in front.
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
	// How near an NPC hears the talk key.
	[SerializeField]
	private float reach = 1f;
	// The frame of the last unfreeze: the key that ended a talk then starts none.
	private int unfrozenFrame = -1;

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
		unfrozenFrame = Time.frameCount;
	}

	private void Update()
	{
		int held = Player2D.HeldDirection();
		isMoving = !frozen && held >= 0;
		if (frozen)
		{
			return;
		}
		if (isMoving)
		{
			currentDir = (direction)held;
			transform.position += Ahead() * speed * Time.deltaTime;
		}
		if (CanInteract() && Player2D.TalkPressed(unfrozenFrame))
		{
			foreach (RaycastHit hit in Physics.RaycastAll(transform.position, Ahead(), reach))
			{
				if (!hit.collider.isTrigger && !hit.transform.IsChildOf(transform))
				{
					Player2D.Talk(hit.transform);
					break;
				}
			}
		}
	}

	// The way the player faces on the ground: up is forward (z), right is x.
	private Vector3 Ahead()
	{
		return currentDir == direction.UP ? Vector3.forward : currentDir == direction.DOWN ? -Vector3.forward : currentDir == direction.LEFT ? Vector3.left : Vector3.right;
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
