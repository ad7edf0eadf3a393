using UnityEngine;

/// <summary>
/// Morton, who the player carries and can put down (Event_DropMorton).
/// </summary>
public class MortonController_2D : MonoBehaviour
{
	public static MortonController_2D morton;

	private void Awake()
	{
		morton = this;
	}
}
