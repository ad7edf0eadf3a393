/*
 * Half a second after this component is enabled, changes the two party followers, children 1 and 2
 * of PartyManager.manager. With forcePartyFollow set, both follow the party; otherwise both stop
 * following and wait for a transition.
 */
using UnityEngine;

public class MayorHallPartyDisable : MonoBehaviour
{
	private void OnEnable()
	{
		// The Invoke delay uses scaled time, and each re-enable schedules another call.
		base.Invoke("PerformFreeze", 0.5f);
	}

	private void PerformFreeze()
	{
		if (this.forcePartyFollow)
		{
			PartyManager.manager.transform.GetChild(1).GetComponent<PartyFollower>().followingParty = true;
			PartyManager.manager.transform.GetChild(2).GetComponent<PartyFollower>().followingParty = true;
			// The forced path leaves waitingForTransition unchanged.
			return;
		}
		PartyManager.manager.transform.GetChild(1).GetComponent<PartyFollower>().waitingForTransition = true;
		PartyManager.manager.transform.GetChild(1).GetComponent<PartyFollower>().followingParty = false;
		PartyManager.manager.transform.GetChild(2).GetComponent<PartyFollower>().waitingForTransition = true;
		PartyManager.manager.transform.GetChild(2).GetComponent<PartyFollower>().followingParty = false;
	}

	[SerializeField]
	private bool forcePartyFollow;
}
