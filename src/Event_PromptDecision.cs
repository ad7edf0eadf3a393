using UnityEngine;

public class Event_PromptDecision : NPC_Event
{
}
