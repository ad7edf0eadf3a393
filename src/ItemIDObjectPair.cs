/*
 * One entry of ItemDictionary.allItems; GetItem returns the itemObject of the first entry whose
 * item matches.
 */
using UnityEngine;

[System.Serializable]
public class ItemIDObjectPair
{
	public string id;
	public ItemDictionary.item item;
	public GameObject itemObject;
}
