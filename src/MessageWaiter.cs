using UnityEngine;

/// <summary>
/// The marker a message box shows while it waits for the player: it blinks, and Reset starts the
/// blink over in the shown state.
/// </summary>
public class MessageWaiter : MonoBehaviour
{
	[SerializeField]
	private float blinkTime = 0.5f;
	private float timer;

	public void Reset()
	{
		timer = 0f;
		SetShown(true);
	}

	private void Update()
	{
		timer += Time.deltaTime;
		SetShown((int)(timer / blinkTime) % 2 == 0);
	}

	private void SetShown(bool shown)
	{
		foreach (SpriteRenderer r in GetComponentsInChildren<SpriteRenderer>(true))
		{
			r.enabled = shown;
		}
	}
}
