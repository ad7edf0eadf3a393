using UnityEngine;

/// <summary>
/// A button in the world that a slash clicks: each click plays clickSound and switches target on
/// or off.
/// </summary>
public class ButtonClicker : MonoBehaviour
{
	[SerializeField]
	private GameObject target;

	[SerializeField]
	private AudioClip clickSound;

	public void Click()
	{
		SlashController.PlaySound(clickSound);
		target.SetActive(!target.activeSelf);
	}
}
