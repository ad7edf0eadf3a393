using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The 2D inventory. Items are added as copies of item prefabs under this object, and the save
/// keeps their ItemDictionary ids in Inventory2D. While open it shows its menu; the sub-menu
/// (use, examine, cancel) acts on the selected item, currentItem. I opens and shuts it (not while
/// locked or the player is frozen; the player stays frozen while it is open), the arrows move the
/// selection, Return, Space or E (the keys a talk advances with) confirm it.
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
	private int itemIndex;
	private int slotIndex;
	private bool isOpen;

	private void Awake()
	{
		Inventory = this;
	}

	private void Update()
	{
		// Shut, it only listens for I, and not while locked or the player is frozen.
		if (PauseController_2D.paused || !isOpen && (!Input.GetKeyDown(KeyCode.I) || locked || PauseController_2D.PlayerFrozen()))
		{
			return;
		}
		int step = Input.GetKeyDown(KeyCode.RightArrow) || Input.GetKeyDown(KeyCode.DownArrow) ? 1 : Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetKeyDown(KeyCode.UpArrow) ? -1 : 0;
		bool confirm = Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.E);
		Player2DSubInventorySlot[] slots = subMenu.GetComponentsInChildren<Player2DSubInventorySlot>(true);
		if (Input.GetKeyDown(KeyCode.I) && isOpen)
		{
			Close();
		}
		else if (!isOpen)
		{
			PauseController_2D.FreezePlayer(true);
			isOpen = true;
			menu.SetActive(true);
			itemIndex = 0;
			currentItem = items.Count > 0 ? items[0].GetComponent<Player2DInventoryItem>() : null;
		}
		else if (!subMenu.activeSelf && step != 0 && items.Count > 0)
		{
			itemIndex = (itemIndex + step + items.Count) % items.Count;
			currentItem = items[itemIndex].GetComponent<Player2DInventoryItem>();
		}
		else if (!subMenu.activeSelf && confirm && currentItem != null)
		{
			subMenu.SetActive(true);
			slots[slotIndex].Deselect();
			slotIndex = 0;
			slots[0].Select();
		}
		else if (subMenu.activeSelf && step != 0)
		{
			slots[slotIndex].Deselect();
			slotIndex = (slotIndex + step + slots.Length) % slots.Length;
			slots[slotIndex].Select();
		}
		else if (subMenu.activeSelf && confirm)
		{
			slots[slotIndex].PerformAction();
		}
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
		isOpen = false;
		PauseController_2D.FreezePlayer(false);
	}

	public void CloseSubMenu()
	{
		subMenu.SetActive(false);
	}
}
