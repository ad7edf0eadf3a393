using UnityEngine;

/// <summary>
/// Runs the companion's states: each frame the current state acts on the CompanionFollower of this
/// object and then picks the next state. The companion starts out following.
/// </summary>
public class CompanionFollowerFSM : MonoBehaviour
{
	public static readonly CompanionFollowerState followState = new CompanionFollowerState_Follow();
	public static readonly CompanionFollowerState idleState = new CompanionFollowerState_Stop();
	public static readonly CompanionFollowerState sitState = new CompanionFollowerState_Sit();
	public static readonly CompanionFollowerState wanderState = new CompanionFollowerState_Wander();
	public static readonly CompanionFollowerState chaseState = new CompanionFollowerState_Chase();
	public static readonly CompanionFollowerState goToEncounterState = new CompanionFollowerState_GoToEncounter();
	public static readonly CompanionFollowerState encounterSitState = new CompanionFollowerState_EncounterSit();

	public CompanionFollowerState currentState = followState;

	private void Update()
	{
		currentState.Process(GetComponent<CompanionFollower>());
		currentState = currentState.GetNextState(gameObject);
	}
}
