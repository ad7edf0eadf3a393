using UnityEngine;

/// <summary>
/// Starts a battle. For now only postFightNPC, the NPC that talks once the fight is over, which
/// TutorialEquipmentCheck chooses; starting the battle comes with the battles.
/// </summary>
public class EncounterInitiator : MonoBehaviour
{
	public NPC postFightNPC;
}
