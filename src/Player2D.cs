using UnityEngine;

/// <summary>
/// The player of the 2D world. Other scripts freeze and unfreeze it while talk or events run.
/// Unfrozen, it walks with WASD or the arrows until something solid is in the way, and the talk
/// key starts the talk of the NPC in front.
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
	[SerializeField]
	private float speed = 3f;
	// How near something solid stops the walk, and how near an NPC hears the talk key.
	[SerializeField]
	private float reach = 0.5f;
	// The frame of the last unfreeze: the key that ended a talk then starts none.
	private int unfrozenFrame = -1;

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
		unfrozenFrame = Time.frameCount;
	}

	private void Update()
	{
		if (frozen)
		{
			return;
		}
		int held = HeldDirection();
		if (held >= 0)
		{
			currentDir = (direction)held;
			if (!IsColliding(currentDir, reach))
			{
				transform.position += (Vector3)Ahead(currentDir) * speed * Time.deltaTime;
			}
		}
		if (interactEnabled && TalkPressed(unfrozenFrame))
		{
			Talk(InFront(currentDir, reach));
		}
	}

	/// <summary>
	/// The walking key held (W or up, S or down, A or left, D or right, the first of these, as
	/// FakeHouseGlitch reads them) as a direction's number (UP, DOWN, LEFT, RIGHT), or -1.
	/// </summary>
	public static int HeldDirection()
	{
		KeyCode[] keys = { KeyCode.W, KeyCode.UpArrow, KeyCode.S, KeyCode.DownArrow, KeyCode.A, KeyCode.LeftArrow, KeyCode.D, KeyCode.RightArrow };
		int i = System.Array.FindIndex(keys, Input.GetKey);
		return i < 0 ? -1 : i / 2;
	}

	/// <summary>Whether a talk key (the keys MessageBox advances with) went down, unless in the frame of the unfreeze.</summary>
	public static bool TalkPressed(int unfrozenFrame)
	{
		return Time.frameCount != unfrozenFrame && (Input.GetKeyDown(KeyCode.E) || Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.Return));
	}

	/// <summary>Starts the talk of the NPC on what is in front, unless there is none or it is locked.</summary>
	public static void Talk(Transform inFront)
	{
		NPC npc = inFront != null ? inFront.GetComponent<NPC>() : null;
		if (npc != null && !npc.locked)
		{
			npc.InitiateDialouge();
		}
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
		return InFront(dir, distance) != null;
	}

	// The nearest such collider's object, or null.
	private Transform InFront(direction dir, float distance)
	{
		foreach (RaycastHit2D hit in Physics2D.RaycastAll(transform.position, Ahead(dir), distance))
		{
			if (!hit.collider.isTrigger && !hit.transform.IsChildOf(transform))
			{
				return hit.transform;
			}
		}
		return null;
	}

	private static Vector2 Ahead(direction dir)
	{
		return dir == direction.UP ? Vector2.up : dir == direction.DOWN ? Vector2.down : dir == direction.LEFT ? Vector2.left : Vector2.right;
	}
}
