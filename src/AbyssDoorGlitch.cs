using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The abyss room's door glitch. RemoveDoors takes the room's doors away; the tall man's arm
/// switches this component off when it grabs the player.
/// </summary>
public class AbyssDoorGlitch : MonoBehaviour
{
	[SerializeField]
	private List<GameObject> doors = new List<GameObject>();

	public void RemoveDoors()
	{
		foreach (GameObject door in doors)
		{
			door.SetActive(false);
		}
	}
}
