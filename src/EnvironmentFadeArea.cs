using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A trigger region of the 2.5D world: while the player is inside it, the EnvironmentFader fades
/// the area's sprites to fadeAlpha; when the player leaves they fade back to opaque.
/// </summary>
public class EnvironmentFadeArea : MonoBehaviour
{
	[SerializeField]
	private List<SpriteRenderer> areaSprites = new List<SpriteRenderer>();
	[SerializeField]
	private float fadeAlpha = 0.25f;

	public List<SpriteRenderer> GetAreaSprites()
	{
		return areaSprites;
	}

	private void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Player")
		{
			EnvironmentFader.fader.AddFadeArea(this, fadeAlpha);
		}
	}

	private void OnTriggerExit(Collider other)
	{
		if (other.tag == "Player")
		{
			EnvironmentFader.fader.RemoveFadeArea(this);
		}
	}
}
