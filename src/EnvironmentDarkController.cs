using UnityEngine;

/// <summary>
/// The dark overlay of an environment object. Unlit it keeps its own darkness; while the lantern
/// touches the object (LanternMaskUpdater sets isLit and the distance at contact, maxDistance) it
/// lightens as the lantern comes nearer: dark at maxDistance, clear at the object.
/// </summary>
[RequireComponent(typeof(SpriteRenderer))]
public class EnvironmentDarkController : MonoBehaviour
{
	public bool isLit;
	public float maxDistance;

	private float darkAlpha;

	private void Awake()
	{
		darkAlpha = GetComponent<SpriteRenderer>().color.a;
	}

	private void Update()
	{
		float alpha = darkAlpha;
		LanternMaskUpdater lantern = FindObjectOfType<LanternMaskUpdater>();
		if (isLit && lantern != null && maxDistance > 0f)
		{
			// Measured as LanternMaskUpdater measures maxDistance: across the ground, at the object's height.
			Vector3 objectPosition = transform.parent.position;
			float distance = Vector3.Distance(new Vector3(lantern.transform.position.x, objectPosition.y, lantern.transform.position.z), objectPosition);
			alpha = darkAlpha * Mathf.Clamp01(distance / maxDistance);
		}
		Color color = GetComponent<SpriteRenderer>().color;
		color.a = alpha;
		GetComponent<SpriteRenderer>().color = color;
	}
}
