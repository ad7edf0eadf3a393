/*
 * Runs Groncho's Take My Tears move: it fires the tear animation at random intervals of 1.5 to 3
 * seconds. LaunchTear spawns and launches each tear projectile and counts the launches. After the
 * third launch, firing stops and the emitter is switched off for a 1.5-second wait, after which
 * the move ends.
 */
using UnityEngine;

public class Move_Groncho_TakeMyTears : EnemyEncounterMove
{
    [SerializeField]
    private GameObject tearEmitter;
    [SerializeField]
    private GameObject tearProjectilePrefab;

    float launchTimer;
    bool canLaunch;
    int launchCount;
    bool waitingToEnd;
    float endTimer = 1.5f;

    [Header("Take my Tears Sounds")]
    [SerializeField]
    private AudioClip launchSound;
    [SerializeField]
    private AudioClip impactSound;


    public override void BeginMove()
    {
        tearEmitter.SetActive(true);
        canLaunch = true;
        launchCount = 0;
        ResetLaunchTimer();
        endTimer = 1.5f;
        tearEmitter.GetComponent<TearEmitter>().CanEmit = true;
        base.BeginMove();
    }

    private void Update()
    {
        if(canLaunch)
        {
            launchTimer -= Time.deltaTime;
            if (launchTimer <= 0)
            {
                // This sets only the animation trigger; the count advances in LaunchTear, not
                // here.
                GetComponent<Animator>().SetTrigger("move_take my tears_fire");
                ResetLaunchTimer();
            }
        }

        if(waitingToEnd)
        {
            // Emission is disabled on every frame of the end wait.
            tearEmitter.GetComponent<TearEmitter>().CanEmit = false;
            endTimer -= Time.deltaTime;
            if(endTimer <= 0)
            {
                waitingToEnd = false;
                EndMove();
            }
        }

        UpdateMove();
    }

    void LaunchTear()
    {
        // Each tear spawns 0.2 units above the emitter with a fixed rotation.
        GameObject tear = Instantiate(tearProjectilePrefab, tearEmitter.transform.position + new Vector3(0, 0.2f), Quaternion.Euler(30, 0, -90));
        if (ThemBattleController.isFinalFight)
        {
            tear.GetComponent<CharacterSpriteInterpolater>().enabled = false;
        }
        else if (tear.GetComponent<CharacterSpriteInterpolater>() != null)
        {
            tear.GetComponent<CharacterSpriteInterpolater>().SetStartInterpolation(0f);
            // A tear starts from this actor's current interpolation so that its sprite matches
            // Groncho's.
            tear.GetComponent<CharacterSpriteInterpolater>().SetInterpolation(GetComponent<CharacterSpriteInterpolater>().GetInterpolation());
            tear.GetComponent<CharacterSpriteInterpolater>().UpdateSprite();
        }
        PlaySound(launchSound);
        tear.GetComponent<TearProjectile>().Launch(this, 5.75f, impactSound);
        launchCount += 1;
        // The third launch stops firing and starts the end wait.
        if (launchCount >= 3)
        {
            canLaunch = false;
            waitingToEnd = true;
        }
    }

    void ResetLaunchTimer()
    {
        // Each interval is drawn afresh, between 1.5 and 3 seconds.
        launchTimer = Random.Range(1.5f, 3f);
    }
}
