using UnityEngine;

public class ThemBattleController : MonoBehaviour
{
	public static bool isFinalFight;
}
