/*
 * Shows and hides an NPC by sliding it in local space. Update deactivates the object whenever the
 * Shady quest is neither started nor completed. Leave locks the NPC, turns off its collider and
 * slides it to hidePosition, while Enter restores the collider and position instantly.
 */
using UnityEngine;

public class SkewerController_2D : NPC_Event 
{
	[SerializeField] private Vector3 hidePosition;
	[SerializeField] private Vector3 showPosition;
	[SerializeField] private float moveSpeed;

	private bool isLeaving;

	public override void DoEvent ()
	{
		Leave ();
	}

	void Update()
	{
		if (!QuestController.isStarted(QuestName.Shady) && !QuestController.isCompleted(QuestName.Shady))
		{
			gameObject.SetActive (false);
		}

		if(isLeaving)
		{
			transform.localPosition = Vector3.MoveTowards(transform.localPosition, hidePosition, Time.deltaTime * moveSpeed);

			if(Vector3.Distance(transform.localPosition, hidePosition) < 0.05f)
			{
				// Snaps to hidePosition in local space, as the movement above.
				transform.localPosition = hidePosition;
				isLeaving = false;

				// EndEvent runs only while the NPC reports initiated.
				if(GetComponent<NPC>().initiated)
				{
					EndEvent();
				}
			}
		}
	}

	public void Enter()
	{
		GetComponent<BoxCollider2D>().enabled = true;
		transform.localPosition = showPosition;
	}

	public void Leave()
	{
		GetComponent<NPC> ().locked = true;
		GetComponent<BoxCollider2D>().enabled = false;
		isLeaving = true;
	}
}
