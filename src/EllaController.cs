/*
 * On start, rewrites four lines in the first dialogue list of this object's NPCDialougeCustomizer,
 * chosen by which saved body-part flag is set.
 */
using UnityEngine;

public class EllaController : MonoBehaviour
{
	// Use this for initialization
	void Start ()
    {
        // usedTeeth is checked before usedEyes, so if both are 1 only this branch runs. Entries 2,
        // 3, 15 and 20 must exist in the dialogue.
        if (ZPlayerPrefs.GetInt("usedTeeth") == 1)
        {
            GetComponent<NPCDialougeCustomizer>().dialougeList[0].dialogue[2].text = "I can see it in your eyes. Your beautiful eyes.";
            GetComponent<NPCDialougeCustomizer>().dialougeList[0].dialogue[3].text = "Your teeth on the other hand seem to be missing.";
            GetComponent<NPCDialougeCustomizer>().dialougeList[0].dialogue[15].text = "Wow, your eyes really are quite stunning. May I touch them?";
            GetComponent<NPCDialougeCustomizer>().dialougeList[0].dialogue[20].text = "Thank you and your magnificent eyes, stranger.";
        }
        else if (ZPlayerPrefs.GetInt("usedEyes") == 1)
        {
            GetComponent<NPCDialougeCustomizer>().dialougeList[0].dialogue[2].text = "I can see it in your teeth. Your beautiful teeth.";
            GetComponent<NPCDialougeCustomizer>().dialougeList[0].dialogue[3].text = "Your eyes on the other hand seem to be missing.";
            GetComponent<NPCDialougeCustomizer>().dialougeList[0].dialogue[15].text = "Wow, your teeth really are quite stunning. May I touch them?";
            GetComponent<NPCDialougeCustomizer>().dialougeList[0].dialogue[20].text = "Thank you and your magnificent teeth, stranger.";
        }
        else
        {
            // With neither flag set, the eye lines match the usedTeeth branch. Only entry 3
            // differs: it praises the teeth instead of calling them missing.
            GetComponent<NPCDialougeCustomizer>().dialougeList[0].dialogue[2].text = "I can see it in your eyes. Your beautiful eyes.";
            GetComponent<NPCDialougeCustomizer>().dialougeList[0].dialogue[3].text = "Your teeth are quite charming too.";
            GetComponent<NPCDialougeCustomizer>().dialougeList[0].dialogue[15].text = "Wow, your eyes really are quite stunning. May I touch them?";
            GetComponent<NPCDialougeCustomizer>().dialougeList[0].dialogue[20].text = "Thank you and your magnificent eyes, stranger.";
        }
    }
}
