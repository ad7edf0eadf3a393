using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Dialogue event that starts Tortley's glitch: it keeps each party member's colour interpolation
/// in originalColors (index = party child index; Friendo's interpolater is on its second child),
/// then greys them out. TortleyGlitchDisable puts the colours back.
/// </summary>
public class TortleyGlitchNPC : NPC_Event
{
	public static List<float> originalColors;

	public override void DoEvent()
	{
		originalColors = new List<float>();
		foreach (Transform partyMember in PartyManager.manager.transform)
		{
			CharacterSpriteInterpolater interpolater;
			if (partyMember.gameObject.name == "Friendo")
			{
				interpolater = partyMember.GetChild(1).GetComponent<CharacterSpriteInterpolater>();
			}
			else
			{
				interpolater = partyMember.GetComponent<CharacterSpriteInterpolater>();
			}
			originalColors.Add(interpolater.GetInterpolation());
			interpolater.SetInterpolation(0f);
		}
		EndEvent();
	}
}
