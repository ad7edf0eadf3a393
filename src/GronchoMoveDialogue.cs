/*
 * At start, rewrites two lines of this object's narrator dialogue so that they describe the move
 * that matches the saved Player_MoveType.
 */
using UnityEngine;

public class GronchoMoveDialogue : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        string moveType = ZPlayerPrefs.GetString("Player_MoveType");

        // An empty move type and any unrecognised value both get the warrior text, so only paladin
        // and mage change the wording.
        if(moveType == string.Empty || moveType == "warrior")
        {
          // Every branch writes dialogue entries 4 and 5 of the chain in event 1, so those
          // positions in the configured events must stay where they are for the right lines to
          // change.
          GetComponent<EncounterNarratorEvents>().GetEvents()[1].chain.dialogue[4].text = "I thought LOVE TAP would fit you since you're full of untamed power.";
          GetComponent<EncounterNarratorEvents>().GetEvents()[1].chain.dialogue[5].text = "It's a powerful attack that will surely break the bones of any friends we are trying to make!";
        } else if (moveType == "paladin")
        {
          GetComponent<EncounterNarratorEvents>().GetEvents()[1].chain.dialogue[4].text = "I thought HAPPY THOUGHTS would fit you since you carry a warm heart.";
          GetComponent<EncounterNarratorEvents>().GetEvents()[1].chain.dialogue[5].text = "It's a healing ability that will make sure your entire team stays happy in battle!";
        } else if (moveType == "mage")
        {
          GetComponent<EncounterNarratorEvents>().GetEvents()[1].chain.dialogue[4].text = "I thought FRIENDSHIP FLURRY would fit you since you're smart and calculated.";
          GetComponent<EncounterNarratorEvents>().GetEvents()[1].chain.dialogue[5].text = "It allows you to deal fast damage and apply an existential crisis to your foes!";
        } else {
          GetComponent<EncounterNarratorEvents>().GetEvents()[1].chain.dialogue[4].text = "I thought LOVE TAP would fit you since you're full of untamed power.";
          GetComponent<EncounterNarratorEvents>().GetEvents()[1].chain.dialogue[5].text = "It's a powerful attack that will surely break the bones of any friends we are trying to make!";
        }
    }
}
