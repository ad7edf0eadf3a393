/*
 * Adds season-specific lines to an object's NPC dialogue a quarter second after it starts. The
 * lines come from the localization table for static interactions, under the NPC's localization
 * key. The saved "Player_Season" picks which indices are added: 1–2 for spring, 3–4 for summer,
 * 5–6 for fall or autumn, and 7–9 for winter. After that, every dialogue message, including ones
 * already present, is marked as an object message.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Bedroom_Window : MonoBehaviour
{
	// Use this for initialization
	void Start ()
    {
        // The wait lets the Start calls of other components, which all run before the first frame,
        // finish before this reads the NPC.
        StartCoroutine(LateStart(.25f));
    }

    IEnumerator LateStart(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);

        List<string> strings = LocalizationManager.GetTextList(
            LocalizationManager.sceneOffset + LocalizationManager.LocTable.StaticInteractions,
            "Static Interactions",
            GetComponent<NPC>().localizationKey);

        // A null list adds no lines, but the loop below still flags any messages already present.
        if (strings != null)
        {
            // Comparisons are exact and case-sensitive, so a value with different casing matches
            // no branch and adds nothing.
            if (ZPlayerPrefs.GetString("Player_Season").Equals("spring") == true)
            {
                GetComponent<NPC>().AddElement(strings[1], "default", .025f);
                GetComponent<NPC>().AddElement(strings[2], "default", .025f);
            }

            else if (ZPlayerPrefs.GetString("Player_Season").Equals("summer") == true)
            {
                GetComponent<NPC>().AddElement(strings[3], "default", .025f);
                GetComponent<NPC>().AddElement(strings[4], "default", .025f);
            }

            else if (ZPlayerPrefs.GetString("Player_Season").Equals("fall") == true ||
                ZPlayerPrefs.GetString("Player_Season").Equals("autumn") == true)
            {
                GetComponent<NPC>().AddElement(strings[5], "default", .025f);
                GetComponent<NPC>().AddElement(strings[6], "default", .025f);
            }

            else if (ZPlayerPrefs.GetString("Player_Season").Equals("winter") == true)
            {
                // The winter branch needs at least ten entries, up to index 9. Index 0 is never
                // read here.
                GetComponent<NPC>().AddElement(strings[7], "default", .025f);
                GetComponent<NPC>().AddElement(strings[8], "default", .025f);
                GetComponent<NPC>().AddElement(strings[9], "default", .025f);
            }
        }

        foreach (NPCMessage p in GetComponent<NPC>().GetDialogue())
        {
            p.isObject = true;
        }

    }
}
