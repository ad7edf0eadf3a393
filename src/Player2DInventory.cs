using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The 2D inventory. Items are added as copies of item prefabs under this object, and the save
/// keeps their ItemDictionary ids in Inventory2D.
/// </summary>
public class Player2DInventory : MonoBehaviour
{
	public static Player2DInventory Inventory;
	public bool locked;
	public List<GameObject> items = new List<GameObject>();

	private void Awake()
	{
		Inventory = this;
	}

	public void AddInventoryItem(GameObject item)
	{
		items.Add(Instantiate(item, transform));
		ItemIDObjectPair pair = GetComponent<ItemDictionary>().allItems.Find(p => p.itemObject == item);
		// Each item id is saved once: the text adventure hands its items over again when it is
		// resumed at its ending.
		string saved = ZPlayerPrefs.GetString("Inventory2D");
		if (pair != null && !saved.Split(',').Contains(((int)pair.item).ToString()))
		{
			ZPlayerPrefs.SetString("Inventory2D", saved + (int)pair.item + ",");
		}
	}
}
