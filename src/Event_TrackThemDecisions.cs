using UnityEngine;

/// <summary>
/// Counts a decision about Them: amount goes onto the running total, which
/// Event_ApplyThemDecisions later adds to the buddy's points.
/// </summary>
public class Event_TrackThemDecisions : NPC_Event
{
	public static int totalAmount;

	[SerializeField]
	private int amount;

	public override void DoEvent()
	{
		totalAmount += amount;
		EndEvent();
	}
}
