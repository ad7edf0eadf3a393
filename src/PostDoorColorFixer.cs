/*
 * On start, reloads the player's health and pauses the music when the saved fight flag is 1; on
 * each enable, ends every listed door NPC's dialogue and resets the camera background 0.15 seconds
 * later.
 */
using UnityEngine;

public class PostDoorColorFixer : MonoBehaviour
{

    [SerializeField]
    private NPC[] doorNPCs;

    // Use this for initialization
    void Start()
    {
        Player2_5D.player.GetComponent<PartyMember>().LoadHealth();

        if(ZPlayerPrefs.GetInt("SnoodlewonkerFight2") == 1)
        {
            MusicController.controller.GetComponent<AudioSource>().Pause();
        }
    }

    private void OnEnable()
    {
        // Invoke looks the method up by name, so this string must match FixCamera.
        this.Invoke("FixCamera", .15f);
        if (doorNPCs != null)
        {
            foreach (NPC npc in doorNPCs)
            {
                npc.EndDialogue();
            }
        }
    }

    void FixCamera()
    {
        Camera.main.backgroundColor = EnvironmentSpriteFactory.GetCameraColor();
    }
}
