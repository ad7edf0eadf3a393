/// <summary>
/// How an enemy stands in a battle. BATTLE_POSITION is its row: the battle camera looks lower at a
/// Back enemy and higher at a Front_Back one.
/// </summary>
public class EnemyActorSetting
{
	public enum BATTLE_POSITION
	{
		Front,
		Front_Back,
		Back
	}
}
