using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds the rooms of the 3D chase house. allRooms holds the rooms built so far; the chase's
/// reset clears them (ClearAllRooms), restarts the room count and shows the tall man again.
/// </summary>
public class ChaseHouseBuilder : MonoBehaviour
{
	public static ChaseHouseBuilder builder;

	public MeshRenderer tallMan;
	public List<GameObject> allRooms = new List<GameObject>();

	private int roomCount;

	private void Awake()
	{
		builder = this;
	}

	public void ResetRoomCount()
	{
		roomCount = 0;
	}

	/// <summary>
	/// Destroys every room built so far and forgets them.
	/// </summary>
	public static void ClearAllRooms()
	{
		foreach (GameObject room in builder.allRooms)
		{
			if (room != null)
			{
				Destroy(room);
			}
		}
		builder.allRooms.Clear();
	}
}
