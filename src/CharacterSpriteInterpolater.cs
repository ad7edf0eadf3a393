using UnityEngine;

/// <summary>
/// Tints its SpriteRenderer's sprite from grey (interpolation 0) to the sprite's own colours
/// (interpolation 1). The tinted copy is rebuilt when the shown sprite or the interpolation changes.
/// </summary>
[RequireComponent(typeof(SpriteRenderer))]
public class CharacterSpriteInterpolater : MonoBehaviour
{
	[SerializeField]
	[Range(0f, 1f)]
	private float interpolation = 1f;

	private Sprite baseSprite;
	private Sprite tintedSprite;
	private float tintedInterpolation;

	/// <summary>
	/// Takes the sprite now on the renderer as the one to tint.
	/// </summary>
	public void Setup()
	{
		SpriteRenderer spriteRenderer = GetComponent<SpriteRenderer>();
		if (spriteRenderer.sprite != tintedSprite)
		{
			baseSprite = spriteRenderer.sprite;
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

	/// <summary>
	/// Puts the tint back when the untinted sprite is shown again (a SpriteCopier copies it every
	/// frame); rebuilds it when another sprite was put on the renderer or the interpolation moved.
	/// </summary>
	public void SpriteCheck()
	{
		SpriteRenderer spriteRenderer = GetComponent<SpriteRenderer>();
		if (spriteRenderer.sprite == baseSprite && tintedSprite != null && interpolation == tintedInterpolation)
		{
			spriteRenderer.sprite = tintedSprite;
		}
		else if (spriteRenderer.sprite != tintedSprite || interpolation != tintedInterpolation)
		{
			UpdateSprite();
		}
	}

	public void UpdateSprite()
	{
		SpriteRenderer spriteRenderer = GetComponent<SpriteRenderer>();
		if (spriteRenderer.sprite == null)
		{
			return;
		}
		if (spriteRenderer.sprite != tintedSprite)
		{
			baseSprite = spriteRenderer.sprite;
		}

		Color[] pixels = baseSprite.texture.GetPixels();
		for (int i = 0; i < pixels.Length; i++)
		{
			float grey = pixels[i].grayscale;
			pixels[i] = new Color(Mathf.Lerp(grey, pixels[i].r, interpolation), Mathf.Lerp(grey, pixels[i].g, interpolation), Mathf.Lerp(grey, pixels[i].b, interpolation), pixels[i].a);
		}

		Texture2D texture = new Texture2D(baseSprite.texture.width, baseSprite.texture.height);
		texture.filterMode = FilterMode.Point;
		texture.wrapMode = TextureWrapMode.Clamp;
		texture.SetPixels(pixels);
		texture.Apply();
		Vector2 pivot = new Vector2(baseSprite.pivot.x / baseSprite.rect.width, baseSprite.pivot.y / baseSprite.rect.height);
		tintedSprite = Sprite.Create(texture, baseSprite.rect, pivot, baseSprite.pixelsPerUnit, 1, SpriteMeshType.FullRect, baseSprite.border);
		tintedSprite.name = baseSprite.name;
		tintedInterpolation = interpolation;
		spriteRenderer.sprite = tintedSprite;
	}
}
