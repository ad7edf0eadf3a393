using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds an NPC's dialogues and gives the NPC the current one. The current dialogue's id is kept
/// in the save as NAME_DialougeID (e.g. Morton_DialougeID) and picked up on Start.
/// defaultItemInteractions and specificItemInteraction are what the NPC says to used items.
/// </summary>
public class NPCDialougeCustomizer : MonoBehaviour
{
	public List<NpcDialougeChain> dialougeList = new List<NpcDialougeChain>();
	public int currentDialougeID;
	public List<NpcDialougeChain> defaultItemInteractions = new List<NpcDialougeChain>();
	public List<Usable> specificItemInteraction = new List<Usable>();

	private void Start()
	{
		UpdateCurrentDialouge(ZPlayerPrefs.GetInt(gameObject.name + "_DialougeID", currentDialougeID));
	}

	public void UpdateCurrentDialouge(int id)
	{
		currentDialougeID = id;
		GetComponent<NPC>().ReplaceDialouge(dialougeList[id].dialogue);
	}
}
