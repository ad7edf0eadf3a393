/*
 * Drives the falling projectile of the Taste Me move: it rises, hovers above its friendly target,
 * then drops onto it. Update runs a three-step state machine: it climbs until local y reaches 10,
 * then chases a point 10 units above the target for four seconds, then homes in on the target's
 * center height. Initiate must run before the second state, because the later states and the
 * collision handler read target and src. On touching its target, the projectile hands the end of
 * the attack back to src through PerformDamage, UnFocus and EndTasteMe, then destroys itself.
 */
using UnityEngine;

public class GluggyProjectile : MonoBehaviour
{
    private Move_Gluggy_TasteMe src;
    private FriendlyEncounterActor target;
    private int moveState;
    [SerializeField]
    private float moveSpeed;
    [SerializeField]
    private GameObject burstPrefab;
    private bool hit;
    /// <summary>
    /// Seconds spent hovering in state 1 before the drop; it is never reset, so each instance
    /// hovers only once.
    /// </summary>
    private float waitTimer = 4;

    [Header("Gluggy Projectile Sounds")]
    [SerializeField]
    private AudioClip fallSound;
    [SerializeField]
    private AudioClip impactSound;

    private void Start()
    {
        if (ThemBattleController.isFinalFight)
            GetComponent<AudioSource>().enabled = false;
    }

    public void Initiate(FriendlyEncounterActor target, Move_Gluggy_TasteMe src)
    {
        this.src = src;
        this.target = target;
    }

    // Update is called once per frame
    void Update()
    {
        if (moveState == 0)
        {
            // Climbs at twice moveSpeed; the later states move at moveSpeed.
            transform.Translate(transform.up * moveSpeed * 2 * Time.deltaTime);
            if (transform.localPosition.y >= 10)
            {
                moveState += 1;
            }
        }
        else if (moveState == 1)
        {
            transform.position = Vector3.MoveTowards(transform.position, target.transform.position + target.transform.up * 10, moveSpeed * Time.deltaTime);
            waitTimer -= Time.deltaTime;
            if (waitTimer <= 0)
            {
                src.PlaySound(fallSound);
                // Stopping the first child's particle system marks the switch from hovering to
                // falling.
                transform.GetChild(0).GetComponent<ParticleSystem>().Stop();
                moveState += 1;
            }
        }
        else
        {
            // The final chase aims at the target's center height, so the hit lands on the body
            // rather than at its feet.
            transform.position = Vector3.MoveTowards(transform.position, target.transform.position + target.transform.up * target.centerHeight, moveSpeed * Time.deltaTime);
        }
    }

    void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.GetComponent<FriendlyEncounterActor>() != null)
        {
            if (other.gameObject.GetComponent<FriendlyEncounterActor>() == target)
            {
                // Collisions can repeat before Destroy takes effect at the end of the frame, so
                // hit keeps the damage and end sequence to one run.
                if (hit)
                {
                    return;
                }
                hit = true;
                GameObject burst = Instantiate(burstPrefab);
                burst.transform.position = transform.position;
                burst.transform.eulerAngles = transform.eulerAngles;
                Destroy(burst, 0.75f);
                src.PlaySound(impactSound);
                // The dizzy modifier needs both a passing RollChance(25) and a target that is not
                // perfect blocking; damage below is dealt either way.
                if (src.RollChance(25))
                    if (!target.perfectBlocking)
                        target.GetComponent<ModifierController>().ApplyModifier(Modifier.MODIFIER.Dumb_And_Dizzy, 0, false);
                src.PerformDamage();
                src.UnFocus();
                src.EndTasteMe();
                Destroy(gameObject);
            }
        }
    }
}
