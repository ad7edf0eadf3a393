/*
 * Runs Groncho's kick: it walks left to a spot just right of the target and triggers the intro
 * animation. When canTease is set and the target is named "friendo", there is an even chance that
 * Groncho teases first. In a tease it stops 2.75 to 4 units right of the target, turns around,
 * walks one unit back to the right, and then comes in to the normal spot. ImSorryAttack stops the
 * run and attempts the hit, Succeed deals the damage, and ImSorryEnd finishes the move.
 */
using System.Collections.Generic;
using UnityEngine;

public class Move_Groncho_ImSoSorry : EnemyEncounterMove
{
    private bool running;
    [SerializeField]
    private float moveSpeed = 4;
    private bool succeeded;
    private Vector3 targetPos;
    [SerializeField]
    private bool canTease;
    private bool teasing;
    private int teaseState;
    [SerializeField]
    private List<NPCMessage> sorryMessage;
    [SerializeField]
    private AudioClip hitSound;

    private float rounded(float value)
    {
        // Rounds to one decimal place: 2.46 becomes 24.6, which rounds to 25, giving 2.5.
        return Mathf.Round(value * 10)/10;
    }

    public override void BeginMove()
    {
        // The move delay is zeroed here and again on every frame in Update.
        moveDelayTime = 0;
        moveDelay = 0;
        running = true;
        moveDelay = 0;
        GetComponent<Animator>().ResetTrigger(this.gameObject.name.ToLower() + "_idlel");
        // The default stop is 0.75 units right of the target, at Groncho's own height.
        targetPos = new Vector3(currentFriendlyTarget.transform.position.x + 0.75f, transform.position.y, currentFriendlyTarget.transform.position.z);
        teaseState = 0;
        if (canTease && currentFriendlyTarget.gameObject.name.ToLower() == "friendo")
        {
            teasing = false;
            // The integer Random.Range(0, 2) returns 0 or 1, so teasing happens half the time.
            if (Random.Range(0,2) == 0)
            {
                teasing = true;
                targetPos = new Vector3(currentFriendlyTarget.transform.position.x + Random.Range(2.75f, 4), transform.position.y, currentFriendlyTarget.transform.position.z);
            }
        }
    }

    protected override Vector3 GetCustomPosition()
    {
        return this.transform.position;
    }

    void ImSorryAttack()
    {
        running = false;
        teasing = false;
        PlaySound(hitSound);
        AttemptAttack();
    }

    void ImSorryEnd()
    {
        EndMove();
    }

    public override void Succeed()
    {
        PerformDamage(true);
        GetComponent<Animator>().SetTrigger(succeedAnimationTrigger);
    }

    // Update is called once per frame
    void Update()
    {
        moveDelayTime = 0;
        moveDelay = 0;
        if (!teasing)
        {
            if (running)
            {
                print("RUNNING");
                print("Current position x: " + transform.position.x + " | Target position x: " + targetPos.x);
                // Only x is compared, so Groncho is expected to approach from the right.
                if (transform.position.x <= targetPos.x)
                {
                    print("READY TO KICK!");
                    GetComponent<Animator>().ResetTrigger("groncho_idlel");
                    GetComponent<Animator>().ResetTrigger("groncho_walkr");
                    GetComponent<Animator>().ResetTrigger("groncho_walkl");
                    print("ATTEMPTING TO RUN KICK ANIMATION!");
                    // The intro trigger is set on every frame until ImSorryAttack clears running.
                    GetComponent<Animator>().SetTrigger(introAnimationTrigger);
                }
                else
                {

                    GetComponent<Animator>().SetTrigger("groncho_walkl");
                    // The aim lies 1.75 units along transform.right beyond targetPos, so Groncho
                    // crosses targetPos.x instead of slowing to a stop short of it.
                    transform.position = Vector3.MoveTowards(transform.position, targetPos - (transform.right * 1.75f), moveSpeed * Time.deltaTime);
                }
            }
        }
        else
        {
            if (running)
            {
                print("RUNNING");
                if (teaseState == 0 || teaseState == 2)
                {


                    if (transform.position.x <= targetPos.x)
                    {
                        if (teaseState == 0)
                        {
                            // Tease example: with a target at x = 5 and a tease spot at 8.5,
                            // Groncho reaches 8.5, moves the goal to 9.5, walks right to it, and
                            // then aims at 5.75.
                            targetPos += (Vector3.right * 1);
                        }
                        else
                        {
                            GetComponent<Animator>().ResetTrigger("groncho_idlel");
                            GetComponent<Animator>().ResetTrigger("groncho_walkr");
                            GetComponent<Animator>().ResetTrigger("groncho_walkl");
                            GetComponent<Animator>().SetTrigger(introAnimationTrigger);
                        }
                        teaseState += 1;
                    }
                    else
                    {

                        GetComponent<Animator>().SetTrigger("groncho_walkl");
                        transform.position = Vector3.MoveTowards(transform.position, targetPos, moveSpeed * Time.deltaTime);
                    }
                }
                else if (teaseState == 1)
                {

                    if (transform.position.x >= targetPos.x)
                    {
                        // After the backward step, the goal becomes the normal kick spot, and
                        // state 2 walks in and triggers the kick.
                        targetPos = new Vector3(currentFriendlyTarget.transform.position.x + 0.75f, transform.position.y, currentFriendlyTarget.transform.position.z);
                        teaseState += 1;
                    }
                    else
                    {
                        GetComponent<Animator>().ResetTrigger("groncho_walkl");
                        GetComponent<Animator>().SetTrigger("groncho_walkr");
                        transform.position = Vector3.MoveTowards(transform.position, targetPos, moveSpeed * Time.deltaTime);
                    }
                }
            }
        }

        // succeeded is never set in this class, so this only runs if something else sets it.
        if (succeeded)
        {
            // The move ends only once the NPC component reports that it is no longer initiated.
            if (!GetComponent<NPC>().initiated)
            {
                succeeded = false;
                EndMove();
            }
        }
        UpdateMove();
    }
}
