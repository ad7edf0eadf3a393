using UnityEngine;

/// <summary>
/// Groncho's crying: while CanEmit, a tear drops from here every emitInterval seconds, thrown a
/// little up and sideways (its Rigidbody and TearDirectionController do the rest).
/// </summary>
public class TearEmitter : MonoBehaviour
{
	[SerializeField]
	private GameObject tearPrefab;

	[SerializeField]
	private float emitInterval = 0.2f;

	[SerializeField]
	private float tearSpeed = 2f;

	private float emitTimer;

	public bool CanEmit { get; set; }

	private void Update()
	{
		if (!CanEmit)
		{
			return;
		}
		emitTimer -= Time.deltaTime;
		if (emitTimer <= 0f)
		{
			emitTimer = emitInterval;
			GameObject tear = Instantiate(tearPrefab, transform.position, Quaternion.identity);
			tear.GetComponent<Rigidbody>().velocity = new Vector3(Random.Range(-1f, 1f), 1f, 0f) * tearSpeed;
		}
	}
}
