/*
 * Walks the companion toward the player's current position on each Process call and picks the next
 * state. A started battle wins and leads to encounter sit. Being within STOP_DISTANCE, or the
 * player having no NavMesh point near them, leads to idle. Otherwise it keeps following.
 */
using UnityEngine;
using UnityEngine.AI;

public class CompanionFollowerState_Follow : CompanionFollowerState
{
    public override void Process(CompanionFollower companion)
    {
        companion.WalkTo(Player2_5D.player.transform.position);
    }

    /// <summary>
    /// True when NavMesh.SamplePosition finds a NavMesh point within 1 unit of the player's
    /// position in any area; the hit itself is not used.
    /// </summary>
    private bool CanReachPlayer()
    {
        NavMeshHit closestHit;
        if (NavMesh.SamplePosition(Player2_5D.player.transform.position, out closestHit, 1f, NavMesh.AllAreas))
        {
            return true;
        }

        return false;
    }

    public override CompanionFollowerState GetNextState(GameObject companion)
    {
        // Switch to encounter sit
        if (EncounterController.BattleInitiated)
        {
            return CompanionFollowerFSM.encounterSitState;
        }

        // Check if companion reached player
        if(Vector3.Distance(companion.transform.position, Player2_5D.player.transform.position) < CompanionFollower.STOP_DISTANCE ||
            !CanReachPlayer())
        {
            return CompanionFollowerFSM.idleState;
        }

        return CompanionFollowerFSM.followState;
    }
}
