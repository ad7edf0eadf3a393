/*
 * Moves an NPC away from a door or back in front of it, depending on the dialogue. Start sets the
 * door from the GrandmaOfDarkness quest: started opens it with the NPC already offset, completed
 * locks it and hides the NPC, and otherwise it is locked. DoEvent fixes targets at plus and minus
 * targetOffset from the current position. Update then either steps aside and opens the door when
 * the current dialogue ID is 1, or steps back, moves 0.5 up and locks it.
 */
using UnityEngine;

public class ScroobertController_2D : NPC_Event 
{
	private bool canMove = false;
	private bool movingUp = false;
	[SerializeField] private Vector3 targetOffset;
	private Vector3 awayFromDoorPosition;
	private Vector3 stepBackPosition;
	private Vector3 doorPos;
	[SerializeField] private GameObject grandmaDoor;
	[SerializeField] private Sprite openSprite;
	[SerializeField] private Sprite closedSprite;

	public override void DoEvent ()
	{
		awayFromDoorPosition = transform.position + targetOffset;
		stepBackPosition = transform.position - targetOffset;
		canMove = true;
	}

	void Start()
	{
		if(QuestController.isStarted(QuestName.GrandmaOfDarkness))
		{
			OpenDoor();

			this.transform.position = this.transform.position + this.targetOffset;
		}

		else if(QuestController.isCompleted(QuestName.GrandmaOfDarkness))
		{
			LockDoor();
			gameObject.SetActive(false);
		}

		else
		{
			LockDoor();
		}
	}

	private void OpenDoor()
	{
		grandmaDoor.GetComponent<Door> ().enabled = true;
		grandmaDoor.GetComponent<Door> ().locked = false;
		grandmaDoor.GetComponent<BoxCollider2D>().enabled = true;
		grandmaDoor.GetComponent<SpriteRenderer>().sprite = openSprite;
		grandmaDoor.GetComponent<BoxCollider2D>().isTrigger = true;
	}

	/// <summary>
	/// Unlike OpenDoor, this leaves the enabled state of the Door component and the collider
	/// untouched, and only makes the collider solid.
	/// </summary>
	private void LockDoor()
	{
		grandmaDoor.GetComponent<Door> ().locked = true;
		grandmaDoor.GetComponent<SpriteRenderer>().sprite = closedSprite;
		grandmaDoor.GetComponent<BoxCollider2D>().isTrigger = false;
	}

	private void Update()
	{
		if(canMove)
		{
			if(GetComponent<NPCDialougeCustomizer>().currentDialougeID == 1)
			{
				transform.position = Vector3.MoveTowards(transform.position, awayFromDoorPosition, Time.deltaTime);

				// Vector2.Distance ignores z. All moves here run at one unit per second.
				if(Vector2.Distance(transform.position, awayFromDoorPosition) < 0.1)
				{
					canMove = false;
					OpenDoor();
					EndEvent();
				}
			}

			else
			{
				if (movingUp)
				{
					transform.position = Vector3.MoveTowards (transform.position, doorPos, Time.deltaTime * 1);
					
					if (Vector2.Distance (transform.position, doorPos) < 0.1)
					{
						canMove = false;
						movingUp = false;
						LockDoor ();
						EndEvent ();
					}
				}

				else
				{
					transform.position = Vector3.MoveTowards(transform.position, stepBackPosition, Time.deltaTime * 1);
				
					if(Vector2.Distance (transform.position, stepBackPosition) < 0.1)
					{
						movingUp = true;
						doorPos = transform.position + new Vector3(0, 0.5f, 0);
					}
				}
			}
		}
	}
}
