/*
 * Runs the companion to the current encounter's dog spot and hands over to encounter sit once it
 * is within 0.25 units of the spot on the ground plane.
 */
using UnityEngine;
using UnityEngine.AI;

public class CompanionFollowerState_GoToEncounter : CompanionFollowerState
{
    public override void Process(CompanionFollower companion)
    {
        companion.RunTo(EncounterController.currentEncounter.DogSpot.position);
    }

    public override CompanionFollowerState GetNextState(GameObject companion)
    {
        // Heights are zeroed so only horizontal distance counts, and a height gap between the
        // agent and the spot cannot keep this state from ending.
        Vector3 followerPos = companion.transform.position;
        followerPos.y       = 0;
        Vector3 spotPos     = EncounterController.currentEncounter.DogSpot.position;
        spotPos.y           = 0;

        // If the dog reached the encounter spot, go into encounter sit state
        if (Vector3.Distance(followerPos, spotPos) <= 0.25f)
        {
            return CompanionFollowerFSM.encounterSitState;
        }

        return CompanionFollowerFSM.goToEncounterState;
    }
}
