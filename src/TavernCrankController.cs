/*
 * Shows the tavern crank instead of the normal one while the party contains TOOT, and the normal
 * one otherwise. The same check runs in OnEnable and Start, so re-enabling the object refreshes
 * the choice.
 */
using UnityEngine;

public class TavernCrankController : MonoBehaviour
{
    [SerializeField]
    private GameObject normalCrank;
    [SerializeField]
    private GameObject tavernCrank;
    private void OnEnable()
    {
        if (PartyManager.manager.ContainsMember(FriendlyEncounterActorInfo.CharacterID.TOOT))
        {
            normalCrank.SetActive(false);
            tavernCrank.SetActive(true);
        }
        else
        {
            normalCrank.SetActive(true);
            tavernCrank.SetActive(false);
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        if (PartyManager.manager.ContainsMember(FriendlyEncounterActorInfo.CharacterID.TOOT))
        {
            normalCrank.SetActive(false);
            tavernCrank.SetActive(true);
        }
        else
        {
            normalCrank.SetActive(true);
            tavernCrank.SetActive(false);
        }
    }
}
