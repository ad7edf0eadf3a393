using UnityEngine;

/// <summary>
/// Camera of the 2D world: follows the player while activateFollow is set; xLocked keeps its x.
/// </summary>
public class Camera2D : MonoBehaviour
{
	public bool xLocked;
	public bool activateFollow = true;

	private void LateUpdate()
	{
		if (!activateFollow || Player2D.player == null)
		{
			return;
		}
		Vector3 target = Player2D.player.transform.position;
		transform.position = new Vector3(xLocked ? transform.position.x : target.x, target.y, transform.position.z);
	}
}
