using UnityEngine;

/// <summary>
/// Quest progress, kept in the save as Quest_NAME: 1 while a quest is started.
/// </summary>
public class QuestController : MonoBehaviour
{
	public static bool isStarted(QuestName quest)
	{
		return ZPlayerPrefs.GetInt("Quest_" + quest) == 1;
	}
}
