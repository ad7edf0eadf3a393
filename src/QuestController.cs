using UnityEngine;

/// <summary>
/// Quest progress, kept in the save as Quest_NAME: 1 while a quest is started, 2 once completed.
/// </summary>
public class QuestController : MonoBehaviour
{
	public static bool isStarted(QuestName quest)
	{
		return ZPlayerPrefs.GetInt("Quest_" + quest) == 1;
	}

	public static bool isCompleted(QuestName quest)
	{
		return ZPlayerPrefs.GetInt("Quest_" + quest) == 2;
	}

	public static void CompleteQuest(QuestName quest)
	{
		ZPlayerPrefs.SetInt("Quest_" + quest, 2);
	}
}
