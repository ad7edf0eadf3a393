using UnityEngine;

/// <summary>
/// A character of the world joins the party: it is hidden (sprite and collider off) and its party
/// member takes the last slot, or the first one while that is empty. When it leaves the party
/// again, PartyManager shows it and calls Spawn, which puts it back where it stood. With a
/// SplitGlitch among its children, the glitch glitches in and ends the event; otherwise the event
/// ends at once.
/// </summary>
public class Event_JoinParty : NPC_Event
{
	public FriendlyEncounterActorInfo.CharacterID characterID;

	private Vector3 spawnPosition;

	private void Awake()
	{
		spawnPosition = transform.position;
	}

	public override void DoEvent()
	{
		GetComponent<BoxCollider>().enabled = false;
		GetComponent<SpriteRenderer>().enabled = false;
		PartyManager.manager.SwapPartyMember(2, characterID);
		SplitGlitch glitch = GetComponentInChildren<SplitGlitch>();
		if (glitch != null)
		{
			glitch.SetJoinPartyEvent(this);
			glitch.GlitchIn();
		}
		else
		{
			EndEvent();
		}
	}

	public void Spawn()
	{
		transform.position = spawnPosition;
	}
}
