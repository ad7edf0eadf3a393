using UnityEngine;

/// <summary>
/// The darkness cover over the 2D player's view (the player's first child; the lantern light is its
/// first child). Its alpha is how dark the world is.
/// </summary>
[RequireComponent(typeof(SpriteRenderer))]
public class DarknessController : MonoBehaviour
{
	public static DarknessController darknessController;

	private void Awake()
	{
		darknessController = this;
	}

	/// <summary>
	/// Sets the darkness at once, 0 clear to 1 black.
	/// </summary>
	public void SetInstantDarkness(float darkness)
	{
		Color color = GetComponent<SpriteRenderer>().color;
		color.a = darkness;
		GetComponent<SpriteRenderer>().color = color;
	}
}
