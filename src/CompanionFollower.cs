using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// The companion that follows the player in the 2.5D world. Its CompanionFollowerFSM picks what it
/// does by its distance to the player; this moves it through its NavMeshAgent, walking or running,
/// and keeps the direction it faces (the axis it mostly goes along) for its animations.
/// </summary>
public class CompanionFollower : MonoBehaviour
{
	public enum CompanionDirection
	{
		Forward,
		Back,
		Left,
		Right
	}

	// Nearer than this the dog sits; idling it starts following again past STOP_DISTANCE.
	public const float SIT_DISTANCE = 1.5f;
	public const float STOP_DISTANCE = 2.5f;
	// A chasing dog wanders again once nearer than WANDER_DISTANCE; a wandering one chases past
	// CHASE_DISTANCE.
	public const float WANDER_DISTANCE = 3f;
	public const float CHASE_DISTANCE = 6f;

	public static CompanionFollower follower;

	[SerializeField]
	private float walkSpeed = 3f;
	[SerializeField]
	private float runSpeed = 6f;

	private CompanionDirection currentDirection = CompanionDirection.Forward;

	private void Awake()
	{
		follower = this;
	}

	public void Bark()
	{
		GetComponent<Animator>().SetTrigger("bark");
	}

	public void WalkTo(Vector3 position)
	{
		MoveTo(position, walkSpeed, "companion_walk_");
	}

	public void RunTo(Vector3 position)
	{
		MoveTo(position, runSpeed, "companion_run_");
	}

	private void MoveTo(Vector3 position, float speed, string animation)
	{
		NavMeshAgent agent = GetComponent<NavMeshAgent>();
		agent.speed = speed;
		agent.isStopped = false;
		agent.SetDestination(position);
		UpdateDirectionPriority(position);
		GetComponent<Animator>().SetTrigger(animation + DirectionLetter());
	}

	public void Stop()
	{
		GetComponent<NavMeshAgent>().isStopped = true;
	}

	public CompanionDirection GetDirection()
	{
		return currentDirection;
	}

	/// <summary>
	/// Faces the companion toward the target along the axis with the larger distance: right or left
	/// on x, back (away) or forward (toward the camera) on z.
	/// </summary>
	public void UpdateDirectionPriority(Vector3 target)
	{
		Vector3 offset = target - transform.position;
		if (Mathf.Abs(offset.x) > Mathf.Abs(offset.z))
		{
			currentDirection = offset.x > 0 ? CompanionDirection.Right : CompanionDirection.Left;
		}
		else if (offset.z != 0)
		{
			currentDirection = offset.z > 0 ? CompanionDirection.Back : CompanionDirection.Forward;
		}
	}

	private string DirectionLetter()
	{
		switch (currentDirection)
		{
			case CompanionDirection.Back:
				return "b";
			case CompanionDirection.Left:
				return "l";
			case CompanionDirection.Right:
				return "r";
			default:
				return "f";
		}
	}
}
