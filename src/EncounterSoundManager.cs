using UnityEngine;

/// <summary>
/// The encounter's sounds, on the encounter's object: what plays as a buff or a debuff is shown.
/// </summary>
public class EncounterSoundManager : MonoBehaviour
{
	[SerializeField]
	private AudioClip buffSound;

	[SerializeField]
	private AudioClip debuffSound;

	public AudioClip GetBuffSound()
	{
		return buffSound;
	}

	public AudioClip GetDebuffSound()
	{
		return debuffSound;
	}
}
