using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The furniture of a 3D chase room, switched off and on as one set (RoomColorShift swaps it with
/// the room's black-and-white version).
/// </summary>
public class ChaseRoomFurniture3D : MonoBehaviour
{
	public List<GameObject> furnitureList = new List<GameObject>();
}
