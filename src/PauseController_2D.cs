using UnityEngine;

/// <summary>
/// Pause state of the 2D world. Escape pauses (while canPause allows it; LockPause takes that
/// away) and unpauses; a pause freezes the player it finds walking and frees it again.
/// </summary>
public class PauseController_2D : MonoBehaviour
{
	public static PauseController_2D controller;
	public static bool canPause = true;
	public static bool paused;
	private bool frozePlayer;

	private void Awake()
	{
		controller = this;
	}

	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape) && paused)
		{
			Unpause();
		}
		else if (Input.GetKeyDown(KeyCode.Escape) && canPause)
		{
			paused = true;
			frozePlayer = !PlayerFrozen();
			FreezePlayer(true);
		}
	}

	public void Unpause(bool playSound = true)
	{
		paused = false;
		if (frozePlayer)
		{
			frozePlayer = false;
			FreezePlayer(false);
		}
	}

	/// <summary>
	/// Whether the 2D or 2.5D player there is is frozen.
	/// </summary>
	public static bool PlayerFrozen()
	{
		return Player2D.player != null && Player2D.player.Frozen() || Player2_5D.player != null && Player2_5D.player.Frozen();
	}

	/// <summary>
	/// Freezes or frees the 2D and 2.5D players there are (the pause and the open inventory hold
	/// them).
	/// </summary>
	public static void FreezePlayer(bool freeze)
	{
		if (Player2D.player != null && freeze)
		{
			Player2D.player.FreezePlayer(null);
		}
		else if (Player2D.player != null)
		{
			Player2D.player.UnfreezePlayer();
		}
		if (Player2_5D.player != null && freeze)
		{
			Player2_5D.player.FreezePlayer();
		}
		else if (Player2_5D.player != null)
		{
			Player2_5D.player.UnfreezePlayer();
		}
	}

	public static void LockPause()
	{
		canPause = false;
	}
}
