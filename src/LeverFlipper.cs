using System;
using UnityEngine;

/// <summary>
/// Lever that cycles between Neutral, Left and Right, keeps its position under LeverID when
/// saveLever is set, and reports to a LeverPuzzleController on its parent after every flip.
/// </summary>
public class LeverFlipper : MonoBehaviour
{
    //sprites that the lever can switch between
    [SerializeField] private Sprite neutralSprite;
    [SerializeField] private Sprite flippedSprite;

    //which direction the lever is currently pointed at and the correct direction for the level to point
    [SerializeField] private LeverDirection currentDirection = LeverDirection.Neutral;
    [SerializeField] private LeverDirection correctDirection;
    /// <summary>
    /// Captured in Start before any load, so Reset returns to the inspector value rather than a
    /// saved one.
    /// </summary>
    private LeverDirection originalDirection;

    //whether or not the parent puzzle's controller class has been notified of the puzzle's completion
    private bool puzzleCompleted = false;

    //if this lever is one of the two levers that have events associated with them
    [SerializeField] private bool isRightLever = false;

    //total number of times the lever has been flipped
    private int flipCount = 0;

    //sound that plays when the lever is flipped
    [SerializeField] private AudioClip flipSound;

    //if the lever should save it's position to ZPlayerPrefs and load the position back, and what key it should use
    [SerializeField] private bool saveLever;
    [SerializeField] protected string LeverID;

    //if flipping the lever is a left (0) or right (1) flip
    private int flipDir = 0;

    //whether or not to start the NPC when the levers are flipped
    [SerializeField] private bool startNPC = false;

    //if the lever should ignore freezing the player when performing it's event
    [SerializeField] private bool ignoreFreeze = false;

    //if the lever should include a neutral position on initial flips
    [SerializeField] private bool includeNeutral = true;

    //different directions the lever can point
    public enum LeverDirection
    {
        Neutral, Left, Right
    }

    //assigns original sprite
    private void Start()
    {
        // Recorded before FixLeverDirection can apply a saved direction one second later.
        originalDirection = currentDirection;

        //Adds AudioSource if not present already
        if (GetComponent<AudioSource>() == null)
        {
            gameObject.AddComponent<AudioSource>();
        }

        puzzleCompleted = false;

        //set lever direction to current direction and flip direction if the lever is in the neutral position
        switch (currentDirection)
        {
            case LeverDirection.Neutral:
                GetComponent<SpriteRenderer>().sprite = neutralSprite;
                // From Neutral, flipDir 0 moves the lever to Right and 1 moves it to Left;
                // Range(0, 2) with ints yields only 0 or 1.
                flipDir = UnityEngine.Random.Range(0, 2);
                break;

            case LeverDirection.Right:
                GetComponent<SpriteRenderer>().sprite = flippedSprite;
                GetComponent<SpriteRenderer>().flipX = false;
                break;

            case LeverDirection.Left:
                GetComponent<SpriteRenderer>().sprite = flippedSprite;
                GetComponent<SpriteRenderer>().flipX = true;
                break;
        }
        //slight delay ; may produce conflicts with other scripts
        Invoke("FixLeverDirection", 1f);
    }

    //updates lever positions and sprites based on the current direction variable
    void LateUpdate()
    {
        // Applied every frame so changes to the general volume reach the lever while it is in the
        // scene.
        GetComponent<AudioSource>().volume = SoundVolumeManager.GENERAL_VOLUME;

        //Only updates lever sprite if the lever does not have an NPC script or if the NPC hasn't sent a message
        if (GetComponent<NPC>() == null || (GetComponent<NPC>() != null && !GetComponent<NPC>().initiated))
        {
            if (currentDirection == LeverDirection.Left)
            {
                // The sprite is reassigned and the talk triggers rebuilt only when the renderer
                // disagrees with currentDirection, so a steady state costs one comparison per
                // frame.
                if (GetComponent<SpriteRenderer>().sprite != flippedSprite || !GetComponent<SpriteRenderer>().flipX)
                {
                    GetComponent<SpriteRenderer>().sprite = flippedSprite;
                    GetComponent<SpriteRenderer>().flipX = true;
                    UpdateTalkAnimations();
                }
                //Bug fix for when the conversation is cut short and the animation talking trigger isn't cleared
                else
                {
                    // While nothing changed, the four lever triggers are cleared each frame, so a
                    // trigger left set by an interrupted conversation cannot fire later.
                    ResetIdle();
                }
            }
            else if (currentDirection == LeverDirection.Right)
            {
                if (GetComponent<SpriteRenderer>().sprite != flippedSprite || GetComponent<SpriteRenderer>().flipX)
                {
                    GetComponent<SpriteRenderer>().sprite = flippedSprite;
                    GetComponent<SpriteRenderer>().flipX = false;
                    UpdateTalkAnimations();
                }
                //Bug fix for when the conversation is cut short and the animation talking trigger isn't cleared 
                else
                {
                    ResetIdle();
                }
            }
            else if (currentDirection == LeverDirection.Neutral)
            {
                if (GetComponent<SpriteRenderer>().sprite != neutralSprite)
                {
                    GetComponent<SpriteRenderer>().sprite = neutralSprite;
                    UpdateTalkAnimations();
                }
                //Bug fix for when the conversation is cut short and the animation talking trigger isn't cleared 
                else
                {
                    ResetIdle();
                }
            }
        }
    }

    /// <summary>
    /// Method to reset neutral/flipped animation triggers
    /// </summary>
    private void ResetIdle()
    {
        GetComponent<Animator>().ResetTrigger("lever_talk_neutral");
        GetComponent<Animator>().ResetTrigger("lever_idle_neutral");
        GetComponent<Animator>().ResetTrigger("lever_talk_flipped");
        GetComponent<Animator>().ResetTrigger("lever_idle_flipped");
    }

    /// <summary>
    /// Method to set the initial position of the lever based off that of it's current direction
    /// </summary>
    private void FixLeverDirection()
    {
        // Repeats the sprite setup from Start because this runs one second later, after other
        // scripts may have changed the renderer.
        switch (currentDirection)
        {
            case LeverDirection.Neutral:
                GetComponent<SpriteRenderer>().sprite = neutralSprite;
                flipDir = UnityEngine.Random.Range(0, 2);
                break;

            case LeverDirection.Right:
                GetComponent<SpriteRenderer>().sprite = flippedSprite;
                GetComponent<SpriteRenderer>().flipX = false;
                break;

            case LeverDirection.Left:
                GetComponent<SpriteRenderer>().sprite = flippedSprite;
                GetComponent<SpriteRenderer>().flipX = true;
                break;
        }

        //loads the lever position from PlayerPrefs at start if required and updates it
        if (saveLever && ZPlayerPrefs.HasKey(LeverID))
        {
            // The saved int is cast straight to LeverDirection, so the enum order Neutral, Left,
            // Right must stay as it is for old saves to load.
            LeverDirection loadedDir = (LeverDirection)ZPlayerPrefs.GetInt(LeverID);
            if (loadedDir != currentDirection)
            {
                // flipDir points a Neutral lever at the saved side (1 Left, 0 Right); Left and
                // Right are two steps apart when includeNeutral is set, so a second silent flip
                // may follow.
                flipDir = loadedDir == LeverDirection.Left ? 1 : 0;
                Flip(false);
                if (loadedDir != currentDirection)
                {
                    Flip(false);
                }
            }
        }
        UpdateTalkAnimations();
    }

    /// <summary>
    /// Method that iterates thru all of the lever's NPC messages and updates their animation triggers
    /// </summary>
    void UpdateTalkAnimations()
    {
        if (GetComponent<NPC>() != null)
        {
            var dialouge = GetComponent<NPC>().GetDialogue();
            foreach (NPCMessage message in dialouge)
            {
                if (currentDirection == LeverDirection.Neutral)
                {
                    message.animationTrigger = "lever_talk_neutral";
                    message.idleTrigger = "lever_idle_neutral";
                    // Empty messages and messages that perform an event play the idle animation
                    // instead of a talk animation.
                    if (message.isEmpty || message.eventToPerform != null)
                    {
                        message.animationTrigger = message.idleTrigger;
                    }
                }
                else
                {
                    message.animationTrigger = "lever_talk_flipped";
                    message.idleTrigger = "lever_idle_flipped";
                    if (message.isEmpty || message.eventToPerform != null)
                    {
                        message.animationTrigger = message.idleTrigger;
                    }
                }
            }
        }

        if (currentDirection == LeverDirection.Neutral)
        {
            if (GetComponent<NPC>() != null)
            {
                GetComponent<NPC>().defaultTrigger = "lever_idle_neutral";
            }
            GetComponent<Animator>().SetTrigger("lever_idle_neutral");
        }
        else
        {
            if (GetComponent<NPC>() != null)
            {
                GetComponent<NPC>().defaultTrigger = "lever_idle_flipped";
            }
            GetComponent<Animator>().SetTrigger("lever_idle_flipped");
        }
    }

    public void Reset()
    {
        // Like the load path, this takes one or two silent steps back to the original direction,
        // and it still counts the flips, saves the position and runs the lever event.
        if (currentDirection != originalDirection)
        {
            flipDir = originalDirection == LeverDirection.Left ? 1 : 0;
            Flip(false);
            if (currentDirection != originalDirection)
            {
                Flip(false);
            }
        }
    }

    //using CW and CCW residuals
    /// <summary>
    /// Method that rotates the lever, updates it's animation triggers, and calls PerformLeverEvent(); flipDir is a residual from 
    /// a previous direction iteration that was turned into a keep random left/right flip as it was more convenient for nth iterations 
    /// of the levers.
    /// </summary>
    public void Flip(bool playSound = true)
    {
        if (playSound)
        {
            GetComponent<AudioSource>().PlayOneShot(flipSound);
        }
        // Counted on every flip, including silent ones from loading and Reset, which shifts the
        // flipCount window used in PerformLeverEvent.
        flipCount++;

        GetComponent<SpriteRenderer>().sprite = flippedSprite;

        switch (currentDirection)
        {
            case LeverDirection.Neutral:
                if (flipDir == 0)
                {
                    GetComponent<SpriteRenderer>().flipX = false;
                    currentDirection = LeverDirection.Right;
                }
                else
                {
                    GetComponent<SpriteRenderer>().flipX = true;
                    currentDirection = LeverDirection.Left;
                }

                break;

            case LeverDirection.Right:
                // Leaving Right sets flipDir to 1 so the next flip from Neutral goes Left, which
                // makes the lever sweep side to side instead of bouncing back.
                flipDir = 1;
                if (includeNeutral)
                {
                    currentDirection = LeverDirection.Neutral;
                    GetComponent<SpriteRenderer>().sprite = neutralSprite;
                }
                else
                {
                    currentDirection = LeverDirection.Left;
                    GetComponent<SpriteRenderer>().flipX = true;
                }
                break;

            case LeverDirection.Left:
                flipDir = 0;
                if (includeNeutral)
                {
                    currentDirection = LeverDirection.Neutral;
                    GetComponent<SpriteRenderer>().sprite = neutralSprite;
                }
                else
                {
                    currentDirection = LeverDirection.Right;
                    GetComponent<SpriteRenderer>().flipX = false;
                }
                break;
        }

        if (GetComponent<NPC>() != null)
        {
            if (currentDirection == LeverDirection.Neutral)
            {
                GetComponent<NPC>().defaultTrigger = "lever_idle_neutral";
            }
            else
            {
                GetComponent<NPC>().defaultTrigger = "lever_idle_flipped";
            }
        }

        if (saveLever)
        {
            // Saved after currentDirection changes, so the stored value is always the new
            // direction.
            ZPlayerPrefs.SetInt(LeverID, (int)currentDirection);
        }

        UpdateTalkAnimations();

        // The event is checked after the direction and triggers are updated, so the puzzle
        // controller sees this lever's new direction.
        PerformLeverEvent(playSound);

        if(startNPC && playSound && GetComponent<NPC>() != null)
        {
            GetComponent<NPC>().InitiateDialouge(overrideText: false, hasImportance: true);
        }
    }

    /// <summary>
    /// Method that checks if the lever has an event; emitting it, and executing game logic if it's the right lever
    /// </summary>
    public virtual void PerformLeverEvent(bool playSounds = true)
    {
        //perform puzzle event on the right lever
        if (transform.parent.GetComponent<LeverPuzzleController>() != null)
        {
            // Completion is reported at most once per lever; PuzzleComplete itself also returns
            // true only once.
            if (transform.parent.GetComponent<LeverPuzzleController>().PuzzleComplete() && !puzzleCompleted)
            {
                puzzleCompleted = true;
                transform.parent.GetComponent<LeverPuzzleController>().CompletePuzzle();
            }
            else if (playSounds && ((isRightLever && flipCount < 5) || (isRightLever && flipCount > 15)))
            {
                // The right lever speaks on flips 1 to 4 and again from flip 16 onward; flips 5 to
                // 15 stay silent, and so do silent flips (loading, Reset).
                GetComponent<Animator>().ResetTrigger("lever_talk_neutral");
                GetComponent<Animator>().ResetTrigger("lever_idle_neutral");
                GetComponent<Animator>().ResetTrigger("lever_talk_flipped");
                GetComponent<Animator>().ResetTrigger("lever_idle_flipped");
                
                if (!ignoreFreeze)
                {
                    Player2_5D.player.FreezePlayer();
                }

                // Reached only when isRightLever is set, and it needs an NPC component on this
                // object.
                GetComponent<NPC>().InitiateDialouge(overrideText: false, hasImportance: true);

                if (currentDirection == LeverDirection.Neutral)
                {
                    GetComponent<Animator>().SetTrigger("lever_talk_neutral");
                }
                else
                {
                    GetComponent<Animator>().SetTrigger("lever_talk_flipped");
                }

                UpdateTalkAnimations();

            }
        }
    }

    /// <summary>
    /// returns whether the lever is pointing in its correct direction
    /// </summary>
    public bool isCorrectDirection()
    {
        return currentDirection == correctDirection;
    }

    /// <summary>
    /// returns the direction the lever is currently pointing in
    /// </summary>
    public LeverDirection GetDirection()
    {
        return currentDirection;
    }


    /// <summary>
    /// Unfreezes the player before destroying the lever, because the lever's dialogue may have
    /// frozen the player.
    /// </summary>
    public void DestroyLevi()
    {
        Player2_5D.player.UnfreezePlayer();
        Destroy(gameObject);
    }
}
