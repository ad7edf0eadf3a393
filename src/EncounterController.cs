using UnityEngine;

public class EncounterController : MonoBehaviour
{
	public static bool BattleInitiated;
}
