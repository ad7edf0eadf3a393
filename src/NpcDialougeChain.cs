using System.Collections.Generic;

/// <summary>
/// One dialogue: the lines an NPC says in one go.
/// </summary>
[System.Serializable]
public class NpcDialougeChain
{
	public List<NPCMessage> dialogue = new List<NPCMessage>();
}
