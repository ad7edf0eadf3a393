/// <summary>
/// The quests, by the names QuestController keeps them under.
/// </summary>
public enum QuestName
{
	FishItOut,
	HowToBlacksmith,
	GrandmaOfDarkness,
	Shady
}
