using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// Sends an enemy (its NavMeshAgent) after the 2.5D player once the player is within
/// chaseDistance. A slash Hit stuns it (SlashController has switched off the chase, the wander and
/// the agent): after stunTime seconds the three come back on.
/// </summary>
public class EnemyChaser : MonoBehaviour
{
	[SerializeField]
	private float chaseDistance = 5f;

	[SerializeField]
	private float stunTime = 1.5f;

	private void Update()
	{
		if (Vector3.Distance(transform.position, Player2_5D.player.transform.position) <= chaseDistance)
		{
			GetComponent<NavMeshAgent>().SetDestination(Player2_5D.player.transform.position);
		}
	}

	public void Hit()
	{
		Invoke("Recover", stunTime);
	}

	private void Recover()
	{
		GetComponent<NavMeshAgent>().enabled = true;
		GetComponent<EnemyWander>().enabled = true;
		enabled = true;
	}
}
