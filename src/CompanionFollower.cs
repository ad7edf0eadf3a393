using UnityEngine;

/// <summary>
/// The companion that follows the player in the 2.5D world.
/// </summary>
public class CompanionFollower : MonoBehaviour
{
	public static CompanionFollower follower;

	private void Awake()
	{
		follower = this;
	}

	public void Bark()
	{
		GetComponent<Animator>().SetTrigger("bark");
	}
}
