using UnityEngine;

/// <summary>
/// Pause state of the 2D world. canPause says whether the pause key may pause; LockPause takes
/// that away.
/// </summary>
public class PauseController_2D : MonoBehaviour
{
	public static PauseController_2D controller;
	public static bool canPause = true;
	public static bool paused;

	private void Awake()
	{
		controller = this;
	}

	public void Unpause(bool playSound = true)
	{
		paused = false;
	}

	public static void LockPause()
	{
		canPause = false;
	}
}
