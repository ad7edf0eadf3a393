using UnityEngine;

/// <summary>
/// A state of the companion's CompanionFollowerFSM: each frame it acts (Process) and then names the
/// state for the next frame (GetNextState).
/// </summary>
public abstract class CompanionFollowerState
{
	public abstract void Process(CompanionFollower companion);

	public abstract CompanionFollowerState GetNextState(GameObject companion);
}
