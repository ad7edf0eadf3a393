using UnityEngine;

/// <summary>
/// Plays an NPC's idle fidget (idleTrigger on its Animator) every idleTime seconds while enabled;
/// RudyController_2D switches it off when he starts walking.
/// </summary>
public class NPCIdleController : MonoBehaviour
{
	[SerializeField]
	private string idleTrigger;

	[SerializeField]
	private float idleTime = 5f;

	private float idleTimer;

	private void Update()
	{
		idleTimer += Time.deltaTime;
		if (idleTimer >= idleTime)
		{
			idleTimer = 0f;
			GetComponent<Animator>().SetTrigger(idleTrigger);
		}
	}
}
