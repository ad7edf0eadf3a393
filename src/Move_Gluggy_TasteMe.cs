/*
 * Runs Gluggy's Taste Me move: the camera pans up, the target gets focus, and a GluggyProjectile
 * is launched at the target. The projectile ends the attack by calling PerformDamage, UnFocus and
 * EndTasteMe on this move. EndTasteMe stops the pan and starts a short wait, and Update then ends
 * the move.
 */
using UnityEngine;

public class Move_Gluggy_TasteMe : EnemyEncounterMove
{
    private EnemyEncounterActor target;
    [SerializeField]
    private GameObject projectilePrefab;
    [SerializeField]
    private Transform projectileSpawnSrc;
    bool waitingForEnd;
    float endTimer = .75f;
    [SerializeField]
    private GameObject burstPrefab;

    [Header("Taste Me Sounds")]
    [SerializeField]
    private AudioClip readySound;
    [SerializeField]
    private AudioClip launchSound;

    public override void BeginMove()
    {
        EncounterController.currentEncounter.battleCam.panningUp = true;
        Focus(currentFriendlyTarget);
        base.BeginMove();
    }

    // Update is called once per frame
    void Update()
    {
        if (waitingForEnd)
        {
            endTimer -= Time.deltaTime;
            // The move ends only after both 0.75 seconds have passed and narratorReading is false;
            // endTimer keeps falling while the narrator reads.
            if (endTimer <= 0 && !EncounterController.narratorReading)
            {
                waitingForEnd = false;
                endTimer = .75f;
                EndMove();
            }
        }
        base.UpdateMove();
    }

    void LaunchTasteMeProjectile()
    {
        PlaySound(launchSound);
        GameObject projectile = Instantiate(projectilePrefab, projectileSpawnSrc);
        projectile.transform.localPosition = Vector3.zero;
        projectile.transform.localEulerAngles = Vector3.zero;
        // The projectile is parented to the spawn point at zero local offset and gets this move as
        // src so that it can report back.
        projectile.GetComponent<GluggyProjectile>().Initiate(currentFriendlyTarget, this);

        if(!ThemBattleController.isFinalFight)
        projectile.AddComponent<CharacterSpriteInterpolater>().copyFrom = GetComponent<CharacterSpriteInterpolater>();
    }

    public void EndTasteMe()
    {
        EncounterController.currentEncounter.battleCam.panningUp = false;
        waitingForEnd = true;
    }

    void PlayReadyTasteSound()
    {
        PlaySound(readySound);
    }
}
