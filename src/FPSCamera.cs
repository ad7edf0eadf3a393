using UnityEngine;

/// <summary>
/// The 3D player's mouse look: the mouse turns the player (its parent) left and right and tilts
/// this camera up and down, unless the player is frozen. ResetRotation forgets the look.
/// </summary>
public class FPSCamera : MonoBehaviour
{
	public static FPSCamera cam;

	[SerializeField]
	private float sensitivity = 2f;

	private float rotationX;
	private float rotationY;

	private void Awake()
	{
		cam = this;
	}

	private void Update()
	{
		if (Player3D.frozen)
		{
			return;
		}
		rotationY += Input.GetAxis("Mouse X") * sensitivity;
		rotationX = Mathf.Clamp(rotationX - Input.GetAxis("Mouse Y") * sensitivity, -80f, 80f);
		transform.localEulerAngles = new Vector3(rotationX, 0f, 0f);
		transform.parent.localEulerAngles = new Vector3(0f, rotationY, 0f);
	}

	public void ResetRotation()
	{
		rotationX = 0f;
		rotationY = 0f;
	}
}
