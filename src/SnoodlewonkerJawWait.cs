/*
 * Closes another NPC's message box once the player is outside this trigger. DoEvent arms the wait,
 * and canClose, which is true at start and after each exit, lets Update call Read and destroy this
 * object.
 */
using UnityEngine;

public class SnoodlewonkerJawWait : NPC_Event 
{
	[SerializeField] private NPC speakingNPC;
	private bool waitingToClose;
	private bool canClose = true;

	public override void DoEvent ()
	{
		waitingToClose = true;
	}

	void Update()
	{
		if(waitingToClose)
		{
			if (this.canClose)
			{
				waitingToClose = false;

				speakingNPC.GetNPCMessageBox().Read();
				Destroy(gameObject);
			}
		}
	}

	void OnTriggerStay2D(Collider2D other)
	{
		if(other.gameObject.tag == "Player")
		{
			canClose = false;
		}
	}

	void OnTriggerExit2D(Collider2D other)
	{
		if(other.gameObject.tag == "Player")
		{
			canClose = true;
		}
	}
}
