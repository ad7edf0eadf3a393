using UnityEngine;

/// <summary>
/// Digging in the 2D world (ShovelDig_2D calls Dig). Each child is a dig spot; digging within
/// digDistance of a spot reveals what is buried there (the spot's children) once.
/// </summary>
public class DigController : MonoBehaviour
{
	public static DigController controller;

	[SerializeField]
	private float digDistance = 0.5f;

	private void Awake()
	{
		controller = this;
	}

	public void Dig()
	{
		foreach (Transform spot in transform)
		{
			if (Vector2.Distance(spot.position, Player2D.player.transform.position) <= digDistance)
			{
				foreach (Transform buried in spot)
				{
					buried.gameObject.SetActive(true);
				}
				return;
			}
		}
	}
}
