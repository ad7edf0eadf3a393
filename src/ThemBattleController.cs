using UnityEngine;

/// <summary>
/// Them in battle. isFinalFight is set for the final fight, where modifiers and their narration
/// stay off. Them fights in its currentForm, whose attacks Move_Them_Basic and Move_Them_Special
/// perform.
/// </summary>
public class ThemBattleController : MonoBehaviour
{
	[System.Serializable]
	public class ThemForm
	{
		public EnemyEncounterMove basicAttack;

		public EnemyEncounterMove specialAttack;
	}

	public static bool isFinalFight;

	public ThemForm currentForm;
}
