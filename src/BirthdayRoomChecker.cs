/*
 * Each time it is enabled with the saved BirthdaySurprise flag at 1, it hides the original NPC (if
 * assigned), shows the new NPC and activates the surprise trigger.
 */
using UnityEngine;


public class BirthdayRoomChecker : MonoBehaviour
{
    [SerializeField]
    GameObject surpriseTrigger;
    [SerializeField]
    GameObject originalNPC;
    [SerializeField]
    GameObject newNPC;

    private void OnEnable()
    {
        if (ZPlayerPrefs.GetInt("BirthdaySurprise") == 1)
        {
            if(originalNPC != null)
            {
                originalNPC.gameObject.SetActive(false);
            }
            newNPC.gameObject.SetActive(true);
            surpriseTrigger.gameObject.SetActive(true);
        }
    }
}
