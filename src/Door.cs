using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// A door to another scene: Transition loads the scene. The player goes through by walking into
/// its trigger, unless the door is locked.
/// </summary>
public class Door : MonoBehaviour
{
	public bool locked;
	[SerializeField]
	private int sceneID;

	private void OnTriggerEnter2D(Collider2D other)
	{
		if (!locked && Player2D.player != null && other.gameObject == Player2D.player.gameObject)
		{
			Transition();
		}
	}

	public void Transition()
	{
		SceneManager.LoadScene(sceneID);
	}
}
