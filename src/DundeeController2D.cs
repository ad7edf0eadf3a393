using UnityEngine;

/// <summary>
/// Dundee's fishing spots: one spot's bubbles show at a time, and NextBubbles moves them on to the
/// next spot, going round.
/// </summary>
public class DundeeController2D : MonoBehaviour
{
	public static DundeeController2D dundee;

	[SerializeField]
	private GameObject[] bubbleSpots = new GameObject[0];
	private int currentSpot;

	private void Awake()
	{
		dundee = this;
	}

	public void NextBubbles()
	{
		bubbleSpots[currentSpot].SetActive(false);
		currentSpot = (currentSpot + 1) % bubbleSpots.Length;
		bubbleSpots[currentSpot].SetActive(true);
	}
}
