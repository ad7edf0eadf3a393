using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// What the encounter's narrator says as the battle goes: each event's chain is read at the start
/// of its round (0: as the battle begins).
/// </summary>
public class EncounterNarratorEvents : MonoBehaviour
{
	[System.Serializable]
	public class NarratorEvent
	{
		public int round;
		public NpcDialougeChain chain = new NpcDialougeChain();
	}

	[SerializeField]
	private List<NarratorEvent> events = new List<NarratorEvent>();

	public List<NarratorEvent> GetEvents()
	{
		return events;
	}
}
