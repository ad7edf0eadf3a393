using UnityEngine;

/// <summary>
/// The dog that follows the player in the 2D world.
/// </summary>
public class DogFollow : MonoBehaviour
{
	public static DogFollow dog;

	private void Awake()
	{
		dog = this;
	}

	public void Bark()
	{
		GetComponent<Animator>().SetTrigger("bark");
	}
}
