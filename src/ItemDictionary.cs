using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Maps item ids to the 2D item prefabs. An item's id is its enum name; allItems pairs each
/// item with the name the text adventure uses for it.
/// </summary>
public class ItemDictionary : MonoBehaviour
{
	public enum item
	{
		Lantern,
		Shovel,
		Fishing_Pole,
		Picture,
		Doll,
		Ring,
		Key,
		Hand,
		Bulb,
		Chest,
		Breakfast
	}

	public List<ItemIDObjectPair> allItems;

	public GameObject GetItem(item id)
	{
		return allItems.Find(p => p.item == id).itemObject;
	}

	public string GetItemID(item id)
	{
		return id.ToString();
	}
}
