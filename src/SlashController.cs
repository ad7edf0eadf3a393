/*
 * Handles the player's slash. The main instance registers itself as the static controller, polls
 * Left Shift and starts a slash with a sound and a direction-specific Animator trigger. The
 * slash's trigger collider then passes hits to trees, companions, cages, instruments, levers,
 * buttons, chasing enemies or shakers. slashing and hitButton stay set until HideSlash clears
 * them, and swung is reset by each Slash so that one swing stabs at most one companion.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SlashController : MonoBehaviour
{
    bool slashing = false;
    /// <summary>
    /// With this set, a Left Shift press on the main instance slashes even when the player is
    /// frozen, cannot interact or is mid-slash; lockSlash still blocks it.
    /// </summary>
    public static bool overrideSlash = false;
    public bool lockSlash = false;
    [SerializeField]
    AudioClip slashSound;
    /// <summary>
    /// Only an instance with isMain set assigns this, and PlaySound depends on it.
    /// </summary>
    public static SlashController controller;

    [SerializeField]
    bool isMain = true;
    void Awake()
    {
        if (isMain)
        {
            controller = this;
        }
    }
    private void Start()
    {
        // In the scene with build index 4, a saved CanSlash of 1 locks slashing for this instance.
        if (SceneManager.GetActiveScene().buildIndex == 4 && ZPlayerPrefs.GetInt("CanSlash") == 1)
        {
            lockSlash = true;
        }
        // An AudioSource is added when none exists, because FixedUpdate reads one on every step
        // and PlaySound uses the controller's.
        if (GetComponent<AudioSource>() == null)
        {
            gameObject.AddComponent<AudioSource>();
        }
    }

    public static void PlaySound(AudioClip sound)
    {
        controller.GetComponent<AudioSource>().PlayOneShot(sound);
    }

    void FixedUpdate()
    {
        GetComponent<AudioSource>().volume = SoundVolumeManager.GeneralWorldVolume;
        if (!lockSlash)
        {
            if ((isMain && !Player2_5D.player.Frozen() && Player2_5D.player.CanInteract() && Input.GetKeyDown(KeyCode.LeftShift) && !slashing) || (isMain && Input.GetKeyDown(KeyCode.LeftShift) && overrideSlash))
            {
                Slash(Player2_5D.player.currentDir);
            }
        }
    }

    bool hitButton;
    bool swung;
    /// <summary>
    /// Slash checks neither lockSlash nor slashing, so direct callers always start a swing; a
    /// direction not in the switch plays only the sound.
    /// </summary>
    public void Slash(Player2_5D.direction dir)
    {
        swung = false;
        slashing = true;
        if (GetComponent<AudioSource>() != null)
        {
            GetComponent<AudioSource>().PlayOneShot(slashSound);
        }
        switch (dir)
        {
            case Player2_5D.direction.DOWN:
                GetComponent<Animator>().SetTrigger("slash_down");
                break;
            case Player2_5D.direction.UP:
                GetComponent<Animator>().SetTrigger("slash_up");
                break;
            case Player2_5D.direction.LEFT:
                GetComponent<Animator>().SetTrigger("slash_left");
                break;
            case Player2_5D.direction.RIGHT:
                GetComponent<Animator>().SetTrigger("slash_right");
                break;
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.GetComponent<TreeChopper>() != null)
        {
            other.GetComponent<TreeChopper>().Chop();
        }
        if (other.gameObject.GetComponent<CompanionStabController>() != null && !swung)
        {
            swung = true;
            other.GetComponent<CompanionStabController>().Stab();
        }
        if (other.gameObject.GetComponent<CageBreaker>() != null)
        {
            other.GetComponent<CageBreaker>().Hit();
        }
        // Instruments are matched by object name without regard to case and must carry an
        // AudioSource.
        if (other.gameObject.name.ToLower() == "drum" || other.gameObject.name.ToLower() == "trumpet" || other.gameObject.name.ToLower() == "tuba" || other.gameObject.name.ToLower() == "bass" || other.gameObject.name.ToLower() == "snare")
        {
            other.GetComponent<AudioSource>().Play();
        }
        // Only the first match among lever, button, enemy chaser and shaker is handled, in that
        // order; the tree, companion, cage and instrument checks above each run independently.
        if (other.gameObject.GetComponent<LeverFlipper>() != null)
        {
            other.GetComponent<LeverFlipper>().Flip(true);
        }
        else if (other.gameObject.GetComponent<ButtonClicker>() != null && !hitButton)
        {
            hitButton = true;
            other.GetComponent<ButtonClicker>().Click();
        }
        else if (other.gameObject.GetComponent<EnemyChaser>() != null)
        {
            // Wandering, chasing and navigation are switched off before Hit, so the target needs
            // EnemyWander and NavMeshAgent alongside EnemyChaser.
            other.gameObject.GetComponent<EnemyWander>().enabled = false;
            other.gameObject.GetComponent<EnemyChaser>().enabled = false;
            other.gameObject.GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = false;
            other.gameObject.GetComponent<EnemyChaser>().Hit();
        }
        else if (other.gameObject.GetComponent<ObjectShaker>() != null)
        {
            other.GetComponent<ObjectShaker>().InitiateShake(0.075f, false);
        }
    }

    /// <summary>
    /// Until this runs, normal input cannot start another slash and no further button can be
    /// clicked.
    /// </summary>
    public void HideSlash()
    {
        hitButton = false;
        slashing = false;
    }
}
