using UnityEngine;

/// <summary>
/// Someone in a battle, party member or enemy: its name for the narrator, and the temporary health
/// an Emotional_Barrier gives (AddBarrier), which takes hits before the actor does until it is used
/// up or the modifier goes (RemoveBarrier). Holds and Misses tell the moves and hits whether a
/// modifier acts.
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
	/// Whether the object (an actor, or a move on it) holds the modifier; as for Stinky, the check
	/// is ModifierController.CheckModifier, which also flashes the modifier's icon.
	/// </summary>
	public static bool Holds(Component actor, Modifier.MODIFIER modifier)
	{
		return actor.GetComponent<ModifierController>() != null && actor.GetComponent<ModifierController>().CheckModifier(modifier);
	}

	/// <summary>
	/// Whether an attack from the object misses: a Dumb_And_Dizzy one misses half the time (its
	/// narration says only "might").
	/// </summary>
	public static bool Misses(Component attacker)
	{
		return Holds(attacker, Modifier.MODIFIER.Dumb_And_Dizzy) && Random.Range(0, 2) == 0;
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
