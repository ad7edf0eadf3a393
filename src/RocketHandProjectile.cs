/*
 * Animates one hand launched by Move_Rudy_RocketHands. On success, state 0 homes on the target's
 * center. The first collision with the target plays the impact sound, deals damage, sets state 1
 * and schedules destruction 1.75 seconds later. State 1 carries the hand on past the target and
 * destroys it sooner if it crosses far enough. A failed hand spins and rises beside the target,
 * ignores collisions, and is destroyed once it is 7 units above the target.
 */
using System;
using UnityEngine;

public class RocketHandProjectile : MonoBehaviour
{
	public void Setup(Move_Rudy_RocketHands src, EnemyEncounterActor target, bool isFail, AudioClip impactSnd)
	{
		this.impactSnd = impactSnd;
		// The hand's sprite interpolation follows the thrower's.
		base.GetComponent<CharacterSpriteInterpolater>().copyFrom = src.GetComponent<CharacterSpriteInterpolater>();
		this.moveState = 0;
		this.src = src;
		this.target = target;
		this.isFail = isFail;
	}

	private void Update()
	{
		if (this.target != null)
		{
			if (!this.isFail)
			{
				if (this.moveState == 0)
				{
					// The hand tracks the target's current center each frame, so it follows a
					// moving enemy.
					base.transform.position = Vector3.MoveTowards(base.transform.position, this.target.transform.position + this.target.transform.up * this.target.centerHeight, Time.deltaTime * this.launchSpeed);
					return;
				}
				// This aim point uses the hand's own right axis, while the check below compares
				// world x. The timed Destroy set on impact removes the hand even if this check
				// never passes.
				base.transform.position = Vector3.MoveTowards(base.transform.position, this.target.transform.position + base.transform.right * 7.5f, Time.deltaTime * this.launchSpeed);
				if (base.transform.position.x > this.target.transform.position.x + 7.5f)
				{
					UnityEngine.Object.Destroy(base.gameObject);
					return;
				}
			}
			else
			{
				base.transform.Rotate(Vector3.forward * this.rotSpeed * Time.deltaTime);
				// The hand aims 7.5 up and 2.75 right of the target but is destroyed at 7 up,
				// before it arrives.
				base.transform.position = Vector3.MoveTowards(base.transform.position, this.target.transform.position + this.target.transform.up * 7.5f + this.target.transform.right * 2.75f, Time.deltaTime * this.launchSpeed);
				if (base.transform.position.y >= this.target.transform.position.y + 7f)
				{
					UnityEngine.Object.Destroy(base.gameObject);
				}
			}
		}
	}

	private void OnCollisionEnter(Collision other)
	{
		if (other.gameObject.GetComponent<EnemyEncounterActor>() != null && other.gameObject.GetComponent<EnemyEncounterActor>() == this.target)
		{
			// The hit flag limits damage and the timed destroy to one contact.
			if (this.hit || this.isFail)
			{
				return;
			}
			this.src.PlaySound(this.impactSnd);
			this.moveState++;
			this.hit = true;
			this.src.PerformDamage(true, null, 0.075f, -1, false);
			UnityEngine.Object.Destroy(base.gameObject, 1.75f);
		}
	}

	private Move_Rudy_RocketHands src;

	private EnemyEncounterActor target;

	private bool isFail;

	private int moveState;

	private AudioClip impactSnd;

	private bool hit;

	private float launchSpeed = 18.75f;

	private float rotSpeed = 750f;
}
