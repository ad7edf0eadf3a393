using UnityEngine;

/// <summary>
/// A tear thrown by Move_Groncho_TakeMyTears: Launch throws it in an arc (its Rigidbody falls
/// under gravity) onto the move's target; touching that target deals the move's damage once. A
/// tear that falls well below the target is gone.
/// </summary>
public class TearProjectile : MonoBehaviour
{
	private EnemyEncounterMove src;

	private FriendlyEncounterActor target;

	private AudioClip impactSound;

	private bool hit;

	/// <summary>
	/// Speed is the tear's speed along the ground; its rise makes it land on the target's middle.
	/// </summary>
	public void Launch(EnemyEncounterMove src, float speed, AudioClip impactSound)
	{
		this.src = src;
		this.impactSound = impactSound;
		target = src.currentFriendlyTarget;
		if (target == null)
		{
			return;
		}
		Vector3 offset = target.transform.position + target.transform.up * target.centerHeight - transform.position;
		Vector3 ground = new Vector3(offset.x, 0f, offset.z);
		float flightTime = Mathf.Max(ground.magnitude / speed, 0.1f);
		Vector3 velocity = ground / flightTime;
		velocity.y = (offset.y - 0.5f * Physics.gravity.y * flightTime * flightTime) / flightTime;
		GetComponent<Rigidbody>().velocity = velocity;
	}

	private void Update()
	{
		if (target != null && transform.position.y < target.transform.position.y - 5f)
		{
			Destroy(gameObject);
		}
	}

	private void OnCollisionEnter(Collision other)
	{
		if (hit || target == null || other.gameObject != target.gameObject)
		{
			return;
		}
		hit = true;
		src.PlaySound(impactSound);
		src.PerformDamage(false, target);
		Destroy(gameObject);
	}
}
