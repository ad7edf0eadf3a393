/*
 * Walks Gluggy left toward its target in a stumbling gait until it trips in front of it. During
 * the walk, a random timer counts down; when it expires, Gluggy steps back right by half a unit at
 * half speed and then draws a new timer. Once x reaches xTripPos the trip animation starts.
 * AttemptTripDamage deals damage at most once and starts the end wait, after which the stand
 * animation plays.
 */
using UnityEngine;

public class Move_Gluggy_DizzyHaste : EnemyEncounterMove
{
    bool walkingUp;
    [SerializeField]
    private float walkSpeed;
    [SerializeField]
    private float xTripPos;
    [SerializeField]
    private Transform tripIndicatorParent;
    [SerializeField]
    private GameObject attackIndicator;
    bool waitingForEnd;
    float endTimer = 2.25f;

    float hesitateTimer = 1;
    float hesitateX;
    private bool hit;

    [Header("Dizzy Haste Sounds")]
    [SerializeField]
    private AudioClip fallSound;
    [SerializeField]
    private AudioClip impactSound;
    [SerializeField]
    private AudioClip standSound;

    public override void BeginMove()
    {
        hesitateTimer = Random.Range(0.25f, 0.45f);
        hit = false;
        endTimer = 1f;
        walkingUp = true;
        waitingForEnd = false;
        // The trip point is 2 units right of the target collider's point nearest to Gluggy; a
        // nearest x of 3 makes Gluggy trip at x <= 5.
        xTripPos = (currentFriendlyTarget.GetComponent<BoxCollider>().bounds.ClosestPoint(transform.position).x) + 2;
    }

    protected override Vector3 GetCustomPosition()
    {
        return new Vector3(EncounterController.currentEncounter.transform.GetChild(2).GetChild(currentFriendlyTarget.partyMemberOrder).position.x - 1, this.transform.position.y, currentFriendlyTarget.transform.position.z);
    }

    void Update()
    {
        if (walkingUp)
        {
            hesitateTimer -= Time.deltaTime;
            if (hesitateTimer < 0)
            {
                transform.Translate(Vector3.right * Time.deltaTime * (walkSpeed / 2));
                // Zero means no back-step is in progress, so the first frame records a stop point
                // 0.5 units to the right.
                if (hesitateX == 0)
                {
                    hesitateX = transform.position.x + 0.5f;
                }
                else if (transform.position.x >= hesitateX)
                    {
                        hesitateX = 0;
                        // When the back-step is done, a new random delay of 0.25 to 0.45 seconds
                        // restarts the forward walk.
                        hesitateTimer = Random.Range(0.25f, 0.45f);
                    }
            }
            else
            {
                // Forward speed is drawn each frame within 1.5 of walkSpeed, which gives the
                // uneven gait.
                transform.Translate(Vector3.left * Time.deltaTime * Random.Range(walkSpeed - 1.5f, walkSpeed + 1.5f));
            }
            if (transform.position.x <= xTripPos)
            {
                walkingUp = false;
                // The walk trigger is set on every walking frame, so it is reset here to keep it
                // from overriding the trip.
                GetComponent<Animator>().ResetTrigger("gluggy_walkl");
                GetComponent<Animator>().SetTrigger("move_dizzyhaste_trip");
            }
            else
            {
                GetComponent<Animator>().SetTrigger("gluggy_walkl");
            }
        }
        if (waitingForEnd)
        {
            // The guard lets the stand sound and trigger fire only on the frame that endTimer
            // crosses zero.
            if (endTimer > 0)
            {
                endTimer -= Time.deltaTime;
                if (endTimer <= 0)
                {
                    PlaySound(standSound);
                    GetComponent<Animator>().SetTrigger("move_dizzyhaste_stand");
                }

            }
        }

        base.UpdateMove();
    }

    void EndDizzyHate()
    {
        base.EndMove();
    }

    public void AttemptTripDamage()
    {
        if (hit)
            return;
        hit = true;
        // Walking stops here as well, in case the damage lands before the trip point is reached.
        walkingUp = false;
        waitingForEnd = true;
        PlaySound(impactSound);
        PerformDamage();
    }

    void ShowTripIndicator()
    {
        GameObject indicator = Instantiate(attackIndicator, tripIndicatorParent);
        indicator.transform.localPosition = Vector3.zero;
    }

    void PlayTripSound()
    {
        PlaySound(fallSound);
    }
}
