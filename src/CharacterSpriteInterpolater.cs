using UnityEngine;

/// <summary>
/// Tints a sprite from grey (0) to its own colours (1) by its interpolation. A copy follows the
/// interpolation of copyFrom. (Only what the battle moves use for now: the recolouring itself
/// comes with the visuals issue.)
/// </summary>
public class CharacterSpriteInterpolater : MonoBehaviour
{
	public CharacterSpriteInterpolater copyFrom;

	private float interpolation = 1f;

	private Color originalColor = Color.white;

	private bool setUp;

	/// <summary>
	/// Takes the sprite's own colours, the ones an interpolation of 1 shows.
	/// </summary>
	public void Setup()
	{
		setUp = true;
		if (GetComponent<SpriteRenderer>() != null)
		{
			originalColor = GetComponent<SpriteRenderer>().color;
		}
	}

	public void SetStartInterpolation(float value)
	{
		interpolation = Mathf.Clamp01(value);
	}

	public void SetInterpolation(float value)
	{
		interpolation = Mathf.Clamp01(value);
	}

	public float GetInterpolation()
	{
		return interpolation;
	}

	public void UpdateSprite()
	{
		if (!setUp)
		{
			Setup();
		}
		if (GetComponent<SpriteRenderer>() != null)
		{
			float grey = originalColor.grayscale;
			Color greyColor = new Color(grey, grey, grey, originalColor.a);
			GetComponent<SpriteRenderer>().color = Color.Lerp(greyColor, originalColor, interpolation);
		}
	}

	private void LateUpdate()
	{
		if (copyFrom != null && copyFrom.GetInterpolation() != interpolation)
		{
			interpolation = copyFrom.GetInterpolation();
			UpdateSprite();
		}
	}
}
