using UnityEngine;

/// <summary>
/// A region of the world that party members' conversations belong to. For now only the Region
/// type that PartyMemberConversation names; the regions themselves come with the set pieces.
/// </summary>
public class ConversationRegion : MonoBehaviour
{
	public enum Region
	{
		None
	}
}
