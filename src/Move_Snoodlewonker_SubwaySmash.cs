using UnityEngine;

/// <summary>
/// Snoodlewonker's head sweeps through the party like a subway train: the head
/// (SnoodlewonkerController_V2, a child) hits each member it touches once per smash, so the
/// move clears its hits as it begins. The smash animation's EndSubwaySmash event ends the move.
/// </summary>
public class Move_Snoodlewonker_SubwaySmash : EnemyEncounterMove
{
	[SerializeField]
	private AudioClip smashSound;

	public override void BeginMove()
	{
		bool[] hits = GetComponentInChildren<SnoodlewonkerController_V2>().friendlyHits;
		for (int i = 0; i < hits.Length; i++)
		{
			hits[i] = false;
		}
		PlaySound(smashSound);
		base.BeginMove();
	}

	private void Update()
	{
		UpdateMove();
	}

	private void EndSubwaySmash()
	{
		EndMove();
	}
}
