/*
 * Switches a scene to night when the saved "TraversalDialouge" value is 3. Start marks night, sets
 * "Chamber Door_DialougeID" to 2, and mutes music when outsideObject is unassigned or active.
 * After 0.15 seconds, LateStart disables the disableOnStart objects in every case. For night, it
 * then starts the night music, sets the darkness, enables the night triggers and disables
 * disableObjects. While it is night, Update reapplies 0.9 darkness every frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class NightController_2D : MonoBehaviour
{

    [SerializeField] private GameObject[] nightTriggers;
    [SerializeField] private GameObject[] disableObjects;
    [SerializeField] private GameObject[] disableOnStart;
    [SerializeField] private AudioClip nightMusic;

    [SerializeField] private GameObject outsideObject;

    private bool isNight = false;

	// Use this for initialization
	void Start ()
    {
        // Called before any ZPlayerPrefs access below.
        SecureSaveSetup.Unlock();

        if (ZPlayerPrefs.GetInt("TraversalDialouge") == 3)
        {
            isNight = true;
            ZPlayerPrefs.SetInt("Chamber Door_DialougeID", 2);

            // Mute music during the night
            if (outsideObject == null || outsideObject.activeInHierarchy == true)
            {
                MusicController.controller.GetComponent<AudioSource>().volume = 0;
                // canFade is static, so this affects every MusicRegion.
                MusicRegion.canFade = false;
            }

        }

        StartCoroutine(LateStart(.15f));
    }

    private void Update()
    {
        if (isNight == true)
        {
            // Reapplied every frame, so any other change to this darkness is overwritten while
            // night lasts.
            Player2D.player.transform.GetChild(0).GetComponent<DarknessController>().SetInstantDarkness(.9f);

        }
    }

    IEnumerator LateStart(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);

        foreach (GameObject g in disableOnStart)
        {
            g.SetActive(false);
        }

        if (ZPlayerPrefs.GetInt("TraversalDialouge") == 3)
        {
            
            if (outsideObject == null || outsideObject.activeInHierarchy == true)
            {
                // Re-enables the source before changing the music; its volume was set to 0 in
                // Start.
                MusicController.controller.GetComponent<AudioSource>().enabled = true;
                MusicController.ChangeMusic(nightMusic, false, 1f, false, .15f);
            }

            Player2D.player.transform.GetChild(0).GetComponent<DarknessController>().SetInstantDarkness(.9f);

            foreach (GameObject g in nightTriggers)
            {
                g.SetActive(true);
            }

            foreach (GameObject g in disableObjects)
            {
                g.SetActive(false);
            }
        }
    }
}
