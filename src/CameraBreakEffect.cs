using UnityEngine;

/// <summary>
/// A camera image effect that breaks the screen for breakTime seconds each time it is enabled,
/// then switches itself off. It draws nothing here (no rendering in this build).
/// </summary>
public class CameraBreakEffect : MonoBehaviour
{
	[SerializeField]
	private float breakTime = 0.25f;

	private float breakTimer;

	private void OnEnable()
	{
		breakTimer = breakTime;
	}

	private void Update()
	{
		breakTimer -= Time.deltaTime;
		if (breakTimer <= 0f)
		{
			enabled = false;
		}
	}
}
