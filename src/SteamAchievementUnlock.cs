using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plain stand-in for the Steam achievement service (a platform service that isn't here): it
/// records each achievement once, in the log and in PlayerPrefs as Achievement_&lt;name&gt;.
/// </summary>
public class SteamAchievementUnlock : MonoBehaviour
{
	public enum Achievement
	{
		WAKEY_WAKEY,
		HOW_DOES_IT_TASTE,
		NEED_A_HAND,
		YOURE_SO_TALENTED,
		FORGIVE_ME
	}

	public static void UnlockAchievement(Achievement achievement)
	{
		if (PlayerPrefs.GetInt("Achievement_" + achievement) == 1)
		{
			return;
		}
		PlayerPrefs.SetInt("Achievement_" + achievement, 1);
		Debug.Log("Achievement unlocked: " + achievement);
	}
}
