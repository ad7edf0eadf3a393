using UnityEngine;

/// <summary>
/// The player of the 3D part. Freezing is static, as only one 3D player exists. Unfrozen, it walks
/// with WASD along where it faces (FPSCamera turns it), through its Rigidbody.
/// </summary>
public class Player3D : MonoBehaviour
{
	public static Player3D player;
	public static bool frozen;
	[SerializeField]
	private float speed = 3f;

	private void Awake()
	{
		player = this;
	}

	private void FixedUpdate()
	{
		Vector3 walk = frozen ? Vector3.zero : transform.forward * Key(KeyCode.W, KeyCode.S) + transform.right * Key(KeyCode.D, KeyCode.A);
		Rigidbody body = GetComponent<Rigidbody>();
		body.velocity = walk.normalized * speed + Vector3.up * body.velocity.y;
	}

	// 1 while only the first key is held, -1 while only the second, else 0.
	private static float Key(KeyCode plus, KeyCode minus)
	{
		return (Input.GetKey(plus) ? 1f : 0f) - (Input.GetKey(minus) ? 1f : 0f);
	}

	public static void Freeze()
	{
		frozen = true;
	}

	public static void UnFreeze()
	{
		frozen = false;
	}
}
