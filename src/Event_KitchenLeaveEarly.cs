/*
 * Moves the customizer to dialogue level 2, whitens its first child's sprite, runs the leave
 * door's transition, then ends the event.
 */
using UnityEngine;

public class Event_KitchenLeaveEarly : NPC_Event
{
    [SerializeField] private Door leaveDoor;
    [SerializeField] private NPCDialougeCustomizer c;

    public override void DoEvent()
    {
        // Level 2 Dialouge
        c.UpdateCurrentDialouge(2);
        c.transform.GetChild(0).GetComponent<SpriteRenderer>().color = Color.white;

        leaveDoor.Transition();

        EndEvent();
    }
}
