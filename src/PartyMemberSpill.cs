/*
 * On start, sets the party's compliments to 0. A second later, it moves this object's children
 * that match the two saved party members into slots A and B.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PartyMemberSpill : MonoBehaviour
{
    [SerializeField]
    private Transform partyMemberA;
    [SerializeField]
    private Transform partyMemberB;

    // Use this for initialization
    void Start ()
    {
        PartyManager.manager.SetCompliments(0);
        StartCoroutine(LateStart(1));
    }

    private IEnumerator LateStart(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        // Each instance is created only to read its name and is destroyed right afterwards.
        int member1 = ZPlayerPrefs.GetInt("PartyMember1");
        GameObject partyMemberObject1 = PartyMemberDictionary.GetPartyMemberInstance((FriendlyEncounterActorInfo.CharacterID)member1);
        string partyMember1Name = partyMemberObject1.name;
        Destroy(partyMemberObject1);

        int member2 = ZPlayerPrefs.GetInt("PartyMember2");
        GameObject partyMemberObject2 = PartyMemberDictionary.GetPartyMemberInstance((FriendlyEncounterActorInfo.CharacterID)member2);
        string partyMember2Name = partyMemberObject2.name;
        Destroy(partyMemberObject2);

        // Compares names without regard to case and moves the first match under the slot, at its
        // local origin. The break ends the loop as soon as a child leaves this transform's child
        // list. With no match, nothing moves.
        foreach(Transform child in transform)
        {
            if(child.gameObject.name.ToLower() == partyMember1Name.ToLower())
            {
                child.transform.parent = partyMemberA;
                child.transform.localPosition = Vector3.zero;
                break;
            }
        }
        foreach (Transform child in transform)
        {
            if (child.gameObject.name.ToLower() == partyMember2Name.ToLower())
            {
                child.transform.parent = partyMemberB;
                child.transform.localPosition = Vector3.zero;
                break;
            }
        }
    }
}
