/*
 * Runs an encounter move that prompts a random letter key tap. Every outcome spawns an anvil at
 * anvilOrigin aimed at a random enemy. Only a failure skips the toss sound and marks the anvil as
 * failed.
 */
using System;
using UnityEngine;

public class Move_Rudy_AnvilRain : FriendlyEncounterMove
{
	private void AnvilShake()
	{
		this.PlaySound(this.catchSound);
		base.GetComponent<ObjectShaker>().InitiateShake(0.1f, true);
	}

	private void LaunchAnvil(bool failed = false)
	{
		if (!failed)
		{
			this.PlaySound(this.tossSound);
		}
		base.GetComponent<Animator>().speed = 1f;
		// The anvil is parented under this move, and then its world position is overwritten with
		// the origin's.
		GameObject anvil = UnityEngine.Object.Instantiate<GameObject>(this.anvilProjectilPrefab, base.transform);
		anvil.transform.position = this.anvilOrigin.position;
		EnemyEncounterActor randomEnemyActor = EncounterController.currentEncounter.GetRandomEnemyActor(null);
		anvil.GetComponent<AnvilProjectile>().Setup(this, randomEnemyActor, failed);
	}

	private void PerformAnvilEvent()
	{
		// Range with ints excludes 123, giving 97 to 122, which as KeyCode values are the letters
		// A to Z.
		base.InitiateButtonTap((KeyCode)UnityEngine.Random.Range(97, 123), base.DefaultTapTime);
	}

	protected override void Succeed()
	{
		this.LaunchAnvil(false);
	}

	protected override void Fail()
	{
		this.LaunchAnvil(true);
	}

	protected override void Critical()
	{
		this.LaunchAnvil(false);
	}

	private void EndAnvilRain()
	{
		base.EndMove();
	}

	[SerializeField]
	private Transform anvilOrigin;

	[SerializeField]
	private GameObject anvilProjectilPrefab;

	[Header("Anvil Rain Sounds")]
	[SerializeField]
	private AudioClip catchSound;

	[SerializeField]
	private AudioClip tossSound;
}
