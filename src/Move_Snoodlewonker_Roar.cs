using UnityEngine;

/// <summary>
/// Snoodlewonker's roar (phase two): the roar animation's LaunchSoundWave event shakes the head
/// (SnoodlewonkerController_V2.Roar) and sends a sound wave across the party, which hurts each
/// member it passes once. The move ends once the wave is gone.
/// </summary>
public class Move_Snoodlewonker_Roar : EnemyEncounterMove
{
	[SerializeField]
	private GameObject soundWavePrefab;

	[SerializeField]
	private Transform soundWaveOrigin;

	[SerializeField]
	private float roarTime = 1.5f;

	[SerializeField]
	private AudioClip roarSound;

	private GameObject soundWave;

	private bool waveLaunched;

	public override void BeginMove()
	{
		waveLaunched = false;
		base.BeginMove();
	}

	private void Update()
	{
		if (waveLaunched && soundWave == null)
		{
			waveLaunched = false;
			EndMove();
		}
		UpdateMove();
	}

	private void LaunchSoundWave()
	{
		PlaySound(roarSound);
		GetComponentInChildren<SnoodlewonkerController_V2>().Roar(roarTime);
		soundWave = Instantiate(soundWavePrefab, soundWaveOrigin);
		soundWave.transform.localPosition = Vector3.zero;
		soundWave.GetComponent<SnoodlewonkerSoundWave>().Setup(this);
		waveLaunched = true;
	}
}
