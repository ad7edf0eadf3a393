/*
 * Editor tool that bulk-sets readSpeed on dialogue messages. Running in edit mode, each inspector
 * toggle fires its update on the next Update and then unticks itself. UpdateBuddy changes messages
 * flagged isBuddy and UpdateObjects those flagged isObject. Each runs two passes: first over the
 * objects listed in items, including their inventory-item dialogue, then over every loaded
 * GameObject, which covers decision, NPC and customizer dialogue but not inventory items.
 */
using UnityEngine;

[ExecuteInEditMode]
public class UpdateReadSpeeds : MonoBehaviour
{
    /// <summary>
    /// One-shot trigger: ticking it applies newBuddySpeed on the next Update, which then unticks
    /// it.
    /// </summary>
    [SerializeField]
    bool updateBuddySpeeds;
    [SerializeField]
    float newBuddySpeed;

    /// <summary>
    /// The same one-shot trigger for newObjectSpeed.
    /// </summary>
    [SerializeField]
    bool updateObjectSpeeds;
    [SerializeField]
    float newObjectSpeed;

    /// <summary>
    /// Handled like the other triggers; Update clears it after calling UpdateNPC.
    /// </summary>
    [SerializeField]
    bool updateNPCSpeeds;
    [SerializeField]
    float newNPCSpeed;

    /// <summary>
    /// Objects scanned in the first pass; every entry must be non-null, and only these have their
    /// Player2DInventoryItem dialogue updated.
    /// </summary>
    [SerializeField]
    GameObject[] items;

    /// <summary>
    /// Order matters when several toggles are set together: buddy runs before object, so a message
    /// flagged both ways ends with newObjectSpeed. E.g. 0.05 and 0.1 leave it at 0.1. Each flag is
    /// cleared only after its update returns, so an exception leaves it set and the update runs
    /// again on the next Update.
    /// </summary>
    private void Update()
    {
        if (updateBuddySpeeds)
        {
            UpdateBuddy();
            updateBuddySpeeds = false;
        }
        if (updateObjectSpeeds)
        {
            UpdateObjects();
            updateObjectSpeeds = false;
        }
        if (updateNPCSpeeds)
        {
            UpdateNPC();
            updateNPCSpeeds = false;
        }
    }

    void UpdateBuddy()
    {
        // FindObjectsOfTypeAll returns every loaded GameObject, including inactive ones and assets
        // such as prefabs, not only those in the open scene.
        Object[] allObjects = Resources.FindObjectsOfTypeAll(typeof(GameObject));
        foreach (GameObject g in items)
        {
            // Inventory items hold three message sources: examineDialouge, usableDialougeNoObject,
            // and the interactionDialouge of each Usable in usableDialouges.
            if (g.GetComponent<Player2DInventoryItem>() != null)
            {
                // NPCMessage has to be a reference type for these foreach assignments to compile,
                // so each write changes the stored message itself.
                foreach (NPCMessage message in g.GetComponent<Player2DInventoryItem>().examineDialouge)
                {
                    // Messages not flagged isBuddy keep their current speed.
                    if (message.isBuddy)
                    {
                        message.readSpeed = newBuddySpeed;
                    }
                }
                foreach (NPCMessage message in g.GetComponent<Player2DInventoryItem>().usableDialougeNoObject)
                {
                    if (message.isBuddy)
                    {
                        message.readSpeed = newBuddySpeed;
                    }
                }
                // Each Usable adds one more list, walked the same way.
                foreach (Usable u in g.GetComponent<Player2DInventoryItem>().usableDialouges)
                {
                    foreach (NPCMessage message in u.interactionDialouge)
                    {
                        if (message.isBuddy)
                        {
                            message.readSpeed = newBuddySpeed;
                        }
                    }
                }
            }
            // GetComponents returns every decision component on the object, and both branches,
            // choiceADialouge and choiceBDialouge, are updated.
            foreach (Event_PromptDecision decision in g.GetComponents<Event_PromptDecision>())
            {
                foreach (NPCMessage message in decision.choiceADialouge.dialogue)
                {
                    if (message.isBuddy)
                    {
                        message.readSpeed = newBuddySpeed;
                    }
                }
                foreach (NPCMessage message in decision.choiceBDialouge.dialogue)
                {
                    if (message.isBuddy)
                    {
                        message.readSpeed = newBuddySpeed;
                    }
                }
            }
            // Only the messages GetDialogue returns at this moment are reached.
            if (g.GetComponent<NPC>() != null)
            {
                NPC npc = g.GetComponent<NPC>();
                foreach (NPCMessage message in npc.GetDialogue())
                {
                    if (message.isBuddy)
                    {
                        message.readSpeed = newBuddySpeed;
                    }
                }
            }
            // Customizers hold three more sources: the dialougeList chains, the
            // specificItemInteraction usables and the defaultItemInteractions chains.
            if (g.GetComponent<NPCDialougeCustomizer>() != null)
            {
                NPCDialougeCustomizer customizer = g.GetComponent<NPCDialougeCustomizer>();
                foreach (NpcDialougeChain chain in customizer.dialougeList)
                {
                    foreach (NPCMessage message in chain.dialogue)
                    {
                        if (message.isBuddy)
                        {
                            message.readSpeed = newBuddySpeed;
                        }
                    }
                }
                foreach (Usable u in customizer.specificItemInteraction)
                {
                    foreach (NPCMessage message in u.interactionDialouge)
                    {
                        if (message.isBuddy)
                        {
                            message.readSpeed = newBuddySpeed;
                        }
                    }
                }
                foreach (NpcDialougeChain chain in customizer.defaultItemInteractions)
                {
                    foreach (NPCMessage message in chain.dialogue)
                    {
                        if (message.isBuddy)
                        {
                            message.readSpeed = newBuddySpeed;
                        }
                    }
                }
            }
        }

        // Second pass: repeats the decision, NPC and customizer updates for every loaded
        // GameObject. Objects also listed in items are written twice with the same value, so their
        // result does not change.
        foreach (GameObject g in allObjects)
        {
            foreach (Event_PromptDecision decision in g.GetComponents<Event_PromptDecision>())
            {
                foreach (NPCMessage message in decision.choiceADialouge.dialogue)
                {
                    if (message.isBuddy)
                    {
                        message.readSpeed = newBuddySpeed;
                    }
                }
                foreach (NPCMessage message in decision.choiceBDialouge.dialogue)
                {
                    if (message.isBuddy)
                    {
                        message.readSpeed = newBuddySpeed;
                    }
                }
            }
            // Same NPC update as in the first pass, now for any loaded object.
            if (g.GetComponent<NPC>() != null)
            {
                NPC npc = g.GetComponent<NPC>();
                foreach (NPCMessage message in npc.GetDialogue())
                {
                    if (message.isBuddy)
                    {
                        message.readSpeed = newBuddySpeed;
                    }
                }
            }
            // Same three customizer sources as in the first pass.
            if (g.GetComponent<NPCDialougeCustomizer>() != null)
            {
                NPCDialougeCustomizer customizer = g.GetComponent<NPCDialougeCustomizer>();
                foreach (NpcDialougeChain chain in customizer.dialougeList)
                {
                    foreach (NPCMessage message in chain.dialogue)
                    {
                        if (message.isBuddy)
                        {
                            message.readSpeed = newBuddySpeed;
                        }
                    }
                }
                foreach (Usable u in customizer.specificItemInteraction)
                {
                    foreach (NPCMessage message in u.interactionDialouge)
                    {
                        if (message.isBuddy)
                        {
                            message.readSpeed = newBuddySpeed;
                        }
                    }
                }
                foreach (NpcDialougeChain chain in customizer.defaultItemInteractions)
                {
                    foreach (NPCMessage message in chain.dialogue)
                    {
                        if (message.isBuddy)
                        {
                            message.readSpeed = newBuddySpeed;
                        }
                    }
                }
            }
        }

        // Console confirmation of the value applied.
        print("UPDATED BUDDY'S READ SPEED TO: " + newBuddySpeed);
    }

    /// <summary>
    /// Mirrors UpdateBuddy step for step, but selects messages flagged isObject and writes
    /// newObjectSpeed.
    /// </summary>
    void UpdateObjects()
    {
        // The same search as in UpdateBuddy, taken fresh on each run, so objects loaded since the
        // last run are included.
        Object[] allObjects = Resources.FindObjectsOfTypeAll(typeof(GameObject));
        foreach (GameObject g in items)
        {
            // First pass over items, the only place inventory-item dialogue is reached.
            if (g.GetComponent<Player2DInventoryItem>() != null)
            {
                foreach (NPCMessage message in g.GetComponent<Player2DInventoryItem>().examineDialouge)
                {
                    // Messages without isObject are left alone, so buddy speeds survive unless a
                    // message carries both flags.
                    if (message.isObject)
                    {
                        message.readSpeed = newObjectSpeed;
                    }
                }
                foreach (NPCMessage message in g.GetComponent<Player2DInventoryItem>().usableDialougeNoObject)
                {
                    if (message.isObject)
                    {
                        message.readSpeed = newObjectSpeed;
                    }
                }
                foreach (Usable u in g.GetComponent<Player2DInventoryItem>().usableDialouges)
                {
                    foreach (NPCMessage message in u.interactionDialouge)
                    {
                        if (message.isObject)
                        {
                            message.readSpeed = newObjectSpeed;
                        }
                    }
                }
            }
            // Both decision branches of every decision component, as in UpdateBuddy.
            foreach (Event_PromptDecision decision in g.GetComponents<Event_PromptDecision>())
            {
                foreach (NPCMessage message in decision.choiceADialouge.dialogue)
                {
                    if (message.isObject)
                    {
                        message.readSpeed = newObjectSpeed;
                    }
                }
                foreach (NPCMessage message in decision.choiceBDialouge.dialogue)
                {
                    if (message.isObject)
                    {
                        message.readSpeed = newObjectSpeed;
                    }
                }
            }
            // Only the NPC's current message list.
            if (g.GetComponent<NPC>() != null)
            {
                NPC npc = g.GetComponent<NPC>();
                foreach (NPCMessage message in npc.GetDialogue())
                {
                    if (message.isObject)
                    {
                        message.readSpeed = newObjectSpeed;
                    }
                }
            }
            // The customizer's chains, item-specific usables and default item chains.
            if (g.GetComponent<NPCDialougeCustomizer>() != null)
            {
                NPCDialougeCustomizer customizer = g.GetComponent<NPCDialougeCustomizer>();
                foreach (NpcDialougeChain chain in customizer.dialougeList)
                {
                    foreach (NPCMessage message in chain.dialogue)
                    {
                        if (message.isObject)
                        {
                            message.readSpeed = newObjectSpeed;
                        }
                    }
                }
                foreach (Usable u in customizer.specificItemInteraction)
                {
                    foreach (NPCMessage message in u.interactionDialouge)
                    {
                        if (message.isObject)
                        {
                            message.readSpeed = newObjectSpeed;
                        }
                    }
                }
                foreach (NpcDialougeChain chain in customizer.defaultItemInteractions)
                {
                    foreach (NPCMessage message in chain.dialogue)
                    {
                        if (message.isObject)
                        {
                            message.readSpeed = newObjectSpeed;
                        }
                    }
                }
            }
        }

        // Second pass over all loaded GameObjects, again without inventory-item dialogue.
        foreach (GameObject g in allObjects)
        {
            foreach (Event_PromptDecision decision in g.GetComponents<Event_PromptDecision>())
            {
                foreach (NPCMessage message in decision.choiceADialouge.dialogue)
                {
                    if (message.isObject)
                    {
                        message.readSpeed = newObjectSpeed;
                    }
                }
                foreach (NPCMessage message in decision.choiceBDialouge.dialogue)
                {
                    if (message.isObject)
                    {
                        message.readSpeed = newObjectSpeed;
                    }
                }
            }
            // NPC dialogue of any loaded object.
            if (g.GetComponent<NPC>() != null)
            {
                NPC npc = g.GetComponent<NPC>();
                foreach (NPCMessage message in npc.GetDialogue())
                {
                    if (message.isObject)
                    {
                        message.readSpeed = newObjectSpeed;
                    }
                }
            }
            // Same customizer sources as in the first pass.
            if (g.GetComponent<NPCDialougeCustomizer>() != null)
            {
                NPCDialougeCustomizer customizer = g.GetComponent<NPCDialougeCustomizer>();
                foreach (NpcDialougeChain chain in customizer.dialougeList)
                {
                    foreach (NPCMessage message in chain.dialogue)
                    {
                        if (message.isObject)
                        {
                            message.readSpeed = newObjectSpeed;
                        }
                    }
                }
                foreach (Usable u in customizer.specificItemInteraction)
                {
                    foreach (NPCMessage message in u.interactionDialouge)
                    {
                        if (message.isObject)
                        {
                            message.readSpeed = newObjectSpeed;
                        }
                    }
                }
                foreach (NpcDialougeChain chain in customizer.defaultItemInteractions)
                {
                    foreach (NPCMessage message in chain.dialogue)
                    {
                        if (message.isObject)
                        {
                            message.readSpeed = newObjectSpeed;
                        }
                    }
                }
            }
        }

        // Console confirmation of the object speed applied.
        print("UPDATED DEFAULT OBJECT READ SPEED TO: " + newObjectSpeed);
    }

    void UpdateNPC()
    {
    }
}
