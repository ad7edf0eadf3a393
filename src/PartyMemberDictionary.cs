using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Finds the party-member object of each character: a new one made from its prefab (named as the
/// prefab, without "(Clone)"), and the character's own object in the world, the one that joins the
/// party through its Event_JoinParty.
/// </summary>
public class PartyMemberDictionary : MonoBehaviour
{
	private static PartyMemberDictionary dictionary;

	/// <summary>
	/// One prefab per character, NONE (the empty slot) included; its PartyFollower says who it is.
	/// </summary>
	[SerializeField]
	private List<PartyFollower> partyMembers;

	private void Awake()
	{
		dictionary = this;
	}

	public static GameObject GetPartyMemberInstance(FriendlyEncounterActorInfo.CharacterID id)
	{
		foreach (PartyFollower member in dictionary.partyMembers)
		{
			if (member.ID == id)
			{
				GameObject instance = Instantiate(member.gameObject);
				instance.name = member.gameObject.name;
				return instance;
			}
		}
		return null;
	}

	public static GameObject GetOriginalPartyMember(FriendlyEncounterActorInfo.CharacterID id)
	{
		foreach (Event_JoinParty joinEvent in FindObjectsOfType<Event_JoinParty>())
		{
			if (joinEvent.characterID == id)
			{
				return joinEvent.gameObject;
			}
		}
		return null;
	}
}
