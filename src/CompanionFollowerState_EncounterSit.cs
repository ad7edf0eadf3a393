using UnityEngine;

/// <summary>
/// Holds the dog at the encounter's dog spot for as long as the battle lasts, then returns it to
/// following.
/// </summary>
public class CompanionFollowerState_EncounterSit : CompanionFollowerState
{
    public override void Process(CompanionFollower companion)
    {
        // The player is encountering, sit idly nearby
        if (EncounterController.BattleInitiated)
        {
            companion.Stop();

            // Warp to an encounter spot
            Vector3 encounterPos = EncounterController.currentEncounter.DogSpot.transform.position;
            // Warp teleports the agent without pathing, so the dog appears at the spot even if it
            // is unreachable on the NavMesh.
            companion.GetComponent<UnityEngine.AI.NavMeshAgent>().Warp(encounterPos);

            // Sitting always faces forward here, unlike the out-of-battle sit which faces the
            // player.
            companion.GetComponent<Animator>().SetTrigger("companion_sit_f");
        }
    }

    public override CompanionFollowerState GetNextState(GameObject companion)
    {
        // The encounter is over, go back to following
        if (!EncounterController.BattleInitiated)
        {
            return CompanionFollowerFSM.followState;
        }

        return CompanionFollowerFSM.encounterSitState;
    }
}
