/*
 * At start, shows one of three Grin objects based on the saved NervousLover value and whether the
 * party has Oats, with the first condition that holds taking effect.
 */
using UnityEngine;

public class GrinQuestChecker : MonoBehaviour
{
    [SerializeField] private Transform completedQuestGrin;
    [SerializeField] private Transform skippedQuestGrin;
    [SerializeField] private Transform stolenOatsGrin;

    void Start()
    {
        // The saved quest outcome: 2 is the completed quest.
        if(ZPlayerPrefs.GetInt("NervousLover") == 2)
        {
            completedQuestGrin.gameObject.SetActive(true);
        }
        else if(PartyManager.ContainsEquipment(EquipmentManager.EquipmentList.Oats, false))
        {
            stolenOatsGrin.gameObject.SetActive(true);
        }
        else
        {
            skippedQuestGrin.gameObject.SetActive(true);
        }
    }
}
