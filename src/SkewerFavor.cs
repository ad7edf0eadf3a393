/*
 * Drives a favor object through an ordered state machine in skewerState. State 0 eases down and
 * lands. State 1 waits for the NPC dialogue to close and then applies a random gift. State 2 waits
 * for the narrator, and state 3 spins until aimed and then launches at a random enemy. State 4
 * flies until OnCollisionEnter calls Explode, which damages all enemies and slows time. States 5
 * and 6 keep flying, restore the time scale, and finally hide the object and call src.EndFavor.
 * Setup must run first, since the sounds and the landing lerp depend on src and spawnVector.
 */
using System;
using System.Collections;
using UnityEngine;

public class SkewerFavor : MonoBehaviour
{
	public void Setup(Move_Phoney_Favor src)
	{
		this.src = src;
		// The start point of the landing lerp in state 0.
		this.spawnVector = base.transform.localPosition;
		src.PlaySound(this.enterSound);
	}

	private void Update()
	{
		if (this.skewerState == 0)
		{
			// The object lerps from the spawn point toward y -0.65 and z 0, keeping its current x,
			// eased by SmoothStep.
			base.transform.localPosition = Vector3.Lerp(this.spawnVector, new Vector3(base.transform.localPosition.x, -0.65f, 0f), Mathf.SmoothStep(0f, 1f, this.landTime));
			// At 0.4 per second, landTime reaches 1 after about 2.5 scaled seconds.
			this.landTime += Time.deltaTime * 0.4f;
			if (this.landTime >= 1f)
			{
				this.src.PlaySound(this.landSound);
				this.gift.gameObject.SetActive(true);
				this.skewerState++;
				base.GetComponent<Animator>().SetTrigger("skewer_idle");
				base.GetComponent<NPC>().InitiateDialouge(false, true);
				// After landing, y is snapped to 0 rather than left at the lerp target of -0.65.
				base.transform.localPosition = new Vector3(base.transform.localPosition.x, 0f, base.transform.localPosition.z);
				return;
			}
		}
		else if (this.skewerState == 1)
		{
			// The NPC's initiated flag turning false means the dialogue started on landing has
			// closed.
			if (!base.GetComponent<NPC>().initiated)
			{
				this.UseGift();
				this.skewerState++;
				return;
			}
		}
		else if (this.skewerState == 2)
		{
			// UseGift sets narratorReading to true, so this state waits for the narration it
			// started to finish.
			if (!EncounterController.narratorReading)
			{
				this.skewerState++;
				return;
			}
		}
		else if (this.skewerState == 3)
		{
			base.transform.Rotate(Vector3.forward * Time.deltaTime * -250f);
			// Rotating by a negative amount makes localEulerAngles.z wrap to 360 and count down.
			// The launch fires when z is inside the 280 to 285 window.
			if (base.transform.localEulerAngles.z >= 280f && base.transform.localEulerAngles.z <= 285f)
			{
				base.GetComponent<Animator>().SetTrigger("skewer_launch");
				this.targetActor = EncounterController.currentEncounter.GetRandomEnemyActor(null);
				Vector3 targetCenter = this.targetActor.transform.position + this.targetActor.transform.up * this.targetActor.centerHeight;
				// The direction is fixed once here, so the skewer flies in a straight line without
				// homing.
				this.launchDir = (targetCenter - base.transform.position).normalized;
				this.skewerState++;
				base.transform.position -= base.transform.up * 0.65f;
				this.src.PlaySound(this.launchSound);
				return;
			}
		}
		else
		{
			if (this.skewerState == 4)
			{
				// State 4 only ends when OnCollisionEnter with the target calls Explode.
				base.transform.position += this.launchDir * Time.deltaTime * this.launchSpeed;
				return;
			}
			if (this.skewerState == 5)
			{
				base.transform.position += this.launchDir * Time.deltaTime * this.launchSpeed;
				// Explode has just set time scale toward 0.1, and deltaTime is scaled, so 0.25
				// takes longer in real time. The timer is never reset.
				this.slowmoTimer -= Time.deltaTime;
				if (this.slowmoTimer <= 0f)
				{
					base.StartCoroutine(this.LerpTime(1f, 0.15f));
					this.skewerState++;
					return;
				}
			}
			else if (this.skewerState == 6)
			{
				base.transform.position += this.launchDir * Time.deltaTime * this.launchSpeed;
				// The object finishes once it is more than 7.5 units from the target, after the
				// explosion.
				if (Vector3.Distance(this.targetActor.transform.position, base.transform.position) > 7.5f)
				{
					base.gameObject.SetActive(false);
					this.src.EndFavor();
				}
			}
		}
	}

	private void UseGift()
	{
		this.gift.gameObject.SetActive(false);
		// Range(0, 2) returns 0 or 1, giving even odds of an ally buff or an enemy debuff.
		int recipient = UnityEngine.Random.Range(0, 2);
		if (recipient == 0)
		{
			// The gift goes to a random ally, whose debuffs are cleared and fading is turned off
			// before one of five buffs is applied.
			FriendlyEncounterActor ally = EncounterController.currentEncounter.friendlyTeam[UnityEngine.Random.Range(0, EncounterController.currentEncounter.friendlyTeam.Count)];
			ally.GetComponent<ModifierController>().RemoveAllDebuffs();
			ally.fading = false;
			int buff = UnityEngine.Random.Range(0, 5);
			if (buff == 0)
			{
				ally.GetComponent<ModifierController>().ApplyModifier(Modifier.MODIFIER.Good_Vibes, 0, false);
			}
			else if (buff == 1)
			{
				ally.GetComponent<ModifierController>().ApplyModifier(Modifier.MODIFIER.Kudos, 0, false);
			}
			else if (buff == 2)
			{
				ally.GetComponent<ModifierController>().ApplyModifier(Modifier.MODIFIER.Muscle_Memory, 0, false);
			}
			else if (buff == 3)
			{
				ally.GetComponent<ModifierController>().ApplyModifier(Modifier.MODIFIER.Emotional_Barrier, 0, false);
			}
			else if (buff == 4)
			{
				ally.GetComponent<ModifierController>().ApplyModifier(Modifier.MODIFIER.Positive_Attitude, 0, false);
			}
		}
		else
		{
			// Six debuff cases; case 2 applies the lover modifier tied to the favor's own
			// FriendlyEncounterActor.
			int debuff = UnityEngine.Random.Range(0, 6);
			EnemyEncounterActor randomEnemyActor = EncounterController.currentEncounter.GetRandomEnemyActor(null);
			if (debuff == 0)
			{
				randomEnemyActor.GetComponent<ModifierController>().ApplyModifier(Modifier.MODIFIER.Existential_Crisis, 0, false);
			}
			else if (debuff == 1)
			{
				randomEnemyActor.GetComponent<ModifierController>().ApplyModifier(Modifier.MODIFIER.Awkward_Silence, 0, false);
			}
			else if (debuff == 2)
			{
				randomEnemyActor.GetComponent<ModifierController>().ApplyLoverMod(this.src.GetComponent<FriendlyEncounterActor>());
			}
			else if (debuff == 3)
			{
				randomEnemyActor.GetComponent<ModifierController>().ApplyModifier(Modifier.MODIFIER.Insecure, 0, false);
			}
			else if (debuff == 4)
			{
				randomEnemyActor.GetComponent<ModifierController>().ApplyModifier(Modifier.MODIFIER.Butterflies, 0, false);
			}
			else if (debuff == 5)
			{
				randomEnemyActor.GetComponent<ModifierController>().ApplyModifier(Modifier.MODIFIER.Dumb_And_Dizzy, 0, false);
			}
		}
		EncounterController.currentEncounter.GetComponent<NPC>().InitiateDialouge(false, true);
		// Setting narratorReading here is what state 2 waits on.
		EncounterController.narratorReading = true;
	}

	private void Explode()
	{
		this.src.PlaySound(this.explodeSound);
		GameObject explosion = UnityEngine.Object.Instantiate<GameObject>(this.explosionPrefab);
		explosion.transform.position = base.transform.position;
		UnityEngine.Object.Destroy(explosion, 0.5f);
		Camera.main.GetComponent<ObjectShaker>().InitiateShake(0.2f, true);
		// Only the sprite is hidden; the object keeps moving in states 5 and 6. The increment
		// moves state 4 to 5.
		base.GetComponent<SpriteRenderer>().enabled = false;
		this.skewerState++;
		base.StartCoroutine(this.LerpTime(0.1f, 0.1f));
		// Every enemy takes damage, not only the one that was hit.
		foreach (EnemyEncounterActor enemy in EncounterController.currentEncounter.GetAllEnemyActors())
		{
			this.src.PerformDamage(false, enemy, 0.1f, -1, false);
		}
	}

	private void OnCollisionEnter(Collision other)
	{
		if (other.gameObject == this.targetActor.gameObject)
		{
			// The hit flag guards against a second explosion from repeated contacts.
			if (this.hit)
			{
				return;
			}
			this.hit = true;
			this.Explode();
		}
	}

	private IEnumerator LerpTime(float targetTimeScale, float duration)
	{
		// Time.time and deltaTime are both scaled, so as timeScale drops, the ramp stretches in
		// real time.
		float lerpTimeEnd = Time.time + duration;
		float timeScaleAtStart = Time.timeScale;
		float progress = 0f;
		while (Time.time < lerpTimeEnd)
		{
			// The progress step is deltaTime divided by duration. For example, with a duration of
			// 0.1 and a deltaTime of 0.02, progress reaches 1 after 5 frames.
			progress += 1f / duration * Time.deltaTime;
			Time.timeScale = Mathf.Lerp(timeScaleAtStart, targetTimeScale, progress);
			print(Time.timeScale);
			yield return null;
		}
		// The time scale is snapped to the exact target, because progress may stop short of or
		// overshoot 1.
		Time.timeScale = targetTimeScale;
		yield break;
	}

	private Move_Phoney_Favor src;

	private int skewerState;

	private EnemyEncounterActor targetActor;

	[SerializeField]
	private GameObject gift;

	private Vector3 launchDir;

	[SerializeField]
	private GameObject explosionPrefab;

	private float landTime;

	private Vector3 spawnVector;

	private bool hit;

	[Header("Skewer Sounds")]
	[SerializeField]
	private AudioClip enterSound;

	[SerializeField]
	private AudioClip landSound;

	[SerializeField]
	private AudioClip launchSound;

	[SerializeField]
	private AudioClip explodeSound;

	[SerializeField]
	private float launchSpeed = 5.75f;

	private float explodeTime = 1.5f;

	private float slowmoTimer = 0.25f;
}
