/*
 * Sets up the breakfast sprite on Start. Unless this is the sword variant, it writes the buddy's
 * name, upper-cased, into the fourth line of the parent's first customized dialogue. The sprite is
 * tinted from possibleColors using the saved player colour when breakfast has never been taken, or
 * always for the sword. Otherwise it is hidden if "TookBreakfast" is 1 and shown white for any
 * other value.
 */
using UnityEngine;

public class Event_Breakfast : NPC_Event
{
    [SerializeField] private Color[] possibleColors;

    [SerializeField] private bool isSword = false;

    // Use this for initialization
    void Start()
    {
        // Set the message to include the name of your buddy
        if (isSword == false)
        {
            // dialougeList[0] must hold at least four dialogue entries, because index 3 is
            // overwritten.
            transform.parent.GetComponent<NPCDialougeCustomizer>().dialougeList[0].dialogue[3].text =
                ZPlayerPrefs.GetString("Buddy_Name").ToUpper() + "'S BREAKFAST added to inventory";
        }

        if (ZPlayerPrefs.HasKey("TookBreakfast") == false || isSword == true)
        {
            // Defaults to red
            int colorIndex = 0;

            GetComponent<SpriteRenderer>().enabled = true;

            // Colour names map to indices 0–6; for example, "green" gives 2. Unknown names fall
            // back to 0. possibleColors needs seven entries for "pink" to work.
            switch (ZPlayerPrefs.GetString("Player_Color"))
            {
                case "red":
                    colorIndex = 0;
                    break;
                case "blue":
                    colorIndex = 1;
                    break;
                case "green":
                    colorIndex = 2;
                    break;
                case "yellow":
                    colorIndex = 3;
                    break;
                case "orange":
                    colorIndex = 4;
                    break;
                case "purple":
                    colorIndex = 5;
                    break;
                case "pink":
                    colorIndex = 6;
                    break;
                default:
                    colorIndex = 0;
                    break;
            }

            GetComponent<SpriteRenderer>().color = possibleColors[colorIndex];
        }
        else
        {
            // Reached only when the key exists and this is not the sword.
            if (ZPlayerPrefs.GetInt("TookBreakfast") == 1)
            {
                GetComponent<SpriteRenderer>().enabled = false;
            }
            else
            {
                GetComponent<SpriteRenderer>().enabled = true;
                GetComponent<SpriteRenderer>().color = Color.white;
            }

        }

    }
}
