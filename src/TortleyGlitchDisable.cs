/*
 * Ends a glitch sequence as an NPC event. While its NPC's dialogue runs, the listed shakers shake
 * harder as the message index grows, stopping six messages before the end. DoEvent calls
 * UndoGlitch, which restores party colors, positions, UI, camera settings and the colored world,
 * then ends the event.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TortleyGlitchDisable : NPC_Event
{

    private bool glitching = true;

    [SerializeField]
    private List<ObjectShaker> glitchShakers;

    [SerializeField]
    private GameObject blackSpook, coloredWorld, blackWhiteWorld;

    [SerializeField]
    private Vector3 playerReturnPos, partyMemberAPos, partyMemberBPos, companionPos;

    public override void DoEvent()
    {
        UndoGlitch();
        EndEvent();
    }

    private void Update()
    {
        if(this.GetComponent<NPC>().initiated)
        {
            // Example: with 30 messages, indexes below 24 shake; at index 12, shakeVal is 0.4 and
            // intensity 0.06.
            if(this.GetComponent<NPC>().GetCurrentIndex() < (this.GetComponent<NPC>().GetDialogue().Count - 6))
            {
                glitching = true;
                float shakeVal = (float)this.GetComponent<NPC>().GetCurrentIndex() / this.GetComponent<NPC>().GetDialogue().Count;

                foreach(ObjectShaker shaker in glitchShakers)
                {
                    shaker.InitiateShake(Mathf.Lerp(0, .15f, shakeVal), true);
                }
            }
        }
    }


    void UndoGlitch()
    {
        // Restores by party child index, so the saved list must not be longer than the party; the
        // child named Friendo keeps its interpolater on its own child 1.
        if(TortleyGlitchNPC.originalColors != null)
        {
            for(int i = 0; i < TortleyGlitchNPC.originalColors.Count; i++)
            {
                if(PartyManager.manager.transform.GetChild(i).gameObject.name == "Friendo")
                {
                    PartyManager.manager.transform.GetChild(i).GetChild(1).GetComponent<CharacterSpriteInterpolater>().SetInterpolation(TortleyGlitchNPC.originalColors[i]);
                }
                else
                {
                    PartyManager.manager.transform.GetChild(i).GetComponent<CharacterSpriteInterpolater>().SetInterpolation(TortleyGlitchNPC.originalColors[i]);
                }              
            }
        }
      

        Player2_5D.player.interactEnabled = true;
        PartyManager.EnableUI();
        Player2_5D.player.transform.localPosition = playerReturnPos;

        // Every party child is activated first, then members 1 and 2 and the companion are placed.
        foreach(Transform partyMember in PartyManager.manager.transform)
        {
            partyMember.gameObject.SetActive(true);
        }

        PartyManager.manager.transform.GetChild(1).transform.localPosition = partyMemberAPos;
        PartyManager.manager.transform.GetChild(2).transform.localPosition = partyMemberBPos;

        CompanionFollower.follower.transform.localPosition = companionPos;

        Camera.main.GetComponent<Kino.AnalogGlitch>().scanLineJitter = 0;
        Camera.main.GetComponent<Kino.AnalogGlitch>().colorDrift = 0;

        blackSpook.gameObject.SetActive(false);
        coloredWorld.gameObject.SetActive(true);
        blackWhiteWorld.gameObject.SetActive(false);

        Camera.main.backgroundColor = EnvironmentSpriteFactory.GetCameraColor();
        // Returns the camera to perspective with a 45 degree field of view.
        Camera.main.orthographic = false;
        Camera.main.fieldOfView = 45;
        Camera.main.nearClipPlane = 0.3f;

        EnvironmentFader.fader.GetComponent<BoxCollider>().enabled = true;

        // FindObjectsOfType returns only active objects, so inactive updaters keep
        // black-and-white.
        foreach(SpriteColorUpdater updater in GameObject.FindObjectsOfType<SpriteColorUpdater>())
        {
            updater.DisableBlackWhite();
        }
        
        Player2_5D.player.FreezePlayer();
    }
}
