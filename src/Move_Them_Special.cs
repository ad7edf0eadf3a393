/*
 * Routes each step of a move to specialAttack on ThemBattleController.currentForm, found on this
 * object through GetComponent at every call. Nothing is cached, so which special attack runs is
 * decided call by call by the form set at that moment.
 */
using UnityEngine;

public class Move_Them_Special : EnemyEncounterMove
{
	public override void BeginMove()
	{
		base.GetComponent<ThemBattleController>().currentForm.specialAttack.BeginMove();
	}

	public override void AttemptAttack()
	{
		base.GetComponent<ThemBattleController>().currentForm.specialAttack.AttemptAttack();
	}

	public override void EndMove()
	{
		base.GetComponent<ThemBattleController>().currentForm.specialAttack.EndMove();
	}

	public override void Fail()
	{
		base.GetComponent<ThemBattleController>().currentForm.specialAttack.Fail();
	}

	public override void PerformDamage(bool canEndMove = true, FriendlyEncounterActor targetActor = null)
	{
		// When callers omit the arguments, this override's defaults, true and null, are what reach
		// the form's move.
		base.GetComponent<ThemBattleController>().currentForm.specialAttack.PerformDamage(canEndMove, targetActor);
	}

	public override string GetMoveName()
	{
		// The returned name belongs to the current form's special attack and changes with the
		// form.
		return base.GetComponent<ThemBattleController>().currentForm.specialAttack.GetMoveName();
	}

	public override void PrepareMove()
	{
		base.GetComponent<ThemBattleController>().currentForm.specialAttack.PrepareMove();
	}

	public override void RunToPerformPosition()
	{
		base.GetComponent<ThemBattleController>().currentForm.specialAttack.RunToPerformPosition();
	}

	public override void RunToStartPosition()
	{
		base.GetComponent<ThemBattleController>().currentForm.specialAttack.RunToStartPosition();
	}

	public override void SelectTarget()
	{
		base.GetComponent<ThemBattleController>().currentForm.specialAttack.SelectTarget();
	}

	public override void SetNewTarget(FriendlyEncounterActor newTarget)
	{
		base.GetComponent<ThemBattleController>().currentForm.specialAttack.SetNewTarget(newTarget);
	}

	public override void UpdateMove()
	{
		// UpdateMove is the one member that tolerates a missing form by doing nothing; the rest
		// require currentForm to be set.
		if (base.GetComponent<ThemBattleController>().currentForm != null)
		{
			base.GetComponent<ThemBattleController>().currentForm.specialAttack.UpdateMove();
		}
	}

	public override void Succeed()
	{
		base.GetComponent<ThemBattleController>().currentForm.specialAttack.Succeed();
	}

	public override void PerformPlayerEvent()
	{
		base.GetComponent<ThemBattleController>().currentForm.specialAttack.PerformPlayerEvent();
	}
}
