/*
 * Adds Event_TrackThemDecisions.totalAmount to the stored Buddy_Points value and ends the event;
 * every trigger adds it again.
 */
using UnityEngine;

public class Event_ApplyThemDecisions : NPC_Event
{
    public override void DoEvent()
    {
        ZPlayerPrefs.SetInt("Buddy_Points", ZPlayerPrefs.GetInt("Buddy_Points") + Event_TrackThemDecisions.totalAmount);
        EndEvent();
    }
}
