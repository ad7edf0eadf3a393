/*
 * Forwards every EnemyEncounterMove step to the basicAttack move of the current form held by the
 * ThemBattleController on the same object. The controller and its currentForm are looked up again
 * on every call, so if the form changes partway through a move, the later calls reach the new
 * form's basic attack.
 */
using UnityEngine;

public class Move_Them_Basic : EnemyEncounterMove
{
	public override void BeginMove()
	{
		base.GetComponent<ThemBattleController>().currentForm.basicAttack.BeginMove();
	}

	public override void AttemptAttack()
	{
		base.GetComponent<ThemBattleController>().currentForm.basicAttack.AttemptAttack();
	}

	public override void EndMove()
	{
		base.GetComponent<ThemBattleController>().currentForm.basicAttack.EndMove();
	}

	public override void Fail()
	{
		base.GetComponent<ThemBattleController>().currentForm.basicAttack.Fail();
	}

	public override void PerformDamage(bool canEndMove = true, FriendlyEncounterActor targetActor = null)
	{
		// This override's own defaults, true and null, are passed on explicitly, so the form
		// move's defaults never apply.
		base.GetComponent<ThemBattleController>().currentForm.basicAttack.PerformDamage(canEndMove, targetActor);
	}

	public override string GetMoveName()
	{
		// The name comes from the current form's basic attack, so it follows form changes.
		return base.GetComponent<ThemBattleController>().currentForm.basicAttack.GetMoveName();
	}

	public override void PrepareMove()
	{
		base.GetComponent<ThemBattleController>().currentForm.basicAttack.PrepareMove();
	}

	public override void RunToPerformPosition()
	{
		base.GetComponent<ThemBattleController>().currentForm.basicAttack.RunToPerformPosition();
	}

	public override void RunToStartPosition()
	{
		base.GetComponent<ThemBattleController>().currentForm.basicAttack.RunToStartPosition();
	}

	public override void SelectTarget()
	{
		base.GetComponent<ThemBattleController>().currentForm.basicAttack.SelectTarget();
	}

	public override void SetNewTarget(FriendlyEncounterActor newTarget)
	{
		base.GetComponent<ThemBattleController>().currentForm.basicAttack.SetNewTarget(newTarget);
	}

	public override void UpdateMove()
	{
		// Only UpdateMove checks currentForm for null and does nothing without a form; every other
		// member dereferences it directly and needs a form set.
		if (base.GetComponent<ThemBattleController>().currentForm != null)
		{
			base.GetComponent<ThemBattleController>().currentForm.basicAttack.UpdateMove();
		}
	}

	public override void Succeed()
	{
		base.GetComponent<ThemBattleController>().currentForm.basicAttack.Succeed();
	}

	public override void PerformPlayerEvent()
	{
		base.GetComponent<ThemBattleController>().currentForm.basicAttack.PerformPlayerEvent();
	}
}
