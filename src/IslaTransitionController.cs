/*
 * Runs Isla's arrival sequence when ZPlayerPrefs holds 1 under IslaTransition. Start detaches the
 * player's camera to Isla's camera position, hides the player's first two children and party
 * members 1 and 2, and hides Isla's body, arms and eyes. Update then waits until the world loader
 * is absent or its NPC has not initiated dialogue. It restores the hidden objects and the camera,
 * plays the arrival animation, places the party and starts dialogue 4. On that same frame, flag or
 * not, it sets the three health interpolaters from saved party health, then stops running.
 */
using UnityEngine;
using UnityEngine.UI;

public class IslaTransitionController : MonoBehaviour
{
    [SerializeField]
    private Transform islaCam;

    [SerializeField]
    private Transform islaBody;
    [SerializeField]
    private Transform islaArms;
    [SerializeField]
    private Transform islaEyes;

    [SerializeField]
    private Transform traversalIsla;
    [SerializeField]
    private Transform IslaMasks;

    [SerializeField]
    private Vector3 targetPlayerPosition;

    [SerializeField]
    private Vector3 partyMemberAPosition;
    [SerializeField]
    private Vector3 partyMemberBPosition;

    [SerializeField]
    private CharacterSpriteInterpolater friendo;
    [SerializeField]
    private CharacterSpriteInterpolater memberA;
    [SerializeField]
    private CharacterSpriteInterpolater memberB;

    private bool completed;

    private void Update()
    {
        // Proceeds when there is no world loader, or when the loader's NPC has not initiated
        // dialogue. This waits out any dialogue the loader is running.
        if((completed == false && WorldLoader_2_5.worldLoader == null ) || (completed == false && WorldLoader_2_5.worldLoader.GetComponent<NPC>().initiated == false))
        {
            if (ZPlayerPrefs.GetInt("IslaTransition") == 1)
            {
                PartyManager.manager.gameObject.SetActive(false);

                Player2_5D.player.transform.GetChild(0).gameObject.SetActive(true);
                Player2_5D.player.transform.GetChild(1).gameObject.SetActive(true);
                PartyManager.manager.transform.GetChild(1).gameObject.SetActive(true);
                PartyManager.manager.transform.GetChild(2).gameObject.SetActive(true);

                // Puts the camera that Start detached back under the player at child index 3, the
                // index Start took it from, and re-enables its follower.
                PartyCameraFollower.playerCam.gameObject.transform.parent = Player2_5D.player.transform;
                PartyCameraFollower.playerCam.gameObject.transform.SetSiblingIndex(3);
                PartyCameraFollower.playerCam.GetComponent<PartyCameraFollower>().enabled = true;



                IslaMasks.gameObject.SetActive(true);

                GetComponent<Animator>().SetTrigger("isla_arrive");

                traversalIsla.gameObject.SetActive(true);

                islaCam.gameObject.SetActive(true);


                islaBody.gameObject.SetActive(false);
                islaArms.gameObject.SetActive(false);
                islaEyes.gameObject.SetActive(false);
                // Child 0 is placed by local position here, whereas Start placed it at friendo's
                // world position.
                PartyManager.manager.transform.GetChild(0).transform.localPosition = targetPlayerPosition;
                PartyManager.manager.transform.GetChild(1).transform.localPosition = partyMemberAPosition;
                PartyManager.manager.transform.GetChild(2).transform.localPosition = partyMemberBPosition;

                GetComponent<NPCDialougeCustomizer>().UpdateCurrentDialouge(4);
                GetComponent<NPC>().InitiateDialouge(false, true);

                // Saved after repositioning, so the stored locations are the ones just set.
                PartyManager.manager.SavePartyMemberLocations();
            }

            //also do some health changes

            friendo.Setup();
            friendo.SetStartInterpolation(1);
            // The interpolation is saved health over max health, and the float cast avoids integer
            // division. For example, 30 of 60 gives 0.5.
            friendo.SetInterpolation((float)ZPlayerPrefs.GetInt("PartyMemberHealth_0") / PartyManager.manager.transform.GetChild(0).GetComponent<PartyMember>().GetMaxHealth());
            friendo.UpdateSprite();

            // Slots 1 and 2 are updated only when they hold a PartyMember, whereas slot 0 is read
            // without a check.
            if(PartyManager.manager.transform.GetChild(1).GetComponent<PartyMember>() != null)
            {
                memberA.Setup();
                memberA.SetStartInterpolation(1);
                memberA.SetInterpolation((float)ZPlayerPrefs.GetInt("PartyMemberHealth_1") / PartyManager.manager.transform.GetChild(1).GetComponent<PartyMember>().GetMaxHealth());
                memberA.UpdateSprite();
            }
            if (PartyManager.manager.transform.GetChild(2).GetComponent<PartyMember>() != null)
            {
                memberB.Setup();
                memberB.SetStartInterpolation(1);
                memberB.SetInterpolation((float)ZPlayerPrefs.GetInt("PartyMemberHealth_2") / PartyManager.manager.transform.GetChild(2).GetComponent<PartyMember>().GetMaxHealth());
                memberB.UpdateSprite();
            }

            // Set whether or not the flag is on, so the health sync runs exactly once.
            completed = true;
        }
    }
    private void Start()
    {
        if(ZPlayerPrefs.GetInt("IslaTransition") == 1)
        {
            // Child 3 is the camera carrying PartyCameraFollower. It is moved to Isla's camera,
            // its following is stopped, and it is detached until Update re-parents it.
            Player2_5D.player.transform.GetChild(3).transform.position = islaCam.transform.position;
            Player2_5D.player.transform.GetChild(3).GetComponent<PartyCameraFollower>().enabled = false;
            Player2_5D.player.transform.GetChild(3).transform.parent = null;


            Player2_5D.player.transform.GetChild(0).gameObject.SetActive(false);
            Player2_5D.player.transform.GetChild(1).gameObject.SetActive(false);
            PartyManager.manager.transform.GetChild(1).gameObject.SetActive(false);
            PartyManager.manager.transform.GetChild(2).gameObject.SetActive(false);
            PartyManager.manager.transform.GetChild(0).transform.position = friendo.transform.position;
            PartyManager.manager.transform.GetChild(1).transform.localPosition = partyMemberAPosition;
            PartyManager.manager.transform.GetChild(2).transform.localPosition = partyMemberBPosition;

            islaBody.gameObject.SetActive(false);
            islaArms.gameObject.SetActive(false);
            islaEyes.gameObject.SetActive(false);
        }

        
    }
}
