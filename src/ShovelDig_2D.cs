/*
 * Asks the shared DigController to dig, then ends the event.
 */
using UnityEngine;

public class ShovelDig_2D : NPC_Event
{
    public override void DoEvent()
    {
        AttemptDig();
        EndEvent();
    }

    private void AttemptDig()
    {
        DigController.controller.Dig();
    }
}
