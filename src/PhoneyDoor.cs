/*
 * Unlocks a door once its event has run. DoEvent records a "PhoneyDoor" key, swaps the solid
 * collider for the trigger, unlocks the Door and disables the NPC. Start applies the same state
 * whenever that key exists, and destroys the key object if the key exists or the inventory holds
 * "PhoneyKey".
 */
using UnityEngine;

public class PhoneyDoor : NPC_Event 
{
	[SerializeField] private GameObject key;
	[SerializeField] private BoxCollider2D solidCollider;
	[SerializeField] private BoxCollider2D triggerCollider;

	public override void DoEvent ()
	{
		ZPlayerPrefs.SetInt("PhoneyDoor", 1);
		solidCollider.enabled = false;
		triggerCollider.enabled = true;
		GetComponent<Door>().locked = false;
		EndEvent();
		GetComponent<NPC>().enabled = false;
	}

	void Start()
	{
		if(ZPlayerPrefs.HasKey("PhoneyDoor"))
		{
			solidCollider.enabled = false;
			triggerCollider.enabled = true;
			GetComponent<Door>().locked = false;
			GetComponent<NPC>().enabled = false;
			Destroy(key);
		}

		if(Player2DInventory.Inventory.containsItem("PhoneyKey"))
		{
			Destroy(key);
		}
	}
}
