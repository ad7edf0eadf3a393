using UnityEngine;

/// <summary>
/// Snoodlewonker's tongue lashes the party (phase two, once the jaw is off): the tongue's own
/// animation plays the introAnimationTrigger; its hitbox (SnoodlewonkerTongue) deals the damage
/// and its End event ends the move through EndTongueAttack.
/// </summary>
public class Move_Snoodlewonker_TongueAttack : EnemyEncounterMove
{
	[SerializeField]
	private AudioClip lashSound;

	public override void BeginMove()
	{
		PlaySound(lashSound);
		GetComponentInChildren<SnoodlewonkerTongue>().GetComponent<Animator>().SetTrigger(introAnimationTrigger);
	}

	private void Update()
	{
		UpdateMove();
	}

	public void EndTongueAttack()
	{
		EndMove();
	}
}
