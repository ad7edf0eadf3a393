/*
 * Runs a chase in which the monster moves along its local negative X axis every frame while camera
 * glitch and shake grow as the z gap to the player shrinks. Once it reaches or passes the player
 * in z, the player is frozen, a black overlay dissolves in and, after a hold, the player and two
 * party members move to respawn positions. The overlay and the audio then fade out, the player is
 * unfrozen, and the monster returns to its start position and deactivates. It shares the overlay's
 * _DissolveValue and the camera's AnalogGlitch with UndergroundDisabler.
 */
using UnityEngine;

public class UndergroundMonster : MonoBehaviour
{
    bool chasing = false;
    /// <summary>
    /// This starting value is replaced on every frame before the monster is caught.
    /// </summary>
    float chaseSpeed = 8.5f;
    int stage = 0;
    [SerializeField]
    float catchDistance = 1;
    /// <summary>
    /// True while the overlay rises and holds after a catch; false while it fades out.
    /// </summary>
    bool dissolvingIn = true;
    [SerializeField]
    SpriteRenderer ChaseBlack;
    [SerializeField]
    Vector3 playerRespawnPos;
    [SerializeField]
    Vector3 memberARespawnPos;
    [SerializeField]
    Vector3 memberBRespawnPos;

    bool saidIntro;
    Vector3 startPos;
    bool caught = false;
    float caughtDelay = 0;

    /// <summary>
    /// Drives _DissolveValue once caught: it rises to 1, holds there, then falls to 0 before
    /// despawning.
    /// </summary>
    float dissolveAmount;

    float volume;
    // Start is called before the first frame update
    void Start()
    {
        // Starting at 1 means the first catch skips the rise and goes straight into the hold;
        // later catches start from 0 and take about 0.8 s at 1.25 per second.
        dissolveAmount = 1;
        ChaseBlack.material.SetFloat("_DissolveValue", 0);
        startPos = transform.position;
        // The inspector volume is kept here so DeSpawn can restore it after the chase forces
        // volume to 1.
        volume = GetComponent<AudioSource>().volume;
    }

    void OnEnable()
    {
        PauseController_2D.canPause = false;
        // The monster is placed 20 units past the player in z, keeping its own x and y.
        transform.position = new Vector3(transform.position.x, transform.position.y, Player2_5D.player.transform.position.z + 20);
    }

    // Update is called once per frame
    void Update()
    {
        if (!caught)
        {
            Camera.main.GetComponent<ObjectShaker>().InitiateShake(0.075f, true);
            GetComponent<AudioSource>().volume = 1f;
            saidIntro = true;
            // Within 15 units, perc runs from 0 at contact to 1 at 15; a gap of 7.5 gives color
            // drift 0.19, shake 0.0175 and the slower speed.
            if (Mathf.Abs(transform.position.z - Player2_5D.player.transform.position.z) <= 15)
            {
                float perc = (Mathf.Abs(transform.position.z - Player2_5D.player.transform.position.z) / 15);
                Camera.main.GetComponent<Kino.AnalogGlitch>().colorDrift = Mathf.Lerp(0.38f, 0.0f, perc);
                Camera.main.GetComponent<Kino.AnalogGlitch>().horizontalShake = Mathf.Lerp(0.035f, 0.0f, perc);
                chaseSpeed = 2.75f;          
            } else {
                chaseSpeed = 7.75f;
            }

            // Either condition counts as a catch, so a fast move that passes the player is still
            // caught; the 2.5 s delay counts down only once the overlay is full.
            if (Mathf.Abs(transform.position.z - Player2_5D.player.transform.position.z) <= catchDistance || transform.position.z <= Player2_5D.player.transform.position.z)
            {
                caught = true;
                caughtDelay = 2.5f;
                Player2_5D.player.FreezePlayer();
                dissolvingIn = true;
            }
            else if (Mathf.Abs(transform.position.z - Player2_5D.player.transform.position.z) < 5)
            {
                // This uses the full 3D distance, so a distance of 2 gives dis 0.4 and an overlay
                // value of 0.6.
                float dis = Vector3.Distance(transform.position, Player2_5D.player.transform.position) / 5f;
                ChaseBlack.material.SetFloat("_DissolveValue", 1 - dis);
            }
        }


        // Movement continues while caught, at whatever chaseSpeed was last set.
        transform.Translate(-Vector3.right * Time.deltaTime * chaseSpeed);


        if (caught)
        {
            if (dissolvingIn)
            {
                if (dissolveAmount < 1)
                {
                    dissolveAmount += Time.deltaTime * 1.25f;
                } else
                {
                    dissolveAmount = 1;
                    caughtDelay -= Time.deltaTime;
                    if(caughtDelay <= 0)
                    {
                        // The player and party children 1 and 2 are placed by local position,
                        // relative to their parents.
                        Player2_5D.player.transform.localPosition = playerRespawnPos;
                        Player2_5D.player.SetDirection(Player2_5D.direction.DOWN);
                        PartyManager.manager.transform.GetChild(1).localPosition = memberARespawnPos;
                        PartyManager.manager.transform.GetChild(2).localPosition = memberBRespawnPos;
                        dissolvingIn = false;
                    }
                }
            }

            if (!dissolvingIn)
            {
                // Volume and dissolve both fall at 1.25 per second, and the fade ends when either
                // reaches zero.
                if (dissolveAmount > 0 && GetComponent<AudioSource>().volume > 0)
                {
                    GetComponent<AudioSource>().volume -= Time.deltaTime * 1.25f;
                    dissolveAmount -= Time.deltaTime * 1.25f;
                    Camera.main.GetComponent<Kino.AnalogGlitch>().colorDrift = 0;
                    Camera.main.GetComponent<Kino.AnalogGlitch>().horizontalShake = 0;
                    transform.GetChild(0).gameObject.SetActive(false);
                }
                else
                {
                    dissolveAmount = 0;
                    caught = false;
                    Player2_5D.player.UnfreezePlayer();
                    Camera.main.GetComponent<Kino.AnalogGlitch>().colorDrift = 0;
                    Camera.main.GetComponent<Kino.AnalogGlitch>().horizontalShake = 0;
                    ChaseBlack.material.SetFloat("_DissolveValue", dissolveAmount);
                    DeSpawn();
                }
            }

            // This runs on every caught frame, after both branches, so the overlay always matches
            // dissolveAmount.
            ChaseBlack.material.SetFloat("_DissolveValue", dissolveAmount);
        }
    }

    /// <summary>
    /// Restores volume, shows child 0 again, returns the monster to its start position and
    /// deactivates it; the next OnEnable sets its z again.
    /// </summary>
    void DeSpawn()
    {
        GetComponent<AudioSource>().volume = volume;
        transform.GetChild(0).gameObject.SetActive(true);
        caught = false;
        transform.position = startPos;
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Does the respawn at once, with no hold or fade; unlike the catch path, it leaves the
    /// player's direction and the camera glitch unchanged.
    /// </summary>
    void ResetPlayer()
    {
        Player2_5D.player.UnfreezePlayer();
        Player2_5D.player.transform.localPosition = playerRespawnPos;
        PartyManager.manager.transform.GetChild(1).localPosition = memberARespawnPos;
        PartyManager.manager.transform.GetChild(2).localPosition = memberBRespawnPos;
        DeSpawn();
    }
}
