/*
 * Cycles messages through an NPC's second dialogue line. Start overwrites each entry in order with
 * the localized list, keeping the serialized text when none comes back. Each DoEvent writes the
 * current message to dialogue index 1 and advances, so three messages run 0, 1, 2, 0.
 */
using System.Collections.Generic;

using UnityEngine;


public class SnoodlewonkerRandomGrabber : NPC_Event
{
    [SerializeField] private string[] randomMessages;

    private int index;

    public string[] getRandomMessages()
    {
        return randomMessages;
    }

    private void Start()
    {
        List<string> localizedMessages = LocalizationManager.GetTextList(3, "Static Interactions", GetComponent<NPC>().localizationKey, 2);

        if(localizedMessages == null)
        {
            return;
        }
        
        for(int i = 0; i < randomMessages.Length; i++)
	    {
            randomMessages[i] = localizedMessages[i];    
	    }
    }

    public override void DoEvent()
    {
        GetComponent<NPC>().GetDialogue()[1].text = randomMessages[index];
        
        index++;

        if (index == randomMessages.Length)
        {
            index = 0;
        }

        EndEvent();
    }
}
