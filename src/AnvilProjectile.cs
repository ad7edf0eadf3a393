/*
 * Animates one anvil thrown by a Move_Rudy_AnvilRain. Setup must run after instantiation, and
 * Update does nothing until a target has been set. On the successful path, moveState 0 lifts the
 * anvil above the thrower. State 1 drops it from high above the target, OnCollisionEnter then
 * deals the damage and bumps the state, and state 2 lets it sink through and destroys it. A failed
 * anvil ignores collisions and spins away beside the thrower until it drops below it.
 */
using System;
using UnityEngine;

public class AnvilProjectile : MonoBehaviour
{
	public void Setup(Move_Rudy_AnvilRain src, EnemyEncounterActor target, bool failed)
	{
		this.src = src;
		this.target = target;
		this.failed = failed;
		// The state is reset here so a reused object starts again at the rising phase.
		this.moveState = 0;
		base.GetComponent<CharacterSpriteInterpolater>().Setup();
		base.GetComponent<CharacterSpriteInterpolater>().SetStartInterpolation(1f);
		// Copies the thrower's current interpolation so the anvil's sprite matches it from the
		// first frame.
		base.GetComponent<CharacterSpriteInterpolater>().SetInterpolation(src.GetComponent<CharacterSpriteInterpolater>().GetInterpolation());
		base.GetComponent<CharacterSpriteInterpolater>().UpdateSprite();
	}

	private void Update()
	{
		if (this.target != null)
		{
			if (!this.failed)
			{
				if (this.moveState == 0)
				{
					base.transform.position = Vector3.MoveTowards(base.transform.position, this.src.transform.position + this.src.transform.up * 10f, Time.deltaTime * this.speed);
					// The switch happens at 9 units while the aim point is 10, so the anvil never
					// stalls at its peak before teleporting.
					if (base.transform.position.y >= (this.src.transform.position + this.src.transform.up * 9f).y)
					{
						this.moveState++;
						// It teleports to 12.75 units above the target, and the return skips the
						// rest of this frame.
						base.transform.position = this.target.transform.position + this.target.transform.up * 12.75f;
						this.src.PlaySound(this.fallSound);
						return;
					}
				}
				else if (this.moveState == 1)
				{
					// The anvil is aimed at the target's center, 0.4 units back along its forward
					// axis. This state only ends when OnCollisionEnter advances moveState, so
					// without a collision the anvil rests there.
					base.transform.position = Vector3.MoveTowards(base.transform.position, this.target.transform.position + this.target.transform.up * this.target.centerHeight - this.target.transform.forward * 0.4f, Time.deltaTime * this.speed);
					return;
				}
				else if (this.moveState == 2)
				{
					base.transform.position = Vector3.MoveTowards(base.transform.position, this.target.transform.position - this.target.transform.up * 7.5f, Time.deltaTime * this.speed);
					// The anvil aims 7.5 units below the target but is destroyed at 5 below, so it
					// is removed while still moving.
					if (base.transform.position.y <= (this.target.transform.position - this.target.transform.up * 5f).y)
					{
						UnityEngine.Object.Destroy(base.gameObject);
						return;
					}
				}
			}
			else
			{
				base.transform.Rotate(Vector3.forward * 250f * Time.deltaTime);
				base.transform.position = Vector3.MoveTowards(base.transform.position, this.src.transform.position + this.src.transform.right * 2.75f + -this.src.transform.up * 7.5f, Time.deltaTime * this.speed);
				if (base.transform.position.y <= (this.src.transform.position - this.src.transform.up * 5f).y)
				{
					UnityEngine.Object.Destroy(base.gameObject);
				}
			}
		}
	}

	private void OnCollisionEnter(Collision other)
	{
		// Only contact with the chosen target counts; other enemies are ignored.
		if (other.gameObject.GetComponent<EnemyEncounterActor>() != null && other.gameObject.GetComponent<EnemyEncounterActor>() == this.target)
		{
			// The hit flag stops repeated contacts from dealing damage twice.
			if (this.hit || this.failed)
			{
				return;
			}
			this.src.PlaySound(this.impactSound);
			this.moveState++;
			this.hit = true;
			this.src.PerformDamage(false, this.target, 0.1f, -1, false);
		}
	}

	private Move_Rudy_AnvilRain src;

	private EnemyEncounterActor target;

	private bool failed;

	private int moveState;

	private bool hit;

	[Header("Anvil Sounds")]
	[SerializeField]
	private AudioClip fallSound;

	[SerializeField]
	private AudioClip impactSound;

	[SerializeField]
	private float speed = 10.75f;
}
