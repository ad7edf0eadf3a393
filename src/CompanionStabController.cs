using UnityEngine;

/// <summary>
/// On the companion: a slash that reaches it (SlashController) stabs it, playing its yelp and
/// making it shake.
/// </summary>
public class CompanionStabController : MonoBehaviour
{
	[SerializeField]
	private AudioClip stabSound;

	public void Stab()
	{
		SlashController.PlaySound(stabSound);
		GetComponent<ObjectShaker>().InitiateShake(0.1f, true);
	}
}
