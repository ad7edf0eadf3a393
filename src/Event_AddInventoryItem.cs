/*
 * Adds itemToAdd, set in the inspector or through SetItem, to the player's inventory, and first
 * stores a pickup flag keyed by this object's lowercased name when markPickedUp is set.
 */
using UnityEngine;

public class Event_AddInventoryItem : NPC_Event
{
    [SerializeField] GameObject itemToAdd;
    [SerializeField] bool markPickedUp;

    public void SetItem(GameObject item)
    {
        itemToAdd = item;
    }

    public override void DoEvent()
    {
        if (markPickedUp)
        {
            ZPlayerPrefs.SetInt("PickedUp_" + gameObject.name.ToLower(), 1);
        }

        Player2DInventory.Inventory.AddInventoryItem(itemToAdd);
        EndEvent();
    }
}
