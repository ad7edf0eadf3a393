/*
 * Holds the companion in place with a sit animation that faces the player, and decides when to
 * stand back up. A started battle always leads to encounter sit. The companion stands and follows
 * only after the player has stayed at least SIT_DISTANCE away, and reachable on the NavMesh, for
 * as long as standTimer lasts.
 */
using UnityEngine;
using UnityEngine.AI;

public class CompanionFollowerState_Sit : CompanionFollowerState
{
    /// <summary>
    /// Seconds of delay before standing up. It starts at 1 for this instance and is set to 0.35
    /// each time the player is close or unreachable.
    /// </summary>
    private float standTimer = 1f;

    public override void Process(CompanionFollower companion)
    {
        companion.Stop();

        // Sit in direction towards player
        if (Mathf.Abs(companion.transform.position.x - Player2_5D.player.transform.position.x) > Mathf.Abs(companion.transform.position.z - Player2_5D.player.transform.position.z))
        {
            if (Player2_5D.player.transform.position.x > companion.transform.position.x)
            {
                companion.GetComponent<Animator>().SetTrigger("companion_sit_r");
            }
            else
            {
                companion.GetComponent<Animator>().SetTrigger("companion_sit_l");
            }
        }
        else
        {
            if (Player2_5D.player.transform.position.z > companion.transform.position.z)
            {
                companion.GetComponent<Animator>().SetTrigger("companion_sit_b");
            }
            else
            {
                companion.GetComponent<Animator>().SetTrigger("companion_sit_f");
            }
        }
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
        // Switch to encounter sit
        if(EncounterController.BattleInitiated)
        {
            return CompanionFollowerFSM.encounterSitState;
        }

        // Check if companion reached player
        if (Vector3.Distance(companion.transform.position, Player2_5D.player.transform.position) >= CompanionFollower.SIT_DISTANCE && CanReachPlayer())
        {
            // The timer counts down by the frame time on each call made while the player is far
            // and reachable. Any call where that stops being true resets it.
            standTimer -= Time.deltaTime;
            if (standTimer <= 0)
            {
                return CompanionFollowerFSM.followState;
            }
            return CompanionFollowerFSM.sitState;
        }
        else
        {
            // A close or unreachable player restarts the wait, so brief moves away do not make the
            // companion stand.
            standTimer = 0.35f;
            return CompanionFollowerFSM.sitState;
        }
    }
}
