/*
 * Runs a head-butt move that plays a ready sound and prompts a random letter key tap as the move
 * begins. Success and critical both play the impact sound, hide the button prompt, defer to the
 * base outcome and then deal damage. A failure is left entirely to the base class.
 */
using System;
using UnityEngine;

public class Move_Scroobert_HeadButt : FriendlyEncounterMove
{
	public override void BeginMove()
	{
		// The tap prompt is set up before base.BeginMove runs.
		this.PerformHeadButtEvent();
		base.BeginMove();
	}

	private void PerformHeadButtEvent()
	{
		this.PlaySound(this.readySound);
		base.InitiateButtonTap((KeyCode)UnityEngine.Random.Range(97, 123), base.DefaultTapTime);
	}

	protected override void RunToPerformPosition(float walkSpeed = 3.75f, string walkAnimation = "_walkr", string idleAnimation = "_idler")
	{
		// The passed arguments are ignored, so this move always sprints at 5.25.
		base.RunToPerformPosition(5.25f, "_sprint", "_idler");
	}

	protected override void Succeed()
	{
		this.PlaySound(this.impactSound);
		this.buttonBox.gameObject.SetActive(false);
		base.Succeed();
		// Damage is applied after the base outcome handling, with the same arguments as for a
		// critical.
		this.PerformDamage(true, null, 0.075f, -1, false);
	}

	protected override void Critical()
	{
		this.PlaySound(this.impactSound);
		this.buttonBox.gameObject.SetActive(false);
		base.Critical();
		this.PerformDamage(true, null, 0.075f, -1, false);
	}

	private void EndHeadButt()
	{
		base.EndMove();
	}

	[Header("Head Cwush Sounds")]
	[SerializeField]
	private AudioClip readySound;

	[SerializeField]
	private AudioClip impactSound;
}
