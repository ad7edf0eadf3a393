/*
 * Tracks how many eye babies have been returned to Isla, capped at 4 and saved under
 * IslaBabyCount. Start restores the count and shows one eye child under eyeParent per baby.
 * AddBaby, called from EyeBabyController.Escape, raises the count, queues dialogue on this
 * object's NPC and starts it. At 4 babies the Isla interpolaters are enabled and Isla's dialogue
 * switches to entry 2. Portrait animation names follow the count, with counts 3 and 4 sharing one
 * set.
 */
using System.Collections.Generic;
using UnityEngine;

public class IslaProgressManager : MonoBehaviour
{
    /// <summary>
    /// Holds the most recently awakened instance; other scripts reach it from Start onward.
    /// </summary>
    public static IslaProgressManager manager;
    [SerializeField]
    private GameObject Isla;

    [SerializeField]
    private Transform eyeParent;

    private int currentBabyCount;

    [SerializeField]
    private List<NPCMessage> lastBabyDialouge;

    [SerializeField]
    private List<CharacterSpriteInterpolater> islaInterpolaters;
    [SerializeField]
    private List<NPCMessage> resetSpeedDialogue;

    private void Awake()
    {
        manager = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        if (ZPlayerPrefs.HasKey("IslaBabyCount"))
        {
            currentBabyCount = ZPlayerPrefs.GetInt("IslaBabyCount");

            // Clamped so the loop never asks for more than four children; eyeParent needs at least
            // as many children as the count.
            if(currentBabyCount>4)
            {
                currentBabyCount = 4;
            }

            for(int i = 0; i<currentBabyCount; i++)
            {
                eyeParent.GetChild(i).gameObject.SetActive(true);
            }

            if(currentBabyCount >= 4)
            {
                foreach (CharacterSpriteInterpolater interpolater in islaInterpolaters)
                {
                    interpolater.enabled = true;
                }
            }


            // The switch to dialogue 2 is skipped once IslaReady is 1.
            if (currentBabyCount >= 4 && ZPlayerPrefs.GetInt("IslaReady") != 1)
            {
                Isla.gameObject.GetComponent<NPCDialougeCustomizer>().UpdateCurrentDialouge(2);
            }
        }
        else
        {
            currentBabyCount = 0;
        }

        UpdateIslaPortraits();
    }


    public void PlayDialouge(List<NPCMessage> dialouge)
    {
        // Every dialogue started through here also sets the player's speed to 1.75.
        Player2_5D.player.SetSpeed(1.75f);
        GetComponent<NPC>().ReplaceDialouge(dialouge);
    }
    private void UpdateIslaPortraits()
    {
        if (currentBabyCount < 3)
        {
            foreach (NPCMessage message in Isla.gameObject.GetComponent<NPCDialougeCustomizer>().dialougeList[1].dialogue)
            {
                // With two babies, for example, the names become isla_talk_2 and isla_idle_2.
                message.portraitTalkAnimation = "isla_talk_" + currentBabyCount;
                message.portraitIdleAnimation = "isla_idle_" + currentBabyCount;
            }
        }
        else
        {
            foreach (NPCMessage message in Isla.gameObject.GetComponent<NPCDialougeCustomizer>().dialougeList[1].dialogue)
            {
                message.portraitTalkAnimation = "isla_talk_3";
                message.portraitIdleAnimation = "isla_idle_3";
            }
        }
    }

    public void AddBaby()
    {
        currentBabyCount++;

        if(currentBabyCount > 4)
        {
            currentBabyCount = 4;
        }

        for (int i = 0; i < currentBabyCount; i++)
        {
            eyeParent.GetChild(i).gameObject.SetActive(true);
        }

        ZPlayerPrefs.SetInt("IslaBabyCount", currentBabyCount);

        if(currentBabyCount >= 4)
        {
            foreach(CharacterSpriteInterpolater interpolater in islaInterpolaters)
            {
                interpolater.enabled = true;
            }

            GetComponent<NPC>().AddDialouge(lastBabyDialouge);
            Isla.gameObject.GetComponent<NPCDialougeCustomizer>().UpdateCurrentDialouge(2);
        }
        
        // Added on every rescue; on the fourth rescue it is added after lastBabyDialouge.
        GetComponent<NPC>().AddDialouge(resetSpeedDialogue);

        GetComponent<NPC>().InitiateDialouge(false, true);
        UpdateIslaPortraits();
    }
}
