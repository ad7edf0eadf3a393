/*
 * Serializable record grouping a character's dialogue chains by id and region.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

[System.Serializable]
public class PartyMemberConversation
{

    
    public string id;
    public ConversationRegion.Region region;
    public List<NpcDialougeChain> conversations;
}
