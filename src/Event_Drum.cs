/*
 * Drum NPC event: each hit plays a one-shot sound, spawns a note above the drum and adds to a hit
 * count shared by all drums.
 */
using UnityEngine;

public class Event_Drum : NPC_Event {

    [SerializeField]
    private GameObject musicalNote;

    [SerializeField]
    private AudioClip drumSound;

    private static int DRUM_COUNT = 0;

    public override void DoEvent()
    {
        Hit();
        EndEvent();
    }

    public void Hit()
    {
        
        GetComponent<AudioSource>().PlayOneShot(drumSound);

        GameObject newNote = Instantiate(musicalNote, transform);
        newNote.transform.localPosition = new Vector3(0, 1.15f, 1);

        DRUM_COUNT++;

        // This fires only on the twentieth hit across all drums, because the static count is never
        // reset here.
        if(DRUM_COUNT == 20)
        {
            SteamAchievementUnlock.UnlockAchievement(SteamAchievementUnlock.Achievement.YOURE_SO_TALENTED);
        }
    }
}
