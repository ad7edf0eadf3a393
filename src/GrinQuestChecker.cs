using UnityEngine;

/// <summary>
/// Enables exactly one of three objects depending on the quest outcome.
/// </summary>
public class GrinQuestChecker : MonoBehaviour
{
    [SerializeField] private Transform completedQuestGrin;
    [SerializeField] private Transform skippedQuestGrin;
    [SerializeField] private Transform stolenOatsGrin;

    void Start()
    {
        // The value is written just before it is read, so the first branch is always taken.
        ZPlayerPrefs.SetInt("NervousLover", 2);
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
