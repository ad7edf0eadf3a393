using UnityEngine;

/// <summary>
/// The SHOW ICON and HIDE ICON lines of a modifier's narration (ModifierController) share this
/// event: the first shows the modifier's icon over its actor with the show sound, the second hides
/// it; each then lets the narration read on. dialougeCount is the length of that narration.
/// </summary>
public class Event_DisplayBuffIcon : NPC_Event
{
	public ModifierController iconDisplay;

	public Modifier.MODIFIER mod;

	public bool showing;

	public AudioClip showSound;

	public int dialougeCount;

	public override void DoEvent()
	{
		if (!showing)
		{
			showing = true;
			Modifier modifier = ModifierList.FetchBuff(mod);
			if (modifier != null)
			{
				iconDisplay.ShowIcon(modifier, 0f, true);
			}
			if (showSound != null && GetComponent<AudioSource>() != null)
			{
				GetComponent<AudioSource>().PlayOneShot(showSound);
			}
		}
		else
		{
			showing = false;
			iconDisplay.HideVisual();
		}
		EndEvent();
	}
}
