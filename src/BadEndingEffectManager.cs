/*
 * Drives the bad ending's escalating glitch from the progress of the NPC's message box. As the
 * message index climbs toward 47, it raises buzz volume and pitch, camera jitter, object spin and
 * shaking. Past 47 it adds static, random full freezes and a slow drop in time scale. When the NPC
 * event fires, the crash sequence stops time and waits five real seconds. It then shuts down
 * player control, audio and the error overlay, shows the black screen, starts the body dialogues
 * and ends the event.
 */
using Assets.Scripts.Cam.Effects;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BadEndingEffectManager : NPC_Event
{
    private GameObject bwMessageBox;
    private GameObject bwText;
    private GameObject msgBox;

    [SerializeField]
    private AudioSource glitchBuzzSrc, staticSrc, humSrc;

    private GameObject endingBlack;

    private bool crashing;
    private float freezeTimer;
    private GameObject oldAssetParent;

    [SerializeField]
    private AudioSource[] audioList;

    private void Start()
    {
        // These child index paths into the player's hierarchy pick the message box, its text and
        // the black ending screen; reordering those children makes them point at other objects.
        bwMessageBox = Player3D.player.transform.GetChild(0).GetChild(2).GetChild(0).GetChild(1).gameObject;
        bwText = Player3D.player.transform.GetChild(0).GetChild(2).GetChild(0).GetChild(0).gameObject;
        endingBlack = Player3D.player.transform.GetChild(0).GetChild(10).gameObject;

        Camera.main.backgroundColor = new Color(0.098f, 0.098f, 0.098f);
        freezeTimer = Random.Range(4.75f, 8f);
    }

    private float timeSet = 1f, environmentAssetTimer = 0.2f;
    private void Update()
    {
        // Progress through the messages as a fraction of 47: message 20 gives about 0.43, so the
        // buzz volume is about 0.30; Lerp clamps its t, so past message 47 every blend sits at its
        // end value.
        float lerpValue = GetComponent<NPC>().MessageBoxObject.GetComponent<MessageBox>().currentMessage / 47f;
        if (GetComponent<NPC>().MessageBoxObject.GetComponent<MessageBox>().currentMessage > 10){
            glitchBuzzSrc.volume = Mathf.Lerp(0f, 0.7f, lerpValue);
            glitchBuzzSrc.pitch = Mathf.Lerp(1f, 1.5f, lerpValue);
            Player3D.player.transform.GetChild(0).GetComponent<Kino.AnalogGlitch>().scanLineJitter = Mathf.Lerp(0.025f, 0.2f, lerpValue);
            OldAssetManager.spinSpeed = Mathf.Lerp(10f, 100f, lerpValue);
        }
        bwText.GetComponent<ObjectShaker>().InitiateShake(Mathf.Lerp(0.0025f, 0.1f, lerpValue), true);
        bwMessageBox.GetComponent<ObjectShaker>().InitiateShake(Mathf.Lerp(0.0025f, 0.1f, lerpValue), true);

        humSrc.volume = glitchBuzzSrc.volume;

        if (!crashing)
        {
            if (GetComponent<NPC>().MessageBoxObject.GetComponent<MessageBox>().currentMessage > 47)
            {
                glitchBuzzSrc.volume = 1f;
                staticSrc.enabled = true;

                if (GetComponent<NPC>().MessageBoxObject.GetComponent<MessageBox>().currentMessage > 54)
                {
                    GetComponent<NPC>().MessageBoxObject.GetComponent<MessageBoxBreaker>().enabled = true;
                }

                OldAssetManager.spinSpeed = 500f;

                // The message index is above 47 here, so Lerp's t is clamped to 1 and the split
                // amount is 1.
                GiantThem.them.GetComponent<CharacterGlitch3D>().SetMeshSplitAmount(Mathf.Lerp(0.075f, 1f, GetComponent<NPC>().MessageBoxObject.GetComponent<MessageBox>().currentMessage - 2));

                // Counted in scaled time, so it does not run while frozen and runs slower as
                // timeScale drops.
                freezeTimer -= Time.deltaTime;
                if (freezeTimer <= 0f)
                {
                    freezeTimer = Random.Range(4.75f, 8f);
                    Time.timeScale = 0f;

                    foreach (AudioSource audio in audioList) audio.Pause();
                    StartCoroutine(Countdown(1));
                }

                // timeSet falls by 0.0075 per scaled second, so reaching the 0.475 floor from 1
                // takes about 70 scaled seconds; it is the value that each freeze and the crash
                // restore.
                if (Time.timeScale != 0f && timeSet > 0.475f)
                {
                    timeSet -= Time.deltaTime * 0.0075f;
                    Time.timeScale = timeSet;
                }
            }
            else
            {
                Player3D.player.transform.GetChild(0).GetComponent<ObjectShaker>().InitiateShake(Mathf.Lerp(0f, 0.015f, lerpValue), true);
            }
        }
    }

    public override void DoEvent(){
        Crash();
    }

    void Crash()
    {
        crashing = true;
        Time.timeScale = 0f;
        StartCoroutine(CrashCountdown(5));
    }

    IEnumerator CrashCountdown(int duration)
    {
        while (duration > 0)
        {
            duration--;
            yield return WaitForUnscaledSeconds(1f);
        }

        Player3D.player.enabled = false;

        Player3D.player.transform.GetChild(0).GetComponent<RetroSize>().horizontalResolution = 600;
        Player3D.player.transform.GetChild(0).GetComponent<RetroSize>().verticalResolution = 400;

        FPSCamera.cam.enabled = false;

        // Each child of the player camera's ninth child must carry an NPC and a MessageBox.
        foreach (Transform body in Player3D.player.transform.GetChild(0).GetChild(8)) {
            body.GetComponent<NPC>().InitiateDialouge(false, true);
            body.GetComponent<MessageBox>().enabled = true;
        }

        foreach (AudioSource audio in audioList) {
            audio.Stop();
        }
        BadEndingErrorManager.BadEndingErrors.SetActive(false);
        endingBlack.gameObject.SetActive(true);
        Time.timeScale = timeSet;

        SteamAchievementUnlock.UnlockAchievement(SteamAchievementUnlock.Achievement.FORGIVE_ME);
        EndEvent();
    }

    IEnumerator Countdown(int duration)
    {
        while (duration > 0)
        {
            duration--;
            yield return WaitForUnscaledSeconds(1f);
        }

        foreach (AudioSource audio in audioList) {
            audio.UnPause();
        }
        // A crash begun during this freeze keeps time stopped until its own countdown ends.
        if (!crashing) Time.timeScale = timeSet;
    }

    /// <summary>
    /// WaitForSeconds follows scaled time and would not end while timeScale is 0, so this counts
    /// unscaled frame time instead.
    /// </summary>
    IEnumerator WaitForUnscaledSeconds(float dur){
        float t = 0;
        while (t < dur)
        {
            t += Time.unscaledDeltaTime;
            yield return null;
        }
    }
}
