/*
 * Types a list of NPCMessage lines into a TextMesh one character at a time, playing a pitched blip
 * on the first letter and every third one after it, and moves on by key or mouse input or after a
 * per-line pause. StartMessage loads the list and the first line, Update drives typing and
 * advancing each frame, and Read steps to the next line, passes it to another MessageBox when the
 * line names one, or ends the conversation. Ending, by Read past the last line or by Stop,
 * unfreezes the player unless the speaking NPC opts out, hides the box and resets the NPC.
 * FixLines wraps each line to maxLineCount characters before typing, and a second TextMesh
 * overlays the word "house" in step with the typing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MessageBox : MonoBehaviour
{
    /// <summary>
    /// Main text mesh, taken from the first child of the text container in Start, again in
    /// AutoResizeBox and in the portrait branch of StartMessage; currentString is written to it
    /// letter by letter.
    /// </summary>
    private TextMesh mTextMesh;

    /// <summary>
    /// First child of this object; showing and hiding the box toggles it, and Update accepts
    /// advance input only while it is active in the hierarchy.
    /// </summary>
    private Transform mTextContainer;

    /// <summary>
    /// Index into messages of the line being shown. Read increments it before use, so a box handed
    /// a line is given the index minus one, and a looping NPC is reset to -1.
    /// </summary>
    public int currentMessage;

    /// <summary>
    /// True while letters are still being typed; Update types only when this is set and the line is
    /// not empty.
    /// </summary>
    private bool isReading;

    /// <summary>
    /// Shared list of lines; a hand-off passes the same list reference to the other box, so both
    /// index it the same way.
    /// </summary>
    private List<NPCMessage> messages;

    /// <summary>
    /// Seconds left before the next line starts on its own, loaded from postPauseTime. Zero means
    /// the box waits for input, and showing the waiter forces it to zero.
    /// </summary>
    private float messageDelay;

    /// <summary>
    /// Text typed so far; each typing tick appends one character of targetString.
    /// </summary>
    private string currentString;

    private GameObject player;

    /// <summary>
    /// Taken from the line's isEmpty flag. An empty line hides the text container, skips typing,
    /// and advances once messageDelay runs out.
    /// </summary>
    private bool isEmpty;

    private bool isPrinting;

    /// <summary>
    /// Seconds between letters. Read and StartMessage load it from readSpeed, and holding Space
    /// lowers it to 0.01.
    /// </summary>
    private float printTime = 0.025f;

    /// <summary>
    /// Countdown to the next letter, refilled with printTime after each one.
    /// </summary>
    private float currentTime;

    /// <summary>
    /// Index into targetString of the next letter to type; it stays on the last index once the line
    /// is done.
    /// </summary>
    private int currentLetter;

    private int currentLineLength;

    /// <summary>
    /// Sorting order base; both text meshes draw at one above it.
    /// </summary>
    [SerializeField]
    private int sortOrder = 1000;

    [SerializeField]
    private string sortingOrderName = "Overlay";

    /// <summary>
    /// Largest number of characters per line that FixLines allows, counting the space after each
    /// word.
    /// </summary>
    [SerializeField]
    private int maxLineCount = 32;

    /// <summary>
    /// Line being typed, after FixLines has wrapped it; OverwriteTargetString can replace it.
    /// </summary>
    private string targetString;

    /// <summary>
    /// Taken from the current line; it selects the blip pitch and, for NarratorBox and
    /// EncounterBox, whether the background is drawn in colour (buddy) or in black and white.
    /// </summary>
    private bool isBuddy;

    private bool isObject;

    [SerializeField]
    private AudioClip textSound;

    /// <summary>
    /// When set, a blip still playing is stopped before the next one starts.
    /// </summary>
    [SerializeField]
    private bool soundShouldInterrupt = true;

    /// <summary>
    /// Text position before AutoResizeBox first moved it; Vector3.zero marks it as not yet
    /// captured.
    /// </summary>
    private Vector3 originalTextPos = Vector3.zero;

    /// <summary>
    /// Counts typed letters between blips. Starting at 3 makes the first letter of each line play a
    /// blip, after which one plays on every third letter.
    /// </summary>
    private int pitchIndex = 3;

    /// <summary>
    /// Object that speaks the current line; its NPC component supplies pitch, animation, freeze and
    /// pause settings, and it is cleared when the conversation ends.
    /// </summary>
    private GameObject speakingNPC;

    /// <summary>
    /// Overlay text mesh for the word house, drawn at the same sorting order as the main text;
    /// Start hides its object.
    /// </summary>
    private TextMesh mHouseTextMesh;

    [SerializeField]
    private bool isNPC;

    /// <summary>
    /// Object shown when a line has finished and the box waits for input; its MessageWaiter is
    /// reset each time it appears.
    /// </summary>
    [SerializeField]
    public GameObject messageWaiter;

    /// <summary>
    /// When set, talk and idle triggers are sent to a portrait animator while typing and when a
    /// line completes.
    /// </summary>
    public bool usesCharacterPortrait;

    /// <summary>
    /// Blocks advancing by key or mouse only; typing and timed advances go on.
    /// </summary>
    public bool conversationFrozen;

    /// <summary>
    /// Strips added above the background by AutoResizeBox and destroyed at the start of its next
    /// call.
    /// </summary>
    private List<GameObject> boxToppers;

    /// <summary>
    /// Strip sprite cut once from the first background texture seen and, being static, shared by
    /// every MessageBox afterwards.
    /// </summary>
    private static Sprite boxTopperSprite;

    /// <summary>
    /// When true, Update rebuilds the house overlay each frame.
    /// </summary>
    private bool containsHouse;

    /// <summary>
    /// Animator passed to the NPC's StartAnimation in place of null when set.
    /// </summary>
    [SerializeField]
    private Animator forcedAnimator;

    /// <summary>
    /// Portrait animator owned by this box; when set, Start attaches the box to the main camera and
    /// mounts the portrait, and its triggers are set here rather than through the NPC.
    /// </summary>
    [SerializeField]
    private Animator specificPortrait;

    /// <summary>
    /// Portrait mounted by SetCharacterPortrait; mounting a different one deactivates it.
    /// </summary>
    private GameObject currentPortrait;

    /// <summary>
    /// Ends the conversation at once, whatever line is showing, with the same steps as Read past
    /// the last line. The player is unfrozen only if Start found one and the speaker neither
    /// ignores freezing nor keeps the player frozen; the 2.5D case is picked by the component on
    /// player, the 3D case by Player3D's static instance, Player2D otherwise. The NPC's initiated
    /// flag and animation are reset and EndDialogue is called before speakingNPC is cleared, so a
    /// second Stop leaves the player and the NPC alone.
    /// </summary>
    public void Stop()
    {
        containsHouse = false;
        isReading = false;
        isPrinting = false;
        if (player != null && speakingNPC != null && !speakingNPC.GetComponent<NPC>().ignoreFreeze)
        {
            if (player.GetComponent<Player2_5D>() != null)
            {
                if (speakingNPC != null && !speakingNPC.GetComponent<NPC>().keepPlayerFrozen)
                {
                    player.GetComponent<Player2_5D>().UnfreezePlayer();
                    if (Player2_5D.fakePlayer != null)
                    {
                        Player2_5D.fakePlayer.UnfreezePlayer();
                    }
                }
                else if (speakingNPC == null)
                {
                    player.GetComponent<Player2_5D>().UnfreezePlayer();
                    if (Player2_5D.fakePlayer != null)
                    {
                        Player2_5D.fakePlayer.UnfreezePlayer();
                    }
                }
            }
            else if (Player3D.player != null)
            {
                if (!speakingNPC.GetComponent<NPC>().keepPlayerFrozen)
                {
                    Player3D.UnFreeze();
                }
            }
            else if (speakingNPC != null && !speakingNPC.GetComponent<NPC>().keepPlayerFrozen)
            {
                player.GetComponent<Player2D>().UnfreezePlayer();
            }
            else if (speakingNPC == null)
            {
                player.GetComponent<Player2D>().UnfreezePlayer();
            }
        }
        // Both text meshes are cleared so the next StartMessage begins with a blank box.
        Hide();
        if (mTextMesh != null)
        {
            mTextMesh.text = string.Empty;
        }
        if (mHouseTextMesh != null)
        {
            mHouseTextMesh.text = string.Empty;
        }
        if (speakingNPC != null)
        {
            speakingNPC.GetComponent<NPC>().initiated = false;
            speakingNPC.GetComponent<NPC>().SetToDefaultAnimation();
            speakingNPC.GetComponent<NPC>().EndDialogue();
            speakingNPC = null;
        }
    }

    /// <summary>
    /// Returns the per-line character limit used by FixLines.
    /// </summary>
    public int GetMax()
    {
        return maxLineCount;
    }

    /// <summary>
    /// Returns the text typed so far, not the full line.
    /// </summary>
    public string GetCurrentString()
    {
        return currentString;
    }

    /// <summary>
    /// Writes straight to the mesh; the next typed letter replaces it with currentString.
    /// </summary>
    public void SetText(string text)
    {
        mTextMesh.text = text;
    }

    /// <summary>
    /// Takes the player from whichever of the 2D, 2.5D and 3D static instances exist, the last one
    /// found winning. It expects child 0 to hold the text mesh at index 0, the background sprite at
    /// 1 and the house overlay at 2; both meshes get sortOrder + 1 in the layer named
    /// sortingOrderName.
    /// </summary>
    private void Start()
    {
        if (Player2D.player != null)
        {
            player = Player2D.player.gameObject;
        }
        if (Player2_5D.player != null)
        {
            player = Player2_5D.player.gameObject;
        }
        if (Player3D.player != null)
        {
            player = Player3D.player.gameObject;
        }
        mTextContainer = transform.GetChild(0);
        mTextContainer.GetChild(1).GetComponent<SpriteRenderer>().sortingLayerName = sortingOrderName;
        mTextMesh = mTextContainer.GetChild(0).GetComponent<TextMesh>();
        mTextMesh.GetComponent<Renderer>().sortingLayerName = sortingOrderName;
        mTextMesh.GetComponent<Renderer>().sortingOrder = sortOrder + 1;
        mHouseTextMesh = transform.GetChild(0).GetChild(2).GetComponent<TextMesh>();
        mHouseTextMesh.gameObject.SetActive(false);
        mHouseTextMesh.GetComponent<Renderer>().sortingLayerName = sortingOrderName;
        mHouseTextMesh.GetComponent<Renderer>().sortingOrder = sortOrder + 1;
        if (specificPortrait != null)
        {
            // A box with its own portrait is parented to the main camera at a fixed offset and
            // scale, so it follows the view.
            transform.parent = Camera.main.transform;
            transform.localPosition = new Vector3(-0.9f, 1.28f, 12f);
            transform.localScale = new Vector3(1.36f, 1.54f, 1.54f);
            SetCharacterPortrait(specificPortrait.gameObject);
        }
        // The blip audio source is switched off during the final battle; Update checks enabled
        // before playing.
        if (ThemBattleController.isFinalFight && EncounterController.BattleInitiated)
        {
            GetComponent<AudioSource>().enabled = false;
        }
    }

    /// <summary>
    /// Grows the chat box for text of more than three lines by stacking strips cut from the top of
    /// the background, and raises the text to match. Scenes with a build index above 3 are left
    /// unchanged. Earlier strips are destroyed first and the text position is computed from
    /// originalTextPos, so repeated calls do not add up.
    /// </summary>
    private void AutoResizeBox(int totalLineCount)
    {
        Scene activeScene = SceneManager.GetActiveScene();
        if (activeScene.buildIndex > 3)
        {
            return;
        }
        BoxType boxType = BoxType.None;
        // The container and mesh are fetched again, so this works even before Start has run.
        mTextContainer = transform.GetChild(0);
        mTextContainer.GetChild(1).GetComponent<SpriteRenderer>().sortingLayerName = sortingOrderName;
        mTextMesh = mTextContainer.GetChild(0).GetComponent<TextMesh>();
        float lineRaise = 0f;
        if (originalTextPos == Vector3.zero)
        {
            originalTextPos = GetTextObject().transform.localPosition;
        }
        Vector3 textPosition = originalTextPos;
        // Without a background the text returns to its original spot and no strips are made.
        Transform background = FindChatBoxBackground(transform);
        if (boxToppers != null)
        {
            foreach (GameObject boxTopper in boxToppers)
            {
                Destroy(boxTopper);
            }
        }
        if (background == null)
        {
            GetTextObject().transform.localPosition = originalTextPos;
            return;
        }
        // Any background whose name lacks Description is treated as a Ch3 character box.
        if (background.name.Contains("Description"))
        {
            boxType = BoxType.DescriptionBox;
        }
        else
        {
            boxType = BoxType.Ch3CharacterBox;
        }
        Vector3 firstChildPosition = Vector3.zero;
        switch (boxType)
        {
            case BoxType.DescriptionBox:
                textPosition.y = -2.35f;
                lineRaise = 0.275f;
                break;
            case BoxType.Ch3CharacterBox:
                textPosition.y = -0.22f;
                lineRaise = 0.255f;
                // The Ch3 box's first child is reset to y 0 before the strips raise it, so each
                // call starts from the same height.
                firstChildPosition = background.GetChild(0).transform.localPosition;
                firstChildPosition.y = 0f;
                background.GetChild(0).transform.localPosition = firstChildPosition;
                break;
        }
        // Strips take consecutive sorting orders above the background, so each newer one draws
        // over the last.
        int stripOrder = background.GetComponent<SpriteRenderer>().sortingOrder + 1;
        // Each line beyond three adds one strip 0.2 higher, starting at 0.56, and raises the text
        // by lineRaise. For example, 5 lines in a description box give 2 strips at 0.56 and 0.76, and
        // the text moves from y -2.35 to -1.80. A Ch3 character box adds one extra strip and also
        // lifts its first child by 0.215 per strip.
        if (totalLineCount > 3)
        {
            boxToppers = new List<GameObject>();
            int stripCount = totalLineCount - 3;
            if (boxType == BoxType.Ch3CharacterBox)
            {
                stripCount++;
            }
            float stripY = 0.56f;
            for (int i = 0; i < stripCount; i++)
            {
                textPosition.y += lineRaise;
                // Each strip is a new object under the background, so it moves and scales with it.
                GameObject strip = new GameObject();
                strip.transform.parent = background;
                strip.transform.localPosition = new Vector3(0f, stripY, 0f);
                strip.transform.localScale = new Vector3(1f, 1f, 1f);
                strip.AddComponent<SpriteRenderer>();
                strip.GetComponent<SpriteRenderer>().sortingOrder = stripOrder;
                stripOrder++;
                strip.GetComponent<SpriteRenderer>().sortingLayerName = background.GetComponent<SpriteRenderer>().sortingLayerName;
                strip.GetComponent<SpriteRenderer>().sprite = GetBoxTopperSprite(background.GetComponent<SpriteRenderer>().sprite);
                boxToppers.Add(strip);
                stripY += 0.2f;
                if (boxType == BoxType.Ch3CharacterBox)
                {
                    firstChildPosition.y += 0.215f;
                    background.GetChild(0).transform.localPosition = firstChildPosition;
                }
            }
        }
        GetTextObject().transform.localPosition = textPosition;
    }

    /// <summary>
    /// Returns the cached strip sprite, creating it on first use from the top 8 pixel rows of the
    /// whole texture, not the sprite's own rect (texture rects count from the bottom), centred at
    /// 25 pixels per unit. A strip is then 0.32 units tall, so strips placed 0.2 apart overlap.
    /// </summary>
    private Sprite GetBoxTopperSprite(Sprite chatBoxSprite)
    {
        if (boxTopperSprite != null)
        {
            return boxTopperSprite;
        }
        boxTopperSprite = Sprite.Create(chatBoxSprite.texture, new Rect(0f, chatBoxSprite.texture.height - 8, chatBoxSprite.texture.width, 8f), new Vector2(0.5f, 0.5f), 25f);
        return boxTopperSprite;
    }

    /// <summary>
    /// Depth-first search of descendants for the first child whose name contains Box and whose
    /// parent is named Container; returns null when none matches.
    /// </summary>
    private Transform FindChatBoxBackground(Transform parent)
    {
        foreach (Transform child in parent)
        {
            if (child.name.Contains("Box") && child.parent.name == "Container")
            {
                return child;
            }
            Transform found = FindChatBoxBackground(child);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }

    /// <summary>
    /// Depth-first search for the first descendant named exactly NameTag, or null.
    /// </summary>
    private Transform FindNameTag(Transform parent)
    {
        foreach (Transform child in parent)
        {
            if (child.name == "NameTag")
            {
                return child;
            }
            Transform found = FindNameTag(child);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }

    /// <summary>
    /// Replaces the line being typed without wrapping it or resetting currentLetter, so typing
    /// carries on from the same index in the new text.
    /// </summary>
    public void OverwriteTargetString(string newTarget)
    {
        targetString = newTarget;
    }

    /// <summary>
    /// Relies on mTextMesh, which Start sets.
    /// </summary>
    public GameObject GetTextObject()
    {
        return mTextMesh.gameObject;
    }

    /// <summary>
    /// Each frame runs one of three branches: typing, the timed advance or the input advance. It
    /// then refreshes the house overlay. Because it indexes messages every frame, it relies on
    /// StartMessage or a hand-off having set the list.
    /// </summary>
    private void Update()
    {
        // Dialogue volume is reapplied every frame, so a change takes effect during a line.
        GetComponent<AudioSource>().volume = SoundVolumeManager.DialougeVolume;
        // By operator precedence this reads: (not paused and no event) or (the NPC ignores pause
        // and no event). While the current line has an event this box does nothing until something
        // calls Read or Stop.
        if (!PauseController_2D.paused && messages[currentMessage].eventToPerform == null || speakingNPC != null && speakingNPC.GetComponent<NPC>().ignorePause && messages[currentMessage].eventToPerform == null)
        {
            if (isReading && !isEmpty)
            {
                // Only one letter is typed per frame, so in a slow frame several letters that are
                // due still come out one per frame.
                currentTime -= Time.deltaTime;
                if (currentTime <= 0f)
                {
                    // With pitchIndex starting at 3, letters 1, 4, 7 and so on play a blip, each
                    // with a fresh random pitch from the NPC.
                    pitchIndex++;
                    if (pitchIndex > 2)
                    {
                        if (GetComponent<AudioSource>().isPlaying && soundShouldInterrupt)
                        {
                            GetComponent<AudioSource>().Stop();
                        }
                        GetComponent<AudioSource>().pitch = speakingNPC.GetComponent<NPC>().GetRandomPitch(isBuddy, isObject);
                        // A disabled audio source still gets its pitch set but plays nothing.
                        if (GetComponent<AudioSource>().enabled)
                        {
                            GetComponent<AudioSource>().PlayOneShot(textSound);
                        }
                        pitchIndex = 0;
                    }
                    // The letter is appended before the end test, so the last character is typed
                    // on the tick that finishes the line.
                    currentString += targetString.ToCharArray()[currentLetter];
                    mTextMesh.text = currentString;
                    // More letters remain: move to the next one and keep the portrait in its talk
                    // state.
                    if (currentLetter < targetString.Length - 1)
                    {
                        currentLetter++;
                        currentLineLength++;
                        if (usesCharacterPortrait)
                        {
                            if (specificPortrait != null)
                            {
                                if (!specificPortrait.gameObject.activeInHierarchy)
                                {
                                    specificPortrait.gameObject.SetActive(true);
                                }
                                specificPortrait.ResetTrigger(messages[currentMessage].portraitIdleAnimation);
                                specificPortrait.SetTrigger(messages[currentMessage].portraitTalkAnimation);
                            }
                            else
                            {
                                speakingNPC.GetComponent<NPC>().StartPortraitAnimation(messages[currentMessage].portraitTalkAnimation, messages[currentMessage].portraitIdleAnimation);
                            }
                        }
                    }
                    else
                    {
                        // Last letter typed: the NPC plays its idle trigger and restarts its pitch
                        // sequence, and the portrait switches to idle.
                        speakingNPC.GetComponent<NPC>().ResetPitchIndex();
                        if (forcedAnimator != null)
                        {
                            speakingNPC.GetComponent<NPC>().StartAnimation(messages[currentMessage].idleTrigger, forcedAnimator);
                        }
                        else
                        {
                            speakingNPC.GetComponent<NPC>().StartAnimation(messages[currentMessage].idleTrigger, null);
                        }
                        if (usesCharacterPortrait)
                        {
                            if (specificPortrait != null)
                            {
                                specificPortrait.ResetTrigger(messages[currentMessage].portraitTalkAnimation);
                                specificPortrait.SetTrigger(messages[currentMessage].portraitIdleAnimation);
                            }
                            else
                            {
                                speakingNPC.GetComponent<NPC>().StartPortraitAnimation(messages[currentMessage].portraitIdleAnimation, messages[currentMessage].portraitTalkAnimation);
                            }
                        }
                        // Clearing isReading hands later frames to the delay branch or the input
                        // branch.
                        isReading = false;
                        // By precedence the waiter appears when messageDelay is zero; or when the
                        // line is not empty, the NPC does not ignore forced pauses and a frozen 2D
                        // player exists; or the same for a frozen 2.5D player outside battle with
                        // ChapterEndingReady not 1. Showing it zeroes messageDelay, so a line with
                        // a post-pause then waits for input instead of advancing.
                        if (messageWaiter != null && messageDelay == 0f || (!messages[currentMessage].isEmpty && !speakingNPC.GetComponent<NPC>().ignoreForcedPause && messageWaiter != null && Player2D.player != null && Player2D.player.Frozen()) || (!messages[currentMessage].isEmpty && !speakingNPC.GetComponent<NPC>().ignoreForcedPause && messageWaiter != null && Player2_5D.player != null && Player2_5D.player.Frozen() && !EncounterController.BattleInitiated && ZPlayerPrefs.GetInt("ChapterEndingReady") != 1))
                        {
                            messageDelay = 0f;
                            messageWaiter.GetComponent<MessageWaiter>().Reset();
                            messageWaiter.SetActive(true);
                        }
                    }
                    // The timer is refilled even after the last letter, where nothing reads it.
                    currentTime = printTime;
                }
                // Space speeds the current line, and the new rate applies once the running
                // countdown ends. Releasing Space restores the line's readSpeed.
                if (Input.GetKeyDown(KeyCode.Space))
                {
                    printTime = 0.01f;
                }
                else if (Input.GetKeyUp(KeyCode.Space))
                {
                    printTime = messages[currentMessage].readSpeed;
                }
            }
            else if (messageDelay > 0f || isEmpty)
            {
                // Timed advance: with a post-pause of 1.5 seconds the next line starts 1.5 seconds
                // after typing ends, and an empty line with no delay advances on the first frame
                // it gets here.
                messageDelay -= Time.deltaTime;
                if (messageDelay <= 0f)
                {
                    Read();
                }
            }
            else if (mTextContainer.gameObject.activeInHierarchy && Input.GetKeyDown(KeyCode.Space) || (mTextContainer.gameObject.activeInHierarchy && Input.GetKeyDown(KeyCode.Return) || (mTextContainer.gameObject.activeInHierarchy && Input.GetMouseButtonDown(0) || mTextContainer.gameObject.activeInHierarchy && Input.GetKeyDown(KeyCode.E))))
            {
                // Input advance, accepted only while the text container is visible: Space, Return,
                // left mouse button or E. The branches exclude each other, so a Space press that
                // speeds typing does not also skip to the next line.
                if (conversationFrozen)
                {
                    return;
                }
                // The waiter is hidden before Read, so it does not stay over the new line.
                if (messageWaiter != null)
                {
                    messageWaiter.SetActive(false);
                }
                Read();
                // Read already set this flag; it is set again from the line now at currentMessage,
                // which after the last line is still the final one.
                if (messages[currentMessage].text.Contains("house"))
                {
                    containsHouse = true;
                }
                else
                {
                    containsHouse = false;
                }
            }
            if (containsHouse)
            {
                // Builds an overlay string in which only the word "house" is visible and every
                // other word becomes spaces of the same length. Periods become spaces first, so the
                // overlay is as long as the typed text.
                string[] words = targetString.Replace('.', ' ').Split();
                string overlay = string.Empty;
                foreach (string word in words)
                {
                    if (word == "house")
                    {
                        overlay += "house";
                    }
                    else
                    {
                        foreach (char c in word)
                        {
                            overlay += " ";
                        }
                    }
                    overlay += " ";
                }
                // The overlay is cut to currentLetter characters so it grows with the typing. For
                // "my house is ", after five letters "my ho" are typed, currentLetter is 5, and
                // the overlay shows three spaces then "ho".
                mHouseTextMesh.text = overlay.Substring(0, currentLetter);
            }
        }
    }

    /// <summary>
    /// Returns the current speaker's NPC component, or null when there is no speaker or it lacks
    /// the component.
    /// </summary>
    public NPC GetSpeakingNPC()
    {
        if (speakingNPC != null && speakingNPC.GetComponent<NPC>() != null)
        {
            return speakingNPC.GetComponent<NPC>();
        }
        return null;
    }

    /// <summary>
    /// Moves to the next line, or ends the conversation when currentMessage is already at the last
    /// index. A line naming a different specificMessageBox is passed to that box, which shows it
    /// and carries the conversation on while this box deactivates. Otherwise the line is loaded,
    /// wrapped and typed from the start, the NPC's animation and counter are updated and any event
    /// on the line fires. An empty list counts as past the end, since Count - 1 is then -1.
    /// </summary>
    public void Read()
    {
        // Resetting pitchIndex makes the new line's first letter play a blip.
        pitchIndex = 3;
        // Looping NPCs wrap back to one before index 0 at the end, as the increment in the else
        // branch then runs before anything is shown.
        if (speakingNPC != null && speakingNPC.GetComponent<NPC>().Loop && currentMessage >= messages.Count - 1)
        {
            currentMessage = -1;
        }
        // Ending steps match Stop, except that the 2.5D case is picked by Player2_5D's static
        // player rather than by the component on player.
        if (currentMessage >= messages.Count - 1)
        {
            containsHouse = false;
            isReading = false;
            isPrinting = false;
            if (player != null && speakingNPC != null && !speakingNPC.GetComponent<NPC>().ignoreFreeze)
            {
                if (Player2_5D.player != null)
                {
                    if (speakingNPC != null && !speakingNPC.GetComponent<NPC>().keepPlayerFrozen)
                    {
                        Player2_5D.player.UnfreezePlayer();
                        if (Player2_5D.fakePlayer != null)
                        {
                            Player2_5D.fakePlayer.UnfreezePlayer();
                        }
                    }
                    else if (speakingNPC == null)
                    {
                        player.GetComponent<Player2_5D>().UnfreezePlayer();
                        if (Player2_5D.fakePlayer != null)
                        {
                            Player2_5D.fakePlayer.UnfreezePlayer();
                        }
                    }
                }
                else if (Player3D.player != null)
                {
                    if (speakingNPC != null && !speakingNPC.GetComponent<NPC>().keepPlayerFrozen)
                    {
                        Player3D.UnFreeze();
                    }
                    else if (speakingNPC == null)
                    {
                        Player3D.UnFreeze();
                    }
                }
                else if (speakingNPC != null && !speakingNPC.GetComponent<NPC>().keepPlayerFrozen)
                {
                    player.GetComponent<Player2D>().UnfreezePlayer();
                }
                else if (speakingNPC == null)
                {
                    player.GetComponent<Player2D>().UnfreezePlayer();
                }
            }
            Hide();
            if (mTextMesh != null)
            {
                mTextMesh.text = string.Empty;
            }
            if (mHouseTextMesh != null)
            {
                mHouseTextMesh.text = string.Empty;
            }
            if (speakingNPC != null)
            {
                speakingNPC.GetComponent<NPC>().initiated = false;
                speakingNPC.GetComponent<NPC>().SetToDefaultAnimation();
                speakingNPC.GetComponent<NPC>().EndDialogue();
                speakingNPC = null;
            }
        }
        else
        {
            isPrinting = true;
            isReading = true;
            currentMessage++;
            if (messages[currentMessage].text.Contains("house"))
            {
                containsHouse = true;
            }
            else
            {
                containsHouse = false;
            }
            // Hand-off: the other box gets its parent's NPC as speaker when that parent has one
            // (the current speaker otherwise), the same list, and the index minus one, so its own
            // Read lands on this line. This box then clears its text and deactivates, so it gets
            // no more Update calls and the other box runs the conversation.
            if (messages[currentMessage].specificMessageBox != null && messages[currentMessage].specificMessageBox != this)
            {
                if (messages[currentMessage].specificMessageBox.transform.parent.gameObject.GetComponent<NPC>() != null)
                {
                    speakingNPC = messages[currentMessage].specificMessageBox.transform.parent.gameObject;
                }
                messages[currentMessage].specificMessageBox.gameObject.SetActive(true);
                messages[currentMessage].specificMessageBox.speakingNPC = speakingNPC;
                messages[currentMessage].specificMessageBox.messages = messages;
                messages[currentMessage].specificMessageBox.currentMessage = currentMessage - 1;
                messages[currentMessage].specificMessageBox.Read();
                isReading = false;
                isPrinting = false;
                if (mTextMesh != null)
                {
                    mTextMesh.text = string.Empty;
                }
                gameObject.SetActive(false);
            }
            else
            {
                // The post-pause, read speed and buddy and object flags come from the line; an
                // object line with readSpeed 0 types at 0.025 seconds per letter.
                targetString = messages[currentMessage].text;
                messageDelay = messages[currentMessage].postPauseTime;
                printTime = messages[currentMessage].readSpeed;
                isBuddy = messages[currentMessage].isBuddy;
                isObject = messages[currentMessage].isObject;
                if (isObject && printTime == 0f)
                {
                    printTime = 0.025f;
                }
                isEmpty = messages[currentMessage].isEmpty;
                // Wrapping must come after targetString is set; it is skipped for lines with an
                // event.
                FixLines();
                // A line whose event is an Event_PromptDecision keeps the previous text on screen;
                // any other line starts from a blank string.
                if (messages[currentMessage].eventToPerform == null || (messages[currentMessage].eventToPerform != null && messages[currentMessage].eventToPerform.GetType() != typeof(Event_PromptDecision)))
                {
                    currentString = string.Empty;
                    if (mTextMesh != null)
                    {
                        mTextMesh.text = currentString;
                    }
                }
                // The first letter waits one full printTime.
                currentLetter = 0;
                currentTime = printTime;
                currentLineLength = 0;
                // The container is shown only for a non-empty line without an event.
                if (!isEmpty && messages[currentMessage].eventToPerform == null)
                {
                    transform.GetChild(0).gameObject.SetActive(true);
                }
                else
                {
                    transform.GetChild(0).gameObject.SetActive(false);
                }
                if (speakingNPC != null)
                {
                    // The NPC's own message counter advances in step with currentMessage.
                    speakingNPC.GetComponent<NPC>().IncreaseCurrentMessage();
                    if (forcedAnimator != null)
                    {
                        speakingNPC.GetComponent<NPC>().StartAnimation(messages[currentMessage].animationTrigger, forcedAnimator);
                    }
                    else
                    {
                        speakingNPC.GetComponent<NPC>().StartAnimation(messages[currentMessage].animationTrigger, null);
                    }
                    if (usesCharacterPortrait)
                    {
                        if (specificPortrait != null)
                        {
                            if (!specificPortrait.gameObject.activeInHierarchy)
                            {
                                specificPortrait.gameObject.SetActive(true);
                            }
                            specificPortrait.ResetTrigger(messages[currentMessage].portraitIdleAnimation);
                            specificPortrait.SetTrigger(messages[currentMessage].portraitTalkAnimation);
                        }
                        else
                        {
                            speakingNPC.GetComponent<NPC>().StartPortraitAnimation(messages[currentMessage].portraitTalkAnimation, messages[currentMessage].portraitIdleAnimation);
                        }
                    }
                }
                // The event fires after the line is set up; while the line has an event, Update
                // does nothing for this box.
                if (messages[currentMessage].eventToPerform != null)
                {
                    messages[currentMessage].eventToPerform.DoEvent();
                }
                // For NarratorBox and EncounterBox the background is redrawn in colour for buddy
                // lines and in black and white otherwise; backgrounds without an
                // EnvironmentSpriteGrabber are left as they are.
                if (gameObject.name == "NarratorBox" || gameObject.name == "EncounterBox")
                {
                    if (isBuddy)
                    {
                        if (transform.GetChild(0).GetChild(1).GetComponent<EnvironmentSpriteGrabber>() != null)
                        {
                            transform.GetChild(0).GetChild(1).GetComponent<EnvironmentSpriteGrabber>().blackAndWhite = false;
                            transform.GetChild(0).GetChild(1).GetComponent<EnvironmentSpriteGrabber>().UpdateSprite();
                        }
                    }
                    else if (transform.GetChild(0).GetChild(1).GetComponent<EnvironmentSpriteGrabber>() != null)
                    {
                        transform.GetChild(0).GetChild(1).GetComponent<EnvironmentSpriteGrabber>().blackAndWhite = true;
                        transform.GetChild(0).GetChild(1).GetComponent<EnvironmentSpriteGrabber>().UpdateSprite();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Rewrites targetString so no line exceeds maxLineCount characters, breaking only at single
    /// spaces. Each word, the last included, is followed by a space or a newline, so "hi there"
    /// becomes "hi there " with a trailing space.
    /// </summary>
    private void FixLines()
    {
        // Lines with an event are left unwrapped.
        if (messages[currentMessage].eventToPerform != null)
        {
            return;
        }
        string[] words = targetString.Split(' ');
        string wrapped = string.Empty;
        int lineLength = 0;
        int lineBreaks = 0;
        for (int i = 0; i < words.Length; i++)
        {
            string word = words[i];
            wrapped += word;
            lineLength += word.Length;
            // If a word would push the line past the limit, the word just appended is cut off at
            // the last space, a newline is added, and i-- reprocesses the same word as the first
            // word of the new line. For example, with a limit of 32, a 30-character line followed
            // by "hello" gives 35, so "hello" moves to the next line and starts it at 5. A word
            // longer than the limit that already starts its line keeps that line to itself.
            if (lineLength > maxLineCount && lineLength > word.Length)
            {
                i--;
                wrapped = wrapped.Remove(wrapped.LastIndexOf(" "));
                wrapped += '\n';
                lineBreaks++;
                lineLength = 0;
            }
            else
            {
                wrapped += ' ';
                // The space is counted too, so "hello" and its space use 6 of the limit.
                lineLength++;
            }
        }
        targetString = wrapped;
    }

    /// <summary>
    /// Begins a conversation with npc from the first line of newMessages, which must hold at least
    /// one line. That line is loaded directly, without Read's increment or IncreaseCurrentMessage.
    /// If it names another box it is handed over as in Read and the player is frozen here;
    /// otherwise this box types it, and unlike Read the container is shown even when the line has
    /// an event.
    /// </summary>
    public void StartMessage(List<NPCMessage> newMessages, GameObject npc)
    {
        pitchIndex = 3;
        messages = newMessages;
        isReading = true;
        currentMessage = 0;
        currentTime = printTime;
        currentLetter = 0;
        currentString = string.Empty;
        currentLineLength = 0;
        targetString = messages[currentMessage].text;
        messageDelay = messages[currentMessage].postPauseTime;
        printTime = messages[currentMessage].readSpeed;
        isBuddy = messages[currentMessage].isBuddy;
        isObject = messages[currentMessage].isObject;
        // Narrator and encounter boxes disable the background's EnvironmentSpriteGrabber, then set
        // its mode by hand: colour for a buddy line, black and white otherwise.
        if (gameObject.name == "NarratorBox" || gameObject.name == "EncounterBox")
        {
            if (transform.GetChild(0).GetChild(1).GetComponent<EnvironmentSpriteGrabber>() != null)
            {
                transform.GetChild(0).GetChild(1).GetComponent<EnvironmentSpriteGrabber>().enabled = false;
            }
            if (isBuddy)
            {
                if (transform.GetChild(0).GetChild(1).GetComponent<EnvironmentSpriteGrabber>() != null)
                {
                    transform.GetChild(0).GetChild(1).GetComponent<EnvironmentSpriteGrabber>().blackAndWhite = false;
                    transform.GetChild(0).GetChild(1).GetComponent<EnvironmentSpriteGrabber>().UpdateSprite();
                }
            }
            else if (transform.GetChild(0).GetChild(1).GetComponent<EnvironmentSpriteGrabber>() != null)
            {
                transform.GetChild(0).GetChild(1).GetComponent<EnvironmentSpriteGrabber>().blackAndWhite = true;
                transform.GetChild(0).GetChild(1).GetComponent<EnvironmentSpriteGrabber>().UpdateSprite();
            }
        }
        // The first line belongs to another box, so it is handed over in the same way as in Read
        // and the player is frozen here. A target box whose parent has no NPC keeps npc as the
        // speaker, as Read keeps the previous one.
        if (messages[currentMessage].specificMessageBox != null && messages[currentMessage].specificMessageBox != this)
        {
            if (messages[currentMessage].specificMessageBox.transform.parent.gameObject.GetComponent<NPC>() != null)
            {
                speakingNPC = messages[currentMessage].specificMessageBox.transform.parent.gameObject;
            }
            else
            {
                speakingNPC = npc;
            }
            messages[currentMessage].specificMessageBox.gameObject.SetActive(true);
            messages[currentMessage].specificMessageBox.speakingNPC = speakingNPC;
            messages[currentMessage].specificMessageBox.messages = messages;
            messages[currentMessage].specificMessageBox.currentMessage = currentMessage - 1;
            messages[currentMessage].specificMessageBox.Read();
            isReading = false;
            isPrinting = false;
            if (mTextMesh != null)
            {
                mTextMesh.text = string.Empty;
            }
            gameObject.SetActive(false);
            // Freezing is skipped when the speaker ignores freezing; otherwise each of the 2D,
            // 2.5D and 3D players that exists is frozen.
            if (!speakingNPC.GetComponent<NPC>().ignoreFreeze)
            {
                if (Player2D.player != null)
                {
                    Player2D.player.FreezePlayer(null);
                }
                if (Player2_5D.player != null)
                {
                    Player2_5D.player.FreezePlayer();
                }
                if (Player3D.player != null)
                {
                    Player3D.Freeze();
                }
            }
        }
        else
        {
            // Same zero-speed default for object lines as in Read.
            if (isObject && printTime == 0f)
            {
                printTime = 0.025f;
            }
            isEmpty = messages[currentMessage].isEmpty;
            FixLines();
            speakingNPC = npc;
            if (!isEmpty)
            {
                transform.GetChild(0).gameObject.SetActive(true);
            }
            else
            {
                transform.GetChild(0).gameObject.SetActive(false);
            }
            if (forcedAnimator != null)
            {
                speakingNPC.GetComponent<NPC>().StartAnimation(newMessages[currentMessage].animationTrigger, forcedAnimator);
            }
            else
            {
                speakingNPC.GetComponent<NPC>().StartAnimation(newMessages[currentMessage].animationTrigger, null);
            }
            if (usesCharacterPortrait)
            {
                if (specificPortrait != null)
                {
                    if (!specificPortrait.gameObject.activeInHierarchy)
                    {
                        specificPortrait.gameObject.SetActive(true);
                    }
                    specificPortrait.ResetTrigger(messages[currentMessage].portraitIdleAnimation);
                    specificPortrait.SetTrigger(messages[currentMessage].portraitTalkAnimation);
                }
                else
                {
                    speakingNPC.GetComponent<NPC>().StartPortraitAnimation(messages[currentMessage].portraitTalkAnimation, messages[currentMessage].portraitIdleAnimation);
                }
            }
            if (messages[currentMessage].eventToPerform != null)
            {
                messages[currentMessage].eventToPerform.DoEvent();
            }
            // With a portrait the container and mesh are fetched again, so this works before Start
            // has run, and the text moves to a fixed local position.
            if (usesCharacterPortrait)
            {
                mTextContainer = transform.GetChild(0);
                mTextContainer.GetChild(1).GetComponent<SpriteRenderer>().sortingLayerName = sortingOrderName;
                mTextMesh = mTextContainer.GetChild(0).GetComponent<TextMesh>();
                mTextMesh.transform.localPosition = new Vector3(-0.94f, -2.29f, 0.821f);
            }
        }
    }

    /// <summary>
    /// Deactivates the text container only; this component stays active, and Update's input branch
    /// ignores keys while the container is hidden.
    /// </summary>
    private void Hide()
    {
        transform.GetChild(0).gameObject.SetActive(false);
    }

    /// <summary>
    /// Mounts portrait under the container's fifth child, which is first moved and scaled to a
    /// fixed spot, and shows it at that child's origin at unit scale. A different portrait still
    /// active from before is deactivated; passing the same one again only re-seats it.
    /// </summary>
    public void SetCharacterPortrait(GameObject portrait)
    {
        if (currentPortrait != null && currentPortrait.activeInHierarchy && portrait != currentPortrait)
        {
            currentPortrait.SetActive(false);
        }
        currentPortrait = portrait;
        Vector3 localPosition = new Vector3(-1.65f, -3.44f, 1f);
        Vector3 localScale = new Vector3(1.08f, 1.08f, 1.08f);
        transform.GetChild(0).GetChild(4).localPosition = localPosition;
        transform.GetChild(0).GetChild(4).localScale = localScale;
        portrait.transform.parent = transform.GetChild(0).GetChild(4);
        portrait.transform.localPosition = Vector3.zero;
        portrait.transform.localScale = new Vector3(1f, 1f, 1f);
        portrait.gameObject.SetActive(true);
    }

    /// <summary>
    /// Background kinds for AutoResizeBox: a name containing Description selects DescriptionBox and
    /// any other selects Ch3CharacterBox; None is only the starting value before that choice.
    /// </summary>
    private enum BoxType
    {
        DescriptionBox,
        Ch3CharacterBox,
        None
    }
}
