/*
 * Shadows another NPC's dialogue. Start rewrites this object's own messages so none runs an event,
 * reads fast or waits on its own. Once its NPC is initiated, the first frame swaps to the given
 * music at negative pitch and raises the hum. After that, each change in the target's index jumps
 * this box to one before that index and reads it, and the box closes when the target ends. Leaving
 * index 22 or 23 raises the hum or starts fading it with the music.
 */
using UnityEngine;

public class TallManNPCListener : MonoBehaviour
{

    [SerializeField]
    private NPC targetNPC;

    private int currentIndex;

    [SerializeField]
    private AudioSource humSrc;

    [SerializeField]
    private AudioClip music;

    private bool hidingMusic;

    bool swapped;

	// Use this for initialization
	void Start ()
    {
        // Snapshot so only later changes of the target's index trigger a read.
        currentIndex = targetNPC.GetCurrentIndex();

        foreach (NPCMessage message in this.GetComponent<NPC>().GetDialogue())
        {
            if (message.eventToPerform != null)
            {
                message.eventToPerform = null;
                message.text = "PAUSE";
                message.isEmpty = true;
            }
            message.isBuddy = false;
            message.readSpeed = .01f;
            // A huge post-pause time stops messages from advancing on their own; this box moves
            // only when Update sets it.
            message.postPauseTime = 99999f;
        }

    }
	
	// Update is called once per frame
	void Update ()
    {

		if(hidingMusic)
        {
            // Hum drops 0.25 per second, so from 0.8 it reaches zero in 3.2 seconds; pitch moves
            // toward 1 at 0.1 per second, 17.5 seconds from -0.75.
            humSrc.volume -= Time.deltaTime * 0.25f;
            MusicController.ChangeMusic(null, true, 0f, false, 0.1f);
            MusicController.controller.GetComponent<AudioSource>().pitch = Mathf.MoveTowards(MusicController.controller.GetComponent<AudioSource>().pitch, 1f, Time.deltaTime * 0.1f);
        }

	    if(this.GetComponent<NPC>().initiated)
        {
            if(!swapped)
            {
                MusicController.ChangeMusic(music, false, 1f, false, 1.5f);
                MusicController.controller.GetComponent<AudioSource>().pitch = -0.75f;
                humSrc.volume = 0.4f;
                humSrc.pitch += 0.5f;
                swapped = true;
            }
            if (currentIndex != targetNPC.GetCurrentIndex())
            {
                // Compares the old index before updating, so these fire when the target moves off
                // message 22 or 23.
                if (currentIndex == 22)
                    humSrc.volume = 0.8f;

                if (currentIndex == 23)
                    hidingMusic = true;

                currentIndex = targetNPC.GetCurrentIndex();
                this.GetComponent<NPC>().MessageBoxObject.GetComponent<MessageBox>().currentMessage = currentIndex - 1;
                this.GetComponent<NPC>().MessageBoxObject.GetComponent<MessageBox>().Read();
            }

            // Ends this NPC's dialogue together with the target's.
            if (!targetNPC.initiated)
            {
                this.GetComponent<NPC>().initiated = false;
                this.GetComponent<NPC>().MessageBoxObject.gameObject.SetActive(false);
            }
        }
	}
}
