using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The 2D inventory. Items are added as copies of item prefabs under this object, and the save
/// keeps their ItemDictionary ids in Inventory2D. While open it shows its menu; the sub-menu
/// (use, examine, cancel) acts on the selected item, currentItem.
/// </summary>
public class Player2DInventory : MonoBehaviour
{
	public static Player2DInventory Inventory;
	public bool locked;
	public List<GameObject> items = new List<GameObject>();
	public Player2DInventoryItem currentItem;
	[SerializeField]
	private GameObject menu;
	[SerializeField]
	private GameObject subMenu;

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

	/// <summary>
	/// Whether an item made from the prefab of this name is held.
	/// </summary>
	public bool containsItem(string itemName)
	{
		return items.Exists(i => i != null && i.name.Replace("(Clone)", string.Empty) == itemName);
	}

	public void Close()
	{
		CloseSubMenu();
		menu.SetActive(false);
	}

	public void CloseSubMenu()
	{
		subMenu.SetActive(false);
	}
}
