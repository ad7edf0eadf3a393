using System.Collections.Generic;

/// <summary>
/// The modifiers' descriptions, built from ModifierList's templates as the list wakes: name, buff
/// or debuff, and the turns it lasts.
/// </summary>
public class ModifierDescriptionManager
{
	public static Dictionary<Modifier.MODIFIER, string> descriptions = new Dictionary<Modifier.MODIFIER, string>();

	public static void BuildModifierData()
	{
		descriptions.Clear();
		foreach (Modifier.MODIFIER type in System.Enum.GetValues(typeof(Modifier.MODIFIER)))
		{
			Modifier modifier = ModifierList.FetchBuff(type);
			if (modifier != null)
			{
				descriptions[type] = modifier.GetName() + ": " + modifier.buffType + ", " + modifier.GetOriginalCooldown() + " turns";
			}
		}
	}
}
