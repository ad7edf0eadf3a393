using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// Walks an enemy (its NavMeshAgent) to random points within wanderDistance of where it started.
/// </summary>
public class EnemyWander : MonoBehaviour
{
	[SerializeField]
	private float wanderDistance = 3f;

	private Vector3 startPosition;

	private void Start()
	{
		startPosition = transform.position;
	}

	private void Update()
	{
		NavMeshAgent agent = GetComponent<NavMeshAgent>();
		if (!agent.hasPath)
		{
			agent.SetDestination(startPosition + new Vector3(Random.Range(-wanderDistance, wanderDistance), 0f, Random.Range(-wanderDistance, wanderDistance)));
		}
	}
}
