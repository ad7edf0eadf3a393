using UnityEngine;

/// <summary>
/// A party member's battle move, on the member's object. BeginMove sends the member to where the
/// move is performed (movePosition: its own place, the middle of the encounter, or up to the
/// target enemy), turns the battle camera there and starts the move's animation on arrival. The
/// animation's events do the rest (key prompts, launches, damage) and end the move (EndMove): the
/// member walks back to its place and the turn goes on.
/// InitiateButtonTap shows a key in the buttonBox and slows the animation: that key pressed
/// within the time is a Succeed, pressed within the first perfectTapTime seconds a Critical;
/// another letter, or no press in time, is a Fail. Succeed, Critical and Fail set the animation's
/// speed back; the box stays up resultTime seconds more.
/// </summary>
public class FriendlyEncounterMove : MonoBehaviour
{
	public enum MOVE_POSITION
	{
		Center,
		Enemy,
		Friendly
	}

	private enum MoveState
	{
		Idle,
		Running,
		Performing,
		Returning
	}

	public EnemyEncounterActor currentEnemyTarget;

	[SerializeField]
	protected string moveName;

	[SerializeField]
	protected MOVE_POSITION movePosition = MOVE_POSITION.Friendly;

	[SerializeField]
	protected string moveAnimationTrigger;

	[SerializeField]
	protected int damage = 10;

	// How far short of the target enemy a move performed at the enemy stops.
	[SerializeField]
	protected float enemyDistance = 1.5f;

	[SerializeField]
	protected GameObject buttonBox;

	[SerializeField]
	private float defaultTapTime = 1.5f;

	[SerializeField]
	private float perfectTapTime = 0.3f;

	[SerializeField]
	private float promptAnimationSpeed = 0.5f;

	[SerializeField]
	private float resultTime = 0.5f;

	private MoveState state;

	private Vector3 startPosition;

	private Vector3 performPosition;

	private float walkSpeed;

	private string idleAnimation;

	private KeyCode tapKey = KeyCode.None;

	private float tapTime;

	private float tapTimer;

	private float boxTimer;

	protected float DefaultTapTime
	{
		get { return defaultTapTime; }
	}

	public string GetMoveName()
	{
		return moveName;
	}

	public virtual void BeginMove()
	{
		startPosition = transform.position;
		performPosition = transform.position;
		if (movePosition == MOVE_POSITION.Enemy && currentEnemyTarget != null)
		{
			performPosition = new Vector3(currentEnemyTarget.transform.position.x - enemyDistance, transform.position.y, currentEnemyTarget.transform.position.z);
		}
		else if (movePosition == MOVE_POSITION.Center)
		{
			performPosition = new Vector3(EncounterController.currentEncounter.transform.position.x, transform.position.y, transform.position.z);
		}
		if (EncounterController.currentEncounter.battleCam != null)
		{
			EncounterController.currentEncounter.battleCam.TargetActor(movePosition, currentEnemyTarget);
		}
		RunToPerformPosition();
	}

	/// <summary>
	/// Walks to where the move is performed; the animations are the actor's name plus the given
	/// endings (e.g. scroobert_walkr).
	/// </summary>
	protected virtual void RunToPerformPosition(float walkSpeed = 3.75f, string walkAnimation = "_walkr", string idleAnimation = "_idler")
	{
		this.walkSpeed = walkSpeed;
		this.idleAnimation = idleAnimation;
		state = MoveState.Running;
		SetActorTrigger(walkAnimation);
	}

	/// <summary>
	/// The move's animation is over: back to its place, then the next turn.
	/// </summary>
	public virtual void EndMove()
	{
		if (state != MoveState.Running && state != MoveState.Performing)
		{
			return;
		}
		tapKey = KeyCode.None;
		state = MoveState.Returning;
		SetActorTrigger("_walkl");
	}

	protected virtual void Update()
	{
		UpdateButtonTap();
		if (state == MoveState.Running)
		{
			transform.position = Vector3.MoveTowards(transform.position, performPosition, walkSpeed * Time.deltaTime);
			if (transform.position == performPosition)
			{
				SetActorTrigger(idleAnimation);
				state = MoveState.Performing;
				if (GetComponent<Animator>() != null && !string.IsNullOrEmpty(moveAnimationTrigger))
				{
					GetComponent<Animator>().SetTrigger(moveAnimationTrigger);
				}
			}
		}
		else if (state == MoveState.Returning)
		{
			transform.position = Vector3.MoveTowards(transform.position, startPosition, walkSpeed * Time.deltaTime);
			if (transform.position == startPosition)
			{
				SetActorTrigger(idleAnimation);
				state = MoveState.Idle;
				if (EncounterController.currentEncounter.battleCam != null)
				{
					EncounterController.currentEncounter.battleCam.GoHome();
				}
				EncounterController.currentEncounter.EndTurn();
			}
		}
	}

	protected void InitiateButtonTap(KeyCode key, float time)
	{
		tapKey = key;
		tapTime = time;
		tapTimer = 0f;
		if (buttonBox != null)
		{
			buttonBox.SetActive(true);
			if (buttonBox.GetComponentInChildren<TextMesh>() != null)
			{
				buttonBox.GetComponentInChildren<TextMesh>().text = key.ToString();
			}
		}
		if (GetComponent<Animator>() != null)
		{
			GetComponent<Animator>().speed = promptAnimationSpeed;
		}
	}

	private void UpdateButtonTap()
	{
		if (tapKey == KeyCode.None)
		{
			if (boxTimer > 0f)
			{
				boxTimer -= Time.deltaTime;
				if (boxTimer <= 0f && buttonBox != null)
				{
					buttonBox.SetActive(false);
				}
			}
			return;
		}
		tapTimer += Time.deltaTime;
		if (Input.GetKeyDown(tapKey))
		{
			bool perfect = tapTimer <= perfectTapTime;
			EndButtonTap();
			if (perfect)
			{
				Critical();
			}
			else
			{
				Succeed();
			}
		}
		else if (OtherLetterDown() || tapTimer > tapTime)
		{
			EndButtonTap();
			Fail();
		}
	}

	private void EndButtonTap()
	{
		tapKey = KeyCode.None;
		boxTimer = resultTime;
	}

	private bool OtherLetterDown()
	{
		for (KeyCode key = KeyCode.A; key <= KeyCode.Z; key++)
		{
			if (key != tapKey && Input.GetKeyDown(key))
			{
				return true;
			}
		}
		return false;
	}

	protected virtual void Succeed()
	{
		ResetAnimationSpeed();
	}

	protected virtual void Critical()
	{
		ResetAnimationSpeed();
	}

	protected virtual void Fail()
	{
		ResetAnimationSpeed();
	}

	private void ResetAnimationSpeed()
	{
		if (GetComponent<Animator>() != null)
		{
			GetComponent<Animator>().speed = 1f;
		}
	}

	/// <summary>
	/// Deals the move's damage (or the given amount, when not -1) to its current target, or to
	/// the given enemy when atCurrentTarget is false; the enemy shakes with the given intensity.
	/// Kudos doubles it; a dizzy member may miss (EncounterActor.Misses).
	/// </summary>
	public void PerformDamage(bool atCurrentTarget, EnemyEncounterActor target, float shakeIntensity, int damageAmount = -1, bool ignoreBarrier = false)
	{
		if (atCurrentTarget)
		{
			target = currentEnemyTarget;
		}
		if (target == null || EncounterActor.Misses(this))
		{
			return;
		}
		int amount = damageAmount >= 0 ? damageAmount : damage;
		if (EncounterActor.Holds(this, Modifier.MODIFIER.Kudos))
		{
			amount *= 2;
		}
		target.TakeDamage(amount, shakeIntensity, ignoreBarrier);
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
		if (GetComponent<Animator>() != null && !string.IsNullOrEmpty(ending))
		{
			GetComponent<Animator>().SetTrigger(gameObject.name.ToLower() + ending);
		}
	}
}
