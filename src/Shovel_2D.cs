/*
 * At start, shows the shovel and enables its collider only when the inventory has no shovel. If it
 * already does, both are hidden.
 */
using UnityEngine;

public class Shovel_2D : MonoBehaviour
{
    [SerializeField] private GameObject shovel;
    [SerializeField] private BoxCollider2D shovelCollider;

	// Use this for initialization
	void Start ()
    {
        if (Player2DInventory.Inventory.containsItem("shovel") == false)
        {
            shovel.SetActive(true);
            shovelCollider.enabled = true;

        }
        else
        {
            shovel.SetActive(false);
            shovelCollider.enabled = false;

        }
	}
	
}
