using UnityEngine;

/// <summary>
/// The buddy's end dialogue: it starts (once) when this component is switched on, through the NPC
/// on its object.
/// </summary>
public class BuddyEndDialouge : MonoBehaviour
{
	private void Start()
	{
		GetComponent<NPC>().InitiateDialouge(false, true);
	}
}
