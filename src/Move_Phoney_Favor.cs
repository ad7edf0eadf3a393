using UnityEngine;

/// <summary>
/// Phoney calls in a favor: the favor animation's PerformFavorEvent raises a key prompt; a hit
/// (or perfect) tap brings Skewer (SkewerFavor) down beside Phoney to hand out a gift and crash
/// into an enemy, and Skewer ends the favor (EndFavor). A missed tap and nobody comes.
/// </summary>
public class Move_Phoney_Favor : FriendlyEncounterMove
{
	[SerializeField]
	private GameObject skewerPrefab;

	[SerializeField]
	private Transform skewerOrigin;

	[Header("Favor Sounds")]
	[SerializeField]
	private AudioClip callSound;

	private void PerformFavorEvent()
	{
		PlaySound(callSound);
		InitiateButtonTap((KeyCode)Random.Range(97, 123), DefaultTapTime);
	}

	protected override void Succeed()
	{
		base.Succeed();
		CallSkewer();
	}

	protected override void Critical()
	{
		base.Critical();
		CallSkewer();
	}

	protected override void Fail()
	{
		base.Fail();
		EndFavor();
	}

	private void CallSkewer()
	{
		GameObject skewer = Instantiate(skewerPrefab, skewerOrigin);
		skewer.GetComponent<SkewerFavor>().Setup(this);
	}

	public void EndFavor()
	{
		EndMove();
	}
}
