using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the 3D chase house's rooms for the chase's reset; it builds none. allRooms holds the rooms
/// others put there (the reset's new start room), ClearAllRooms destroys them, tallMan is the tall
/// man's renderer the reset shows again, and ResetRoomCount zeroes roomCount, which nothing reads.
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
