/*
 * Lets a door enable the buddy end dialogue once ready is set. Until then, the first use only sets
 * alreadyPrinted, and later uses do nothing.
 */
using UnityEngine;

public class Bedroom_Door : Interactable
{
    public bool ready = false;

    [SerializeField] private BuddyEndDialouge endDialouge;

    private bool alreadyPrinted;

    private float waitDelay;

	// Update is called once per frame
	void Update ()
    {
	}

    public override void DoEvent()
    {
        if (ready == true)
        {
            endDialouge.enabled = true;
        }
        else if (alreadyPrinted == false)
        {
            if (messages.Count > 0)
            {
            }

            alreadyPrinted = true;
        }
    }
}
