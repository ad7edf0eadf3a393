/*
 * Gives the party the equipment item chosen in the Inspector, then ends the event.
 */
using UnityEngine;

public class Even_AddEquipment : NPC_Event
{
    [SerializeField]
    public EquipmentManager.EquipmentList itemName;

    public override void DoEvent()
    {
        PartyManager.AddEquipment(itemName, true, false, -1);
        EndEvent();
    }
}
