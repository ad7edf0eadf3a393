using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// An enemy in a battle. Hits fill its FP (friendship points) instead of taking health; once its
/// FP is full it is won over and out of the fight. On its turn it performs its basicAttack or one
/// of its extraAttacks, picked at random (an attack listed twice comes twice as often).
/// </summary>
public class EnemyEncounterActor : EncounterActor
{
	/// <summary>
	/// How high above its feet its middle is; projectiles and teeth aim there.
	/// </summary>
	public float centerHeight = 1f;

	public EnemyActorSetting.BATTLE_POSITION currentPosition;

	public EnemyEncounterMove[] extraAttacks;

	public List<Animator> extraAnimators;

	[SerializeField]
	private EnemyEncounterMove basicAttack;

	[SerializeField]
	private int maxFP = 100;

	private int currentFP;

	public int GetCurrentFP()
	{
		return currentFP;
	}

	public int GetMaxFP()
	{
		return maxFP;
	}

	/// <summary>
	/// A hit: what gets past a barrier (unless ignored) fills the FP; an Insecure enemy takes half
	/// as much again (its narration says only "more").
	/// </summary>
	public void TakeDamage(int amount, float shakeIntensity, bool ignoreBarrier = false)
	{
		if (Holds(this, Modifier.MODIFIER.Insecure))
		{
			amount = amount * 3 / 2;
		}
		if (!ignoreBarrier)
		{
			amount = ThroughBarrier(amount);
		}
		currentFP = Mathf.Clamp(currentFP + amount, 0, maxFP);
		ShakeFromHit(shakeIntensity);
	}

	/// <summary>
	/// Healing takes FP away; with checkModifiers a Stinky enemy is hurt instead.
	/// </summary>
	public void Heal(int amount, bool checkModifiers)
	{
		if (checkModifiers && GetComponent<ModifierController>() != null && GetComponent<ModifierController>().CheckModifier(Modifier.MODIFIER.Stinky))
		{
			TakeDamage(amount, 0f);
			return;
		}
		currentFP = Mathf.Clamp(currentFP - amount, 0, maxFP);
	}

	/// <summary>
	/// The move for this turn: the basic attack or one of the extra attacks, at random; an enemy
	/// with none set uses the first move on its object.
	/// </summary>
	public EnemyEncounterMove GetNextMove()
	{
		List<EnemyEncounterMove> moves = new List<EnemyEncounterMove>();
		if (basicAttack != null)
		{
			moves.Add(basicAttack);
		}
		if (extraAttacks != null)
		{
			foreach (EnemyEncounterMove move in extraAttacks)
			{
				if (move != null)
				{
					moves.Add(move);
				}
			}
		}
		if (moves.Count == 0)
		{
			return GetComponent<EnemyEncounterMove>();
		}
		return moves[Random.Range(0, moves.Count)];
	}
}
