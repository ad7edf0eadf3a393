using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// An item in the 2D inventory. It speaks through the NPC on its own object: examining it plays
/// examineDialouge, using it with nothing to use it on plays usableDialougeNoObject.
/// usableDialouges hold what it says when used on something.
/// </summary>
public class Player2DInventoryItem : MonoBehaviour
{
	public enum Type
	{
		Examine,
		Use_Self
	}

	public string itemName;
	public List<NPCMessage> examineDialouge = new List<NPCMessage>();
	public List<NPCMessage> usableDialougeNoObject = new List<NPCMessage>();
	public List<Usable> usableDialouges = new List<Usable>();

	public void examineItem()
	{
		Say(examineDialouge);
	}

	public void useItem()
	{
		Say(usableDialougeNoObject);
	}

	/// <summary>
	/// Rewrites one line of the examine or use-on-nothing dialogue.
	/// </summary>
	public void ReplaceDialouge(Type type, int index, string text)
	{
		List<NPCMessage> lines = type == Type.Examine ? examineDialouge : usableDialougeNoObject;
		lines[index].text = text;
	}

	private void Say(List<NPCMessage> lines)
	{
		NPC npc = GetComponent<NPC>();
		npc.ReplaceDialouge(lines);
		npc.InitiateDialouge(false, true);
	}
}
