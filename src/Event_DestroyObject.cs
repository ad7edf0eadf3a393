/*
 * Schedules objectToDestroy for destruction after delay seconds, and ends the event at once rather
 * than waiting.
 */
using UnityEngine;

public class Event_DestroyObject : NPC_Event
{
    [SerializeField] GameObject objectToDestroy;
    [SerializeField] float delay;

    public override void DoEvent()
    {
        Destroy(objectToDestroy, delay);
        EndEvent();
    }
}
