/*
 * Runs an encounter move that launches rocket-hand projectiles at currentEnemyTarget, one per tap
 * result. The first launch after BeginMove uses the right-hand prefab and origin, and every later
 * one uses the left. A failure plays the miss sound and passes the failed flag on to the
 * projectile, which then misses.
 */
using System;
using UnityEngine;

public class Move_Rudy_RocketHands : FriendlyEncounterMove
{
	public override void BeginMove()
	{
		this.PlaySound(this.equipSound);
		// The counter is reset before base.BeginMove so each use of the move starts with the right
		// hand.
		this.launchCount = 0;
		base.BeginMove();
	}

	private void PerformRocketHandEvent()
	{
		base.InitiateButtonTap((KeyCode)UnityEngine.Random.Range(97, 123), base.DefaultTapTime);
	}

	private void EndRocketHands()
	{
		base.EndMove();
	}

	private void launchNextHand(bool failed = false)
	{
		if (failed)
		{
			this.PlaySound(this.missSound);
		}
		else
		{
			this.PlaySound(this.launchSound);
		}
		base.GetComponent<Animator>().speed = 1f;
		GameObject hand = null;
		// Only a count of 0 picks the right hand, so a third or later launch also uses the left
		// prefab.
		if (this.launchCount == 0)
		{
			hand = UnityEngine.Object.Instantiate<GameObject>(this.RRocketHandPrefab, base.transform);
		}
		else
		{
			hand = UnityEngine.Object.Instantiate<GameObject>(this.LRocketHandPrefab, base.transform);
		}
		// Setup does not read the position, so placing the hand afterwards still happens before
		// its first Update.
		hand.GetComponent<RocketHandProjectile>().Setup(this, this.currentEnemyTarget, failed, this.impactSound);
		if (this.launchCount == 0)
		{
			hand.transform.position = this.RHandOrigin.position;
		}
		else
		{
			hand.transform.position = this.LHandOrigin.position;
		}
		this.launchCount++;
	}

	protected override void Succeed()
	{
		this.launchNextHand(false);
	}

	protected override void Critical()
	{
		this.launchNextHand(false);
	}

	protected override void Fail()
	{
		this.launchNextHand(true);
	}

	[SerializeField]
	private GameObject LRocketHandPrefab;

	[SerializeField]
	private GameObject RRocketHandPrefab;

	private int launchCount;

	[SerializeField]
	private Transform LHandOrigin;

	[SerializeField]
	private Transform RHandOrigin;

	[Header("Rocket Hands Sounds")]
	[SerializeField]
	private AudioClip equipSound;

	[SerializeField]
	private AudioClip launchSound;

	[SerializeField]
	private AudioClip missSound;

	[SerializeField]
	private AudioClip impactSound;
}
