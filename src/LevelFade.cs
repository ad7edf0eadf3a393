using UnityEngine;

/// <summary>
/// The fade in front of the 2.5D camera (PartyCameraFollower keeps it there): at the start of the
/// level it clears from black over fadeTime.
/// </summary>
[RequireComponent(typeof(SpriteRenderer))]
public class LevelFade : MonoBehaviour
{
	public static LevelFade fade;

	[SerializeField]
	private float fadeTime = 1f;

	private float timer;

	private void Awake()
	{
		fade = this;
	}

	private void Update()
	{
		timer += Time.deltaTime;
		Color c = GetComponent<SpriteRenderer>().color;
		c.a = Mathf.Clamp01(1f - timer / fadeTime);
		GetComponent<SpriteRenderer>().color = c;
	}
}
