using UnityEngine;

/// <summary>
/// Someone in a battle, party member or enemy: its name for the narrator, and the temporary health
/// an Emotional_Barrier gives (AddBarrier), which takes hits before the actor does until it is used
/// up or the modifier goes (RemoveBarrier).
/// </summary>
public class EncounterActor : MonoBehaviour
{
	[SerializeField]
	protected int barrierHealth = 10;

	protected int barrier;

	public string GetName()
	{
		return gameObject.name;
	}

	public void AddBarrier()
	{
		barrier = barrierHealth;
	}

	public void RemoveBarrier()
	{
		barrier = 0;
	}

	/// <summary>
	/// The part of a hit that gets past the barrier; the barrier loses the rest.
	/// </summary>
	protected int ThroughBarrier(int amount)
	{
		int absorbed = Mathf.Min(barrier, amount);
		barrier -= absorbed;
		return amount - absorbed;
	}

	/// <summary>
	/// A hit shakes the actor in place, if it has an ObjectShaker.
	/// </summary>
	protected void ShakeFromHit(float intensity)
	{
		if (intensity > 0f && GetComponent<ObjectShaker>() != null)
		{
			GetComponent<ObjectShaker>().InitiateShake(intensity, true);
		}
	}
}
