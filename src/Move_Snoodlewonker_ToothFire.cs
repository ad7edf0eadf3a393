/*
 * Runs a boss move in which a row of teeth aims at the friendly team and is launched as
 * projectiles while the head tilts out and back. BeginMove picks a target per tooth and starts the
 * intro. Update eases the tilt, re-aims each visible tooth every frame and calls UpdateMove.
 * FireTooth swaps one tooth for a projectile, and EndToothFire starts the tilt back, whose end
 * calls EndMove.
 */
using System.Collections.Generic;
using UnityEngine;
public class Move_Snoodlewonker_ToothFire : EnemyEncounterMove
{
    [SerializeField] private GameObject toothProjectile = null;
    [SerializeField] private Transform teethSrcParent = null;
    /// <summary>
    /// Keyed by tooth child index, from 0 to childCount-1 as counted in BeginMove; Update looks up
    /// every current child index, so the child count must not grow while the teeth are shown.
    /// </summary>
    private Dictionary<int, FriendlyEncounterActor> toothTargets = null;
    private bool firing = false;
    private bool rotatingOut = false;
    private bool rotatingIn = false;
    private float headStartTime;
    [SerializeField] private AudioClip sparkleSound = null;
    [Header("Impale Sounds"), SerializeField] private AudioClip readySound = null;
    [SerializeField] private AudioClip endSound = null;
    [SerializeField] private AudioClip fireSound = null;
    public override void BeginMove()
    {
        headStartTime = 0;
        rotatingOut = true;
        toothTargets = new Dictionary<int, FriendlyEncounterActor>();
        for(int i=0; i<teethSrcParent.childCount; i++)
        {
            // Targets are drawn with repetition, so several teeth can aim at the same actor.
            toothTargets.Add(i, EncounterController.currentEncounter.friendlyTeam[Random.Range(0, EncounterController.currentEncounter.friendlyTeam.Count)]);
        }
        teethSrcParent.gameObject.SetActive(true);
        foreach(Transform tooth in teethSrcParent)
        {
            tooth.gameObject.SetActive(true);
        }
        GetComponent<Animator>().SetTrigger("move_toothfire_intro");
        PlaySound(readySound);
    }
    private void Update()
    {
        if (rotatingOut)
        {
            Quaternion targetRotation = Quaternion.Euler(new Vector3(0, 0, -15));
            // headStartTime rises by 2.5 per second, so the tilt from 0 to -15 degrees takes 0.4
            // s, eased at both ends by SmoothStep.
            transform.GetChild(0).transform.localRotation = Quaternion.Lerp(Quaternion.Euler(0, 0, 0), targetRotation, Mathf.SmoothStep(0, 1, headStartTime));
            headStartTime += Time.deltaTime * 2.5f;
            if(headStartTime >= 1)
            {
                rotatingOut = false;
            }
        }
        if (rotatingIn)
        {
            Quaternion targetRotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));
            transform.GetChild(0).transform.localRotation = Quaternion.Lerp(Quaternion.Euler(0, 0, -15), targetRotation, Mathf.SmoothStep(0, 1, headStartTime));
            headStartTime += Time.deltaTime * 2.5f;
            if (headStartTime >= 1)
            {
                rotatingIn = false;
                EndMove();
            }
        }
        if (teethSrcParent.gameObject.activeInHierarchy)
        {
            for (int i = 0; i < teethSrcParent.childCount; i++)
            {
                Vector3 targetCenter = ((toothTargets[i]).transform.position +
                toothTargets[i].transform.up * toothTargets[i].centerHeight);
                Vector3 dirToTarget = (targetCenter - teethSrcParent.GetChild(i).transform.position).normalized;
                // Points the tooth's local -x axis at the target's center, its position plus up
                // times centerHeight.
                teethSrcParent.GetChild(i).transform.right = -dirToTarget;
            }
        }
        UpdateMove();
    }
    void FireTooth(int index)
    {
        PlaySound(fireSound);
        GameObject tooth = Instantiate(toothProjectile, transform);
        // The projectile sits half a unit back along the tooth's forward axis from its first child
        // and takes that child's rotation; it then picks its own random target in Setup rather
        // than this tooth's entry in toothTargets.
        tooth.transform.position = teethSrcParent.GetChild(index).GetChild(0).position + teethSrcParent.GetChild(index).forward * -.5f;
        tooth.transform.eulerAngles = teethSrcParent.GetChild(index).GetChild(0).eulerAngles;
        teethSrcParent.GetChild(index).gameObject.SetActive(false);
        tooth.GetComponent<SnoodlewonkerTooth>().Setup(this);
    }
    void PlaySparkleSound()
    {
        PlaySound(sparkleSound);
    }
    void EndToothFire()
    {
        PlaySound(endSound);
        rotatingIn = true;
        // Hiding the parent also stops the aiming loop in Update.
        teethSrcParent.gameObject.SetActive(false);
        // Resetting to zero makes the tilt back start from -15 degrees.
        headStartTime = 0;
    }
}
