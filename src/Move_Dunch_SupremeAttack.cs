/*
 * Runs Dunch's supreme attack as a series of passes counted by currentMoveState, with leftward
 * passes moving through local x thresholds. States 0 to 2 are attack passes at speed_1, speed_2
 * and speed_3, and state 3 is the return pass that stops at movePositionVector and triggers the
 * end animation. On each pass Dunch surfaces once: for attack passes it first shows bubbles, which
 * pause movement for a second before the rise, and then it sinks and NextMoveState picks a new
 * target and teleports Dunch for the next pass. A perfect block flips Dunch to move rightward, and
 * rightward passes use their own rise and sink rules until the third pass turns it back. Movement
 * only happens while moving is set, and only StartMoving sets it.
 */
using UnityEngine;

public class Move_Dunch_SupremeAttack : EnemyEncounterMove
{
    private bool moving;
    private bool movingLeft = true;
    [SerializeField]
    private float speed_1;
    [SerializeField]
    private float speed_2;
    [SerializeField]
    private float speed_3;
    /// <summary>
    /// Advanced only by NextMoveState; values 0 to 2 pick the attack speed, and 3 means returning.
    /// </summary>
    private int currentMoveState;
    [SerializeField]
    private float sinkXPosition;
    [SerializeField]
    private float riseXPosition;
    [SerializeField]
    private float startXPosition;
    /// <summary>
    /// Cleared by NextMoveState so that each pass surfaces exactly once.
    /// </summary>
    private bool risen;
    [SerializeField]
    private GameObject dunchBubbleParticles;
    private bool showingBubbles;
    /// <summary>
    /// Limits damage to one hit per surfacing; it is cleared by BeginMove and SpawnBubbles.
    /// </summary>
    private bool hit;
    private float bubbleTimer = 1;

    [Header("Supreme Attack Sounds")]
    [SerializeField]
    private AudioClip submergeSound;
    [SerializeField]
    private AudioClip bubbleSound;
    [SerializeField]
    private AudioClip launchSound;
    [SerializeField]
    private AudioClip returnSound;
    [SerializeField]
    private AudioClip surfaceSound;
    [SerializeField]
    private AudioClip impactSound;

    public override void BeginMove()
    {
        currentMoveState = 0;
        GetComponent<Animator>().SetTrigger("dunch_supremesmack_intro");
        risen = true;
        movingLeft = true;
        showingBubbles = false;
        bubbleTimer = 1;
        hit = false;
        PlaySound(submergeSound);
    }

    // Update is called once per frame
    void Update()
    {
        // Because of the else-if, movement pauses while bubbles show, and only after bubbleTimer
        // runs out does Dunch rise and launch.
        if (showingBubbles)
        {
            bubbleTimer -= Time.deltaTime;
            if (bubbleTimer <= 0)
            {
                //launch dunch from ground
                GetComponent<Animator>().SetTrigger("dunch_supremesmack_rise");
                showingBubbles = false;
                PlaySound(launchSound);
            }
        }
        else if (moving)
        {
            Move();
        }
        base.UpdateMove();
    }

    void EndSupremeAttack()
    {
        this.EndMove();
    }

    void Move()
    {
        if (movingLeft)
        {
            MoveLeft();
        }
        else
        {
            MoveRight();
        }
    }

    void MoveLeft()
    {
        if (currentMoveState == 0)
        {
            transform.Translate(Vector3.left * Time.deltaTime * speed_1);
        }
        else if (currentMoveState == 1)
        {
            transform.Translate(Vector3.left * Time.deltaTime * speed_2);
        }
        else if (currentMoveState == 2)
        {
            transform.Translate(Vector3.left * Time.deltaTime * speed_3);
        }
        if (currentMoveState == 3)
        {
            transform.Translate(Vector3.left * Time.deltaTime * speed_2);
            // The return stop uses world x, while the rise and sink checks below use
            // localPosition.
            if (transform.position.x <= movePositionVector.x)
            {
                GetComponent<Animator>().SetTrigger("dunch_supremesmack_end");
                moving = false;
            }
        }

        if (!risen)
        {
            // Leftward passes start at startXPosition, surface at riseXPosition and end at
            // sinkXPosition.
            if (transform.localPosition.x <= riseXPosition)
            {
                risen = true;
                if (currentMoveState < 3)
                {
                    SpawnBubbles();
                }
                else
                {
                    GetComponent<Animator>().SetTrigger("dunch_supremesmack_rise");
                }
            }
        }
        // NextMoveState teleports Dunch away from this threshold, so this runs once per pass; the
        // hide trigger is skipped when no sprite is showing.
        if (transform.localPosition.x <= sinkXPosition)
        {
            if (GetComponent<SpriteRenderer>().sprite != null)
            {
                GetComponent<Animator>().SetTrigger("dunch_supremesmack_hide");
            }
            NextMoveState();
        }
    }

    void MoveRight()
    {
        if (currentMoveState == 0)
        {
            transform.Translate(-Vector3.left * Time.deltaTime * speed_1);
        }
        else if (currentMoveState == 1)
        {
            transform.Translate(-Vector3.left * Time.deltaTime * speed_2);
        }
        else if (currentMoveState == 2)
        {
            transform.Translate(-Vector3.left * Time.deltaTime * speed_3);
        }
        if (currentMoveState == 3)
        {
            transform.Translate(-Vector3.left * Time.deltaTime * speed_2);

            if (transform.position.x <= movePositionVector.x)
            {
                GetComponent<Animator>().SetTrigger("dunch_supremesmack_end");
                moving = false;
            }
        }
        if(!risen)
        {
            // Rightward passes surface relative to the target instead: with a target at x = 10,
            // Dunch rises once x reaches 6.
            if (transform.position.x >= currentFriendlyTarget.transform.position.x - 4)
            {
                risen = true;
                if (currentMoveState < 3)
                {
                    SpawnBubbles();
                }
                else
                {
                    GetComponent<Animator>().SetTrigger("dunch_supremesmack_rise");
                }
            }

          
        }
        
        // The descend trigger is set on every frame past riseXPosition, and the pass ends 5 units
        // further on.
        if(transform.localPosition.x >= (riseXPosition))
        {
            if (GetComponent<SpriteRenderer>().sprite != null)
            {
                GetComponent<Animator>().SetTrigger("dunch_supremesmack_descend");
            }
            if(transform.localPosition.x >= (riseXPosition + 5))
            {
                NextMoveState();
            }
        }
    }

    protected override Vector3 GetCustomPosition()
    {
        
       // Stands 1 unit left of the slot at partyMemberOrder under the encounter's third child,
       // keeps its own y and takes the target's z.
       return new Vector3(EncounterController.currentEncounter.transform.GetChild(2).GetChild(currentFriendlyTarget.partyMemberOrder).position.x - 1, this.transform.position.y, currentFriendlyTarget.transform.position.z);
    }

    void SpawnBubbles()
    {
        hit = false;
        PlaySound(bubbleSound);

        showingBubbles = true;
        bubbleTimer = 1;
        GameObject bubbles = Instantiate(dunchBubbleParticles);
        bubbles.transform.position = transform.position;
        // The bubbles last 2 seconds, which is one second beyond the launch at bubbleTimer's end.
        Destroy(bubbles, 2);
    }

    void NextMoveState()
    {
        risen = false;
        currentMoveState += 1;
        // The target is chosen before repositioning, so the z and x values below come from the new
        // target.
        SelectTarget();
        if (movingLeft)
        {
            if (currentMoveState < 3)
            {
                transform.localPosition = new Vector3(startXPosition, transform.localPosition.y, transform.localPosition.z);
                transform.position = new Vector3(transform.position.x, transform.position.y, currentFriendlyTarget.transform.position.z);
            }
            else
            {
                PlaySound(returnSound);
                // The return pass starts 5 units right of movePositionVector, so state 3's
                // leftward move ends there.
                transform.position = new Vector3(movePositionVector.x + 5, transform.localPosition.y, startPositionVector.z);
            }
        }
        else
        {
            if (currentMoveState >= 3)
            {
                PlaySound(returnSound);
                // After the third rightward pass, Dunch flips back to leftward so that the state-3
                // return runs through MoveLeft.
                ChangeDirection();
                transform.position = new Vector3(movePositionVector.x + 5, transform.localPosition.y,movePositionVector.z);
            }
            else
            {
                // Starting 1.8 units left of the target is inside the 4-unit rise window, so Dunch
                // surfaces on the next frame.
                transform.position = new Vector3(currentFriendlyTarget.transform.position.x - 1.8f, transform.position.y, currentFriendlyTarget.transform.position.z);
            }
        }
    }

    void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.GetComponent<FriendlyEncounterActor>() != null)
        {
            if (other.gameObject.GetComponent<FriendlyEncounterActor>() == currentFriendlyTarget)
            {
                if(hit)
                {
                    return;
                }
                hit = true;
                // Clears a descend that is still pending so that it cannot play after the impact.
                GetComponent<Animator>().ResetTrigger("dunch_supremesmack_descend");
                if (other.gameObject.GetComponent<FriendlyEncounterActor>().perfectBlocking)
                {
                    // A perfect block reverses direction, so the following frames run MoveRight.
                    ChangeDirection();
                }
                PlaySound(impactSound);
                PerformDamage();
            }
        }
    }

    void ChangeDirection()
    {

        // Clearing any pending descend first stops it from firing after the direction change.
        GetComponent<Animator>().ResetTrigger("dunch_supremesmack_descend");
        if (movingLeft)
        {
            //model faces left naturally, change scale X to face Right
            transform.localScale = new Vector3(-1, 1, 1);
            movingLeft = false;
        }
        else
        {
            transform.localScale = new Vector3(1, 1, 1);
            movingLeft = true;
        }
    }

    void StartMoving()
    {
        moving = true;
        // Movement always begins leftward, whatever direction a previous run ended in.
        movingLeft = true;
    }

    void PlaySurfaceSound()
    {
        PlaySound(surfaceSound);
    }
}
