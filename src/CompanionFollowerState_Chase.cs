using UnityEngine;

/// <summary>
/// Chase runs straight at the player until within wander range, then hands off to wandering; a
/// started battle overrides everything.
/// </summary>
public class CompanionFollowerState_Chase : CompanionFollowerState
{
    public override void Process(CompanionFollower companion)
    {
        companion.RunTo(Player2_5D.player.transform.position);
    }

    public override CompanionFollowerState GetNextState(GameObject companion)
    {
        // The player is in encounter, go to encounter state
        if (EncounterController.BattleInitiated)
        {
            return CompanionFollowerFSM.encounterSitState;
        }

        // Heights are flattened so a slope or step between dog and player doesn't stop the wander
        // handoff from triggering.
        Vector3 followerPos  = companion.transform.position;
        followerPos.y        = 0;
        Vector3 playerPos    = Player2_5D.player.transform.position;
        playerPos.y          = 0;

        // If the follower is close to the player, go back into the wander state
        if (Vector3.Distance(followerPos, playerPos) < CompanionFollower.WANDER_DISTANCE)
        {
            return CompanionFollowerFSM.wanderState;
        }

        return CompanionFollowerFSM.chaseState;
    }
}
