using UnityEngine;

/// <summary>
/// A door of the 3D chase house. BuddyForceOpen is the hand breaking through: the door swings open
/// to openAngle and its collider stops blocking.
/// </summary>
public class ChaseDoor3D : MonoBehaviour
{
	[SerializeField]
	private float openAngle = 90f;

	public void BuddyForceOpen()
	{
		transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, openAngle, transform.localEulerAngles.z);
		if (GetComponent<Collider>() != null)
		{
			GetComponent<Collider>().enabled = false;
		}
	}
}
