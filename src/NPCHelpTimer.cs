/*
 * Gives each direct child NPC its own countdown, which pauses while that NPC is initiated; when a
 * countdown runs out it calls InitiateDialouge on that NPC and draws a new delay.
 */
using System.Collections.Generic;
using UnityEngine;

public class NPCHelpTimer : MonoBehaviour {

    private List<NPC> npcs;
    private Dictionary<NPC, float> helpTimers;

    private void OnEnable()
    {
        npcs = new List<NPC>();
        helpTimers = new Dictionary<NPC, float>();

        foreach (Transform t in transform)
        {
            if (t.GetComponent<NPC>() != null)
            {
                npcs.Add(t.GetComponent<NPC>());
                helpTimers.Add(t.GetComponent<NPC>(), GetRandomTime());
            }
        }
    }

    private void Update()
    {
        foreach (NPC npc in npcs)
        {
            if (!npc.initiated)
            {
                helpTimers[npc] -= Time.deltaTime;
            }

            if (helpTimers[npc] <= 0)
            {
                helpTimers[npc] = GetRandomTime();
                npc.InitiateDialouge(false, true);
            }
        }
    }

    private float GetRandomTime()
    {
        // Float Range includes both ends, so each wait is between 2.5 and 8.75 seconds.
        return Random.Range(2.5f, 8.75f);
    }
}
