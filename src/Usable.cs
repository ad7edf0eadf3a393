using System.Collections.Generic;

/// <summary>
/// What is said when an item is used on something.
/// </summary>
[System.Serializable]
public class Usable
{
	public List<NPCMessage> interactionDialouge = new List<NPCMessage>();
}
