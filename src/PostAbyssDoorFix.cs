/*
 * Clears the camera's scan line jitter once, then every frame forces party children 1 and 2
 * active, facing right and at the serialized local positions, overriding their following for as
 * long as this component runs.
 */
using UnityEngine;

public class PostAbyssDoorFix : MonoBehaviour
{

    [SerializeField]
    private Vector3 partyMemberAPos;

    [SerializeField]
    private Vector3 partyMemberBPos;

    void Start()
    {
        Camera.main.GetComponent<Kino.AnalogGlitch>().scanLineJitter = 0;
    }

    private void Update()
    {
        // Reapplied each frame rather than once, so follower updates cannot move these members.
        PartyManager.manager.transform.GetChild(1).gameObject.SetActive(true);
        PartyManager.manager.transform.GetChild(1).gameObject.GetComponent<PartyFollower>().SetCurrentDirection(PartyFollowData.Direction.RIGHT);
        PartyManager.manager.transform.GetChild(1).localPosition = partyMemberAPos;

        PartyManager.manager.transform.GetChild(2).gameObject.SetActive(true);
        PartyManager.manager.transform.GetChild(2).gameObject.GetComponent<PartyFollower>().SetCurrentDirection(PartyFollowData.Direction.RIGHT);
        PartyManager.manager.transform.GetChild(2).localPosition = partyMemberBPos;
    }

}
