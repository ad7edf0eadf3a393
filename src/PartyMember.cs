using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A member of the party (the player is one too): its health, kept in the save under
/// PartyMemberHealth_&lt;slot&gt; where the slot is its place among the party's members, the
/// equipment it wears and the battle modifiers it carries. The saved health is read the first time
/// it is needed.
/// </summary>
public class PartyMember : MonoBehaviour
{
	[SerializeField]
	private int maxHealth = 10;

	public EquipmentManager.EquipmentList currentEquipment = EquipmentManager.EquipmentList.None;

	/// <summary>
	/// The modifiers the member carries; its battle actor's ModifierController drops them here as
	/// they are removed in battle.
	/// </summary>
	public List<Modifier> modifiers = new List<Modifier>();

	// Below 0 until the health is loaded or set.
	private int currentHealth = -1;

	private string HealthKey()
	{
		return "PartyMemberHealth_" + Slot();
	}

	// The place among the party's members. A member swapped out stays among the party's children
	// until the end of the frame, but is out of the follow chain (the member ahead of it follows
	// the new one), so it holds no slot and saves no health.
	private int Slot()
	{
		if (transform.parent == null)
		{
			return transform.GetSiblingIndex();
		}
		int slot = 0;
		foreach (Transform t in transform.parent)
		{
			if (t == transform)
			{
				break;
			}
			if (!SwappedOut(t))
			{
				slot++;
			}
		}
		return slot;
	}

	private static bool SwappedOut(Transform t)
	{
		PartyFollower follower = t.GetComponent<PartyFollower>();
		if (follower == null || follower.GetNextListener() == null || follower.GetNextListener().GetPreviousListener() == null)
		{
			return false;
		}
		return follower.GetNextListener().GetPreviousListener() != follower;
	}

	/// <summary>
	/// Reads this slot's saved health; a slot with none saved starts at full health.
	/// </summary>
	public void LoadHealth()
	{
		if (ZPlayerPrefs.HasKey(HealthKey()))
		{
			SetHealth(ZPlayerPrefs.GetInt(HealthKey()));
		}
		else
		{
			SetHealth(maxHealth);
		}
	}

	public void SaveHealth()
	{
		if (!SwappedOut(transform))
		{
			ZPlayerPrefs.SetInt(HealthKey(), GetCurrentHealth());
		}
	}

	public int GetMaxHealth()
	{
		return maxHealth;
	}

	public int GetCurrentHealth()
	{
		if (currentHealth < 0)
		{
			LoadHealth();
		}
		return currentHealth;
	}

	/// <summary>
	/// Sets the health, kept between 0 and the maximum.
	/// </summary>
	public void SetHealth(int health)
	{
		currentHealth = Mathf.Clamp(health, 0, maxHealth);
	}

	public EquipmentManager.EquipmentList GetCurrentEquipment()
	{
		return currentEquipment;
	}

	/// <summary>
	/// Takes off what this member wears and puts it back in the party's pool.
	/// </summary>
	public void UnEquipCurrent()
	{
		EquipmentManager.EquipmentList equipment = currentEquipment;
		currentEquipment = EquipmentManager.EquipmentList.None;
		if (equipment != EquipmentManager.EquipmentList.None)
		{
			PartyManager.AddEquipment(equipment, true, false, -1);
		}
	}

	public void RemoveModifier(Modifier.MODIFIER modifier)
	{
		modifiers.RemoveAll(m => m.modifier == modifier);
	}

	public void RemoveAllDebuffs()
	{
		modifiers.RemoveAll(m => m.buffType == Modifier.MODIFIER_TYPE.DEBUFF);
	}
}
