using UnityEngine;

/// <summary>
/// The equipment the party can own and wear. An equipment is saved by its number; None (0) is no
/// equipment. Its name is its enum name in words ("fishing pole"), except the breakfast, which is
/// named after the buddy ("Bob's Breakfast").
/// </summary>
public static class EquipmentManager
{
	public enum EquipmentList
	{
		None,
		Lantern,
		Shovel,
		FishingPole,
		Picture,
		Doll,
		Ring,
		Key,
		Hand,
		Bulb,
		Chest,
		Breakfast,
		Oats,
		SeveredTongue
	}

	/// <summary>
	/// Whether the value is a real piece of equipment: a named value other than None.
	/// </summary>
	public static bool EquipmentValid(EquipmentList equipment)
	{
		return equipment != EquipmentList.None && System.Enum.IsDefined(typeof(EquipmentList), equipment);
	}

	/// <summary>
	/// The equipment with the given name (case and spaces ignored), or None.
	/// </summary>
	public static EquipmentList GetEquipmentByName(string equipmentName)
	{
		string name = equipmentName.Replace(" ", string.Empty).ToLower();
		if (name == (ZPlayerPrefs.GetString("Buddy_Name") + "'s Breakfast").Replace(" ", string.Empty).ToLower())
		{
			return EquipmentList.Breakfast;
		}
		foreach (EquipmentList e in System.Enum.GetValues(typeof(EquipmentList)))
		{
			if (e != EquipmentList.None && e != EquipmentList.Breakfast && e.ToString().ToLower() == name)
			{
				return e;
			}
		}
		return EquipmentList.None;
	}
}
