using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// Wander walks to random points near the dog while the player is neither too close nor too far.
/// </summary>
public class CompanionFollowerState_Wander : CompanionFollowerState
{
    private Vector3 wanderPosition = Vector3.zero;

    const float wanderDistanceMin = 1.25f;
    const float wanderDistanceMax = 5f;

    public CompanionFollowerState_Wander() : base()
    {
        ResetWanderData();
    }

    // Initialize the wander data when starting
    public override void Process(CompanionFollower companion)
    {
        // Vector3.zero marks "no goal yet", so a new goal is picked on first use and after each
        // reset.
        if (wanderPosition == Vector3.zero)
        {
            wanderPosition = GrabNewWanderGoal(companion.transform.position);
            companion.UpdateDirectionPriority(wanderPosition);
        }
        companion.WalkTo(wanderPosition);
    }

    //Grab a new wandering goal based on companion's position
    private Vector3 GrabNewWanderGoal(Vector3 origin)
    {
        // Grab distance, add positive or negative sign
        float x = Random.Range(wanderDistanceMin, wanderDistanceMax);
        // Random.Range with ints excludes the upper bound, so this is a fair coin flip.
        if (Random.Range(0, 2) == 0)
        {
            x *= -1;
        }

        // Grab distance, add positive or negative sign
        float z = Random.Range(wanderDistanceMin, wanderDistanceMax);
        if (Random.Range(0, 2) == 0)
        {
            z *= -1;
        }

        // Pick either x or z, and set the other axis to 0
        if (Random.Range(0, 2) == 0)
        {
            x = 0;
        }
        else
        {
            z = 0;
        }

        // The goal is cut short where the NavMesh ends between the dog and it, at a wall or the
        // mesh's edge, so the dog can always arrive.
        NavMeshHit edgeHit;
        if (NavMesh.Raycast(origin, origin + new Vector3(x, 0, z), out edgeHit, NavMesh.AllAreas))
        {
            return edgeHit.position;
        }
        return origin + new Vector3(x, 0, z);
    }

    // Reset general data for any transition out of state
    private void ResetWanderData()
    {
        wanderPosition = Vector3.zero;
    }

    public override CompanionFollowerState GetNextState(GameObject companion)
    {
        // Massive override, BATTLE HAS STARTED
        if (EncounterController.BattleInitiated)
        {
            ResetWanderData();
            return CompanionFollowerFSM.encounterSitState;
        }
        // If the follower is close to the player, go to sit state
        if (Vector3.Distance(companion.transform.position, Player2_5D.player.transform.position) < CompanionFollower.SIT_DISTANCE)
        {
            ResetWanderData();
            return CompanionFollowerFSM.sitState;
        }
        // If the follower is far from the player, go back to chasing directly
        else if (Vector3.Distance(companion.transform.position, Player2_5D.player.transform.position) > CompanionFollower.CHASE_DISTANCE)
        {
            ResetWanderData();
            return CompanionFollowerFSM.chaseState;
        }
        else
        {
            // Check if the dog has reached its destination
            Vector3 followerPos = companion.transform.position;
            followerPos.y = 0;
            Vector3 wanderPos = wanderPosition;
            wanderPos.y = 0;
            // Arrival uses a 0.75 unit flat tolerance.
            if (Vector3.Distance(followerPos, wanderPos) <= 0.75f)
            {
                ResetWanderData();
                // Three times in four the dog idles on arrival; otherwise it stays and picks a new
                // goal next frame.
                if (Random.Range(0, 4) >= 1)
                {
                    return CompanionFollowerFSM.idleState;
                }
            }
        }

        return CompanionFollowerFSM.wanderState;
    }
}
