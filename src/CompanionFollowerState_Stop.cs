/*
 * Idles the companion facing its current direction and chooses the next state from its distance to
 * the player. A started battle leads to encounter sit. Being within SIT_DISTANCE, or the player
 * having no NavMesh point near them, leads to sit. Being beyond STOP_DISTANCE with the player
 * reachable leads to follow. Otherwise the companion stays idle, and every exit re-rolls idleTime.
 */
using UnityEngine;
using UnityEngine.AI;

public class CompanionFollowerState_Stop : CompanionFollowerState
{
    /// <summary>
    /// Random length between 0.75 and 2.5 seconds, rolled on construction and on each exit. Process
    /// counts it down by the frame time.
    /// </summary>
    private float idleTime;

    public CompanionFollowerState_Stop() : base()
    {
        ResetIdleData();
    }

    // Reset general data for any transition out of state
    private void ResetIdleData()
    {
        idleTime = Random.Range(0.75f, 2.5f);
    }

    public override void Process(CompanionFollower companion)
    {
        companion.Stop();

        // Make sure companion correctly idles towards player
        switch (companion.GetDirection())
        {
            case CompanionFollower.CompanionDirection.Back:
                companion.GetComponent<Animator>().SetTrigger("companion_stand_b");
                break;
            case CompanionFollower.CompanionDirection.Forward:
                companion.GetComponent<Animator>().SetTrigger("companion_stand_f");
                break;
            case CompanionFollower.CompanionDirection.Right:
                companion.GetComponent<Animator>().SetTrigger("companion_stand_r");
                break;
            case CompanionFollower.CompanionDirection.Left:
                companion.GetComponent<Animator>().SetTrigger("companion_stand_l");
                break;
        }

        idleTime -= Time.deltaTime;
    }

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
        // Massive override, BATTLE HAS STARTED
        if (EncounterController.BattleInitiated)
        {
            ResetIdleData();
            return CompanionFollowerFSM.encounterSitState;
        }

        // Too close to player, sit
        if (Vector3.Distance(companion.transform.position, Player2_5D.player.transform.position) < CompanionFollower.SIT_DISTANCE || !CanReachPlayer())
        {
            ResetIdleData();
            return CompanionFollowerFSM.sitState;
        }

        // Too far away to player, keep following
        if (Vector3.Distance(companion.transform.position, Player2_5D.player.transform.position) > CompanionFollower.STOP_DISTANCE && CanReachPlayer())
        {
            ResetIdleData();
            return CompanionFollowerFSM.followState;
        }

        // Reached when the player is reachable and is neither nearer than SIT_DISTANCE nor beyond
        // STOP_DISTANCE.
        return CompanionFollowerFSM.idleState;
    }
}
