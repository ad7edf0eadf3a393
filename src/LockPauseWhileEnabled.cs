/*
 * Calls LockPause every frame while this component is enabled.
 */
using UnityEngine;

public class LockPauseWhileEnabled : MonoBehaviour
{
	private void Update()
	{
		PauseController_2D.LockPause();
	}
}
