using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// An enemy's battle move, on the enemy's object; the move calls UpdateMove every frame.
/// PrepareMove picks the target (SelectTarget) and runs to where the move is performed
/// (GetCustomPosition: where the enemy stands, unless the move says otherwise); moveDelay seconds
/// after arriving, BeginMove starts the move's intro animation. When the hit comes the animation
/// (or the move) calls AttemptAttack, where the target's block is judged: a perfect block makes
/// the attack Fail, anything else Succeed, which deals the damage (PerformDamage: halved if the
/// target is blocking, nothing if perfectly). EndMove runs back to the start and hands the turn on.
/// </summary>
public class EnemyEncounterMove : MonoBehaviour
{
	private enum MoveState
	{
		Idle,
		Running,
		Waiting,
		Performing,
		Returning
	}

	public FriendlyEncounterActor currentFriendlyTarget;

	public Vector3 movePositionVector;

	public Vector3 startPositionVector;

	public string introAnimationTrigger;

	public string succeedAnimationTrigger;

	/// <summary>
	/// Seconds the enemy waits at the perform position before the move begins.
	/// </summary>
	public float moveDelay;

	protected float moveDelayTime;

	[SerializeField]
	protected string moveName;

	[SerializeField]
	protected int damage = 10;

	[SerializeField]
	protected float runSpeed = 3.75f;

	[SerializeField]
	protected float hitShake = 0.1f;

	private MoveState state;

	public virtual void PrepareMove()
	{
		startPositionVector = transform.position;
		SelectTarget();
		movePositionVector = GetCustomPosition();
		RunToPerformPosition();
	}

	public virtual void RunToPerformPosition()
	{
		state = MoveState.Running;
		SetActorTrigger("_walkl");
	}

	public virtual void RunToStartPosition()
	{
		state = MoveState.Returning;
		SetActorTrigger("_walkr");
	}

	public virtual void BeginMove()
	{
		if (GetComponent<Animator>() != null && !string.IsNullOrEmpty(introAnimationTrigger))
		{
			GetComponent<Animator>().SetTrigger(introAnimationTrigger);
		}
	}

	public virtual void UpdateMove()
	{
		if (state == MoveState.Running)
		{
			transform.position = Vector3.MoveTowards(transform.position, movePositionVector, runSpeed * Time.deltaTime);
			if (transform.position == movePositionVector)
			{
				SetActorTrigger("_idlel");
				moveDelayTime = 0f;
				state = MoveState.Waiting;
			}
		}
		else if (state == MoveState.Waiting)
		{
			moveDelayTime += Time.deltaTime;
			if (moveDelayTime >= moveDelay)
			{
				state = MoveState.Performing;
				BeginMove();
			}
		}
		else if (state == MoveState.Returning)
		{
			transform.position = Vector3.MoveTowards(transform.position, startPositionVector, runSpeed * Time.deltaTime);
			if (transform.position == startPositionVector)
			{
				SetActorTrigger("_idlel");
				state = MoveState.Idle;
				EncounterController.currentEncounter.EndTurn();
			}
		}
	}

	public virtual void AttemptAttack()
	{
		if (currentFriendlyTarget != null && currentFriendlyTarget.perfectBlocking)
		{
			Fail();
		}
		else
		{
			Succeed();
		}
	}

	public virtual void Succeed()
	{
		PerformDamage(true, null);
		if (GetComponent<Animator>() != null && !string.IsNullOrEmpty(succeedAnimationTrigger))
		{
			GetComponent<Animator>().SetTrigger(succeedAnimationTrigger);
		}
	}

	/// <summary>
	/// The attack was perfectly blocked: nothing lands, and the move's animation runs on to its end.
	/// </summary>
	public virtual void Fail()
	{
	}

	/// <summary>
	/// The move is over: back to the start, then the next turn.
	/// </summary>
	public virtual void EndMove()
	{
		if (state != MoveState.Performing)
		{
			return;
		}
		RunToStartPosition();
	}

	/// <summary>
	/// Hits the target (or the given party member): the move's damage, halved if they are
	/// blocking, nothing if perfectly blocking. The modifiers have their say: a dizzy enemy may miss
	/// (EncounterActor.Misses); one in an Existential_Crisis hits itself instead half the time (its
	/// narration says only "might"), as it does when the target's Positive_Attitude reflects the
	/// hit; one in Unconditional_Love heals its lover instead. A hit that can end the move ends it
	/// when nobody in the party is left standing.
	/// </summary>
	public virtual void PerformDamage(bool canEndMove = true, FriendlyEncounterActor targetActor = null)
	{
		FriendlyEncounterActor target = targetActor != null ? targetActor : currentFriendlyTarget;
		if (target == null || EncounterActor.Misses(this))
		{
			return;
		}
		int amount = damage;
		if (target.perfectBlocking)
		{
			amount = 0;
		}
		else if (target.blocking)
		{
			amount = damage / 2;
		}
		if (EncounterActor.Holds(this, Modifier.MODIFIER.Existential_Crisis) && Random.Range(0, 2) == 0 || EncounterActor.Holds(target, Modifier.MODIFIER.Positive_Attitude))
		{
			GetComponent<EnemyEncounterActor>().TakeDamage(amount, hitShake);
		}
		else if (EncounterActor.Holds(this, Modifier.MODIFIER.Unconditional_Love) && GetComponent<ModifierController>().GetLover() == target)
		{
			target.Heal(amount, true);
		}
		else
		{
			target.TakeDamage(amount, hitShake);
		}
		if (canEndMove && !EncounterController.currentEncounter.friendlyTeam.Exists(f => f.GetHealth() > 0))
		{
			EndMove();
		}
	}

	/// <summary>
	/// Targets a party member still standing, at random.
	/// </summary>
	public virtual void SelectTarget()
	{
		List<FriendlyEncounterActor> standing = EncounterController.currentEncounter.friendlyTeam.FindAll(f => f.GetHealth() > 0);
		if (standing.Count > 0)
		{
			SetNewTarget(standing[Random.Range(0, standing.Count)]);
		}
	}

	public virtual void SetNewTarget(FriendlyEncounterActor newTarget)
	{
		currentFriendlyTarget = newTarget;
	}

	/// <summary>
	/// Where the move is performed; by default where the enemy stands.
	/// </summary>
	protected virtual Vector3 GetCustomPosition()
	{
		return transform.position;
	}

	public virtual string GetMoveName()
	{
		return moveName;
	}

	/// <summary>
	/// The animation's event for the moment the attack reaches the player.
	/// </summary>
	public virtual void PerformPlayerEvent()
	{
		AttemptAttack();
	}

	/// <summary>
	/// True with the given chance in percent.
	/// </summary>
	public bool RollChance(int percent)
	{
		return Random.Range(0, 100) < percent;
	}

	/// <summary>
	/// Turns the battle camera to the party while the move's attack is on its way to target.
	/// </summary>
	public void Focus(FriendlyEncounterActor target)
	{
		if (EncounterController.currentEncounter.battleCam != null)
		{
			EncounterController.currentEncounter.battleCam.TargetActor(FriendlyEncounterMove.MOVE_POSITION.Friendly);
		}
	}

	public void UnFocus()
	{
		if (EncounterController.currentEncounter.battleCam != null)
		{
			EncounterController.currentEncounter.battleCam.GoHome();
		}
	}

	public void PlaySound(AudioClip clip)
	{
		if (clip != null && GetComponent<AudioSource>() != null)
		{
			GetComponent<AudioSource>().PlayOneShot(clip);
		}
	}

	private void SetActorTrigger(string ending)
	{
		if (GetComponent<Animator>() != null)
		{
			GetComponent<Animator>().SetTrigger(gameObject.name.ToLower() + ending);
		}
	}
}
