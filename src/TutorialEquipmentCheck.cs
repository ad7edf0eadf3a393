/*
 * Half a second after start, shows either the no-items or the has-items trigger, depending on
 * whether party equipment is null or empty, and sets that trigger's NPC as gronchoFight's
 * postFightNPC.
 */
using UnityEngine;

public class TutorialEquipmentCheck : MonoBehaviour
{
    [SerializeField]
    private GameObject hasItemsTrigger;
    [SerializeField]
    private GameObject noItemsTrigger;
    [SerializeField]
    private EncounterInitiator gronchoFight;
	// Use this for initialization
	void Start ()
    {
        // Invoke finds Check by its name, so renaming the method means changing this string too.
        Invoke("Check", 0.5f);
	}
	
	void Check ()
    {
        if(PartyManager.GetPartyEquipment(false) == null || PartyManager.GetPartyEquipment(false).Count == 0)
        {
            noItemsTrigger.SetActive(true);
            gronchoFight.postFightNPC = noItemsTrigger.GetComponent<NPC>();
        }
        else
        {
            hasItemsTrigger.SetActive(true);
            gronchoFight.postFightNPC = hasItemsTrigger.GetComponent<NPC>();
        }
	}
}
