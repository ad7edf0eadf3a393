/*
 * Cycles through three triggers of the same event: the first raises the pole, the second attempts
 * a catch and the third lowers it. An attempt queues the default lines when the pole is not near
 * bubbles or the FishItOut quest has not started. Otherwise it queues FirstTry, then SecondTry,
 * then HandFish on every later attempt. Lowering the pole while near bubbles calls
 * DundeeController2D.dundee.NextBubbles.
 */
using System.Collections.Generic;
using UnityEngine;

public class Event_Fish : NPC_Event
{
    [SerializeField]
    List<NPCMessage> FirstTry;
    [SerializeField]
    List<NPCMessage> SecondTry;
    [SerializeField]
    List<NPCMessage> DefaultFish;
    [SerializeField]
    List<NPCMessage> HandFish;

    /// <summary>
    /// Counts attempts made near bubbles during the quest; it stops rising at 2, where HandFish
    /// repeats.
    /// </summary>
    int currentTries;

    bool isAttempting; //Keeps track of the toggling
    /// <summary>
    /// With isAttempting false, this picks between raising the pole (true) and attempting (false).
    /// </summary>
    bool toggling; //This is a stupid hack
    bool poleEnabled;

    // Start is called before the first frame update
    void Start()
    {
        currentTries = 0;
        isAttempting = false;
        poleEnabled = false;
        toggling = true;
    }

    public override void DoEvent()
    {
        if (!isAttempting)
        {
            if (toggling)
            {
                toggling = false;
                ToggleFishingPole();
            }
            else
            {
                toggling = true;
                AttemptFish();
                isAttempting = true;
            }
        }
        else
        {
            ToggleFishingPole();
            isAttempting = false;
        }

        EndEvent();
    }

    private void AttemptFish()
    {
        if (!FishingPole_2D.fishingPole.nearBubbles)
        {
            GetComponent<NPC>().AddDialouge(DefaultFish);
            return;
        }

        if (QuestController.isStarted(QuestName.FishItOut))
        {
            if (currentTries == 0)
            {
                GetComponent<NPC>().AddDialouge(FirstTry);
                currentTries++;
            }
            else if (currentTries == 1)
            {
                GetComponent<NPC>().AddDialouge(SecondTry);
                currentTries++;
            }
            else
            {
                GetComponent<NPC>().AddDialouge(HandFish);
            }
        }
        else
        {
            GetComponent<NPC>().AddDialouge(DefaultFish);
        }
    }

    private void ToggleFishingPole()
    {
        if (!poleEnabled)
        {
            // The pole is the player's third child, so this index must match the player's
            // hierarchy.
            Player2D.player.transform.GetChild(2).gameObject.SetActive(true);
            poleEnabled = true;
        }
        else 
        {
            // nearBubbles is read before deactivation because FishingPole_2D clears it in
            // OnDisable.
            if(FishingPole_2D.fishingPole.nearBubbles)
            {
                DundeeController2D.dundee.NextBubbles();
            }
            Player2D.player.transform.GetChild(2).gameObject.SetActive(false); poleEnabled = false;
        }
    }
}
