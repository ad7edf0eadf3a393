using UnityEngine;

/// <summary>
/// Starts a battle from a line of the fight's talk: the talk reads on and the encounter's object
/// is switched on, which begins the battle (EncounterController). When that battle is over,
/// postFightNPC talks; TutorialEquipmentCheck chooses it for the Groncho fight.
/// </summary>
public class EncounterInitiator : NPC_Event
{
	public EncounterController encounter;

	public NPC postFightNPC;

	public override void DoEvent()
	{
		EndEvent();
		encounter.initiator = this;
		encounter.gameObject.SetActive(true);
	}
}
