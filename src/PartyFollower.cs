using UnityEngine;

/// <summary>
/// A link of the party's follow chain: who this member is (NONE for an empty slot), the member it
/// follows (next listener: the one ahead) and the member following it (previous listener: the one
/// behind), and the direction it faces.
/// </summary>
public class PartyFollower : MonoBehaviour
{
	public FriendlyEncounterActorInfo.CharacterID ID = FriendlyEncounterActorInfo.CharacterID.NONE;
	// Whether it follows the party, and whether it holds still until a transition moves it.
	public bool followingParty = true;
	public bool waitingForTransition;

	[SerializeField]
	private PartyFollower nextListener;
	[SerializeField]
	private PartyFollower previousListener;
	[SerializeField]
	private PartyFollowData.Direction currentDirection = PartyFollowData.Direction.DOWN;

	public PartyFollower GetNextListener()
	{
		return nextListener;
	}

	public void SetNextListener(PartyFollower listener)
	{
		nextListener = listener;
	}

	public PartyFollower GetPreviousListener()
	{
		return previousListener;
	}

	public void SetPreviousListener(PartyFollower listener)
	{
		previousListener = listener;
	}

	public PartyFollowData.Direction GetCurrentDirection()
	{
		return currentDirection;
	}

	public void SetCurrentDirection(PartyFollowData.Direction direction)
	{
		currentDirection = direction;
	}
}
