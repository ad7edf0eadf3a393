using UnityEngine;

public class EncounterController : MonoBehaviour
{
	public static bool BattleInitiated;

	/// <summary>
	/// The encounter being fought.
	/// </summary>
	public static EncounterController currentEncounter;

	/// <summary>
	/// Where the companion dog sits during this encounter.
	/// </summary>
	public Transform DogSpot;
}
