/*
 * Tracks the timed buffs and debuffs on one encounter actor, narrates each as it is added or
 * removed, and drives the icon overlay that shows them. ApplyModifier copies a template from
 * ModifierList, queues intro lines on the current encounter's NPC, and stores the copy.
 * UpdateCooldowns counts each stored copy down and hands expired ones to RemoveModifier, which
 * queues removal lines and mirrors the change to the matching PartyMember. CheckModifier both
 * reports whether a modifier is active and runs its effect, briefly forcing its icon on. The
 * static modifierViewLocked flag blocks the Tab-held icon view while narration or a forced icon is
 * pending; Update clears it when that dialogue ends or the forced-display timer runs out.
 */
using System.Collections.Generic;
using UnityEngine;

public class ModifierController : MonoBehaviour
{
    /// <summary>
    /// Per-actor copies of ModifierList templates. ApplyModifier skips a type that is already
    /// present, so the list holds at most one entry per MODIFIER value, and RemoveModifier removes
    /// the first match.
    /// </summary>
    public List<Modifier> appliedModifiers;
    /// <summary>
    /// Optional. Update, ShowIcon and HideVisual all check it for null before use, so an actor
    /// without an icon still tracks, narrates and runs its modifiers.
    /// </summary>
    public ModifierIcon iconViewer;
    [SerializeField]
    EncounterActor lover;

    /// <summary>
    /// visualTimer counts down a forced icon display. demonstrateVisualTime is not read.
    /// </summary>
    float visualTimer, demonstrateVisualTime = 1f;
    bool isKudos, isInsecure;

    /// <summary>
    /// Start captures these from the starting local scale; for example, a scale of (1,1,1) gives
    /// (1.75,1.75,1.75) and (0.75,0.75,0.75).
    /// </summary>
    Vector3 startSize, kudosSize, insecureSize;

    bool readingDescription;
    /// <summary>
    /// Static, so it is shared by every ModifierController: narration queued for one actor blocks
    /// Tab viewing on all of them until Update on any instance releases it.
    /// </summary>
    public static bool modifierViewLocked;

    /// <summary>
    /// Child index under PartyManager.manager for a party member, or -1 for a monster, in which
    /// case no PartyMember is updated. Start resets it to -1, so party syncing needs the index to
    /// be assigned after Start runs.
    /// </summary>
    public int characterID = -1;
    /// <summary>
    /// darknessVisible and menuVisible record what pressing Tab hid, so releasing Tab restores only
    /// those. forceShowing is set by ShowIcon with a nonzero timer; it suspends Tab handling and
    /// lets Update run the countdown.
    /// </summary>
    bool darknessVisible, menuVisible, forceShowing;

    /// <summary>
    /// Static latch that is set once the encounter NPC's dialogue has started. Update only unlocks
    /// the view after seeing the dialogue end following that start.
    /// </summary>
    public static bool wasNarrating;
    bool stillUpdatingNarrator;

    /// <summary>
    /// Modifier last passed to ShowIcon. HideVisual reads it to clear the Kudos or Insecure flag
    /// that ShowIcon may have set.
    /// </summary>
    Modifier modToShow;
    /// <summary>
    /// When true, Update's countdown is skipped, so a forced icon stays up until something calls
    /// HideVisual.
    /// </summary>
    bool keepVisual;

    // Start is called before the first frame update
    void Start()
    {
        // A list filled in the inspector is kept. A new empty list is created only when none was
        // serialized.
        if (appliedModifiers == null)
        {
            appliedModifiers = new List<Modifier>();
        }
        startSize = transform.localScale;
        kudosSize = (transform.localScale) * 1.75f;
        insecureSize = (transform.localScale) * 0.75f;
        characterID = -1;
        // Adds an animated EnvironmentSpriteGrabber to the icon object once, and only if it has
        // none.
        if (iconViewer != null && iconViewer.GetComponent<EnvironmentSpriteGrabber>() == null)
        {
            EnvironmentSpriteGrabber grabber = iconViewer.gameObject.AddComponent<EnvironmentSpriteGrabber>();
            grabber.animated = true;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Narrator is closing. Unlock mod viewer
        if(modifierViewLocked && !forceShowing)
        {
            // Two-phase release: first see the NPC dialogue start, then see it stop. Without the
            // latch, a lock set just before narration begins would clear on the very next frame,
            // while the dialogue is still not initiated.
            if(EncounterController.currentEncounter.GetComponent<NPC>().initiated)
            {
                wasNarrating = true;
            }
            if(wasNarrating)
            {
                if(!EncounterController.currentEncounter.GetComponent<NPC>().initiated)
                {
                    wasNarrating = false;
                    modifierViewLocked = false;
                }
            }
        }
        //Display Visuals if needed
        if (iconViewer != null && !modifierViewLocked && !forceShowing)
        {
            // On the frame Tab goes down, hide the battle darkness and a friendly actor's move
            // menu so the icons can be seen, remembering which of the two were actually visible.
            if (Input.GetKeyDown(KeyCode.Tab))
            {
                if (EncounterController.currentEncounter.battleDarkness.GetComponent<SpriteRenderer>().color.a > 0)
                {
                    darknessVisible = true;
                    EncounterController.currentEncounter.HideDarkness();
                }
                if(GetComponent<FriendlyEncounterActor>() != null && GetComponent<FriendlyEncounterActor>().moveSelectionWindow.gameObject.activeInHierarchy)
                {
                    menuVisible = true;
                    GetComponent<FriendlyEncounterActor>().moveSelectionWindow.gameObject.SetActive(false);
                }
            }
            // DisplayIcons is called every frame while Tab is held, because it advances its own
            // rotation timer by Time.deltaTime.
            if (Input.GetKey(KeyCode.Tab) && iconViewer != null)
            {
                iconViewer.DisplayIcons();
            }
            if (Input.GetKeyUp(KeyCode.Tab) && iconViewer != null)
            {
                iconViewer.HideIcon();
            }
            // Restoring runs on any frame Tab is up, not only on the release frame, and each flag
            // is cleared after use so the restore happens once.
            if (!Input.GetKey(KeyCode.Tab))
            {
                if (darknessVisible)
                {
                    EncounterController.currentEncounter.ShowDarkness();
                    darknessVisible = false;
                }
                if(menuVisible)
                {
                    GetComponent<FriendlyEncounterActor>().moveSelectionWindow.gameObject.SetActive(true);
                    menuVisible = false;
                }
            }
        }
        else
        {
            // Reached when the view is locked, an icon is forced, or there is no iconViewer. Only
            // a positive timer without keepVisual counts down. For example, ShowIcon(mod, .6f) at
            // 60 fps goes below zero after about 36 frames, which clears the force and the lock
            // and hides the icon.
            if (!keepVisual && visualTimer > 0)
            {
                visualTimer -= Time.deltaTime;
                if (visualTimer < 0)
                {
                    forceShowing = false;
                    modifierViewLocked = false;
                    HideVisual();
                }
            }
        }
    }
    
    void Open()
    {
    }

    public void LoadModifiers()
    {
    }

    /// <summary>
    /// Plays the queued announcements only when something is queued. readingDescription is set here
    /// but not read.
    /// </summary>
    public void NarratorRead()
    {
        // Do not apply Effects if the game is on the final fight
        if (ThemBattleController.isFinalFight)
            return;
        if (EncounterController.currentEncounter.GetComponent<NPC>().GetDialogue().Count > 0)
        {
            EncounterController.currentEncounter.GetComponent<NPC>().InitiateDialouge(ForceLoad: false, forceSkip: true);

            readingDescription = true;
        }
    }

    /// <summary>
    /// The 2 passed on is positive, so ResetCooldown uses it instead of the template's turnCount:
    /// the modifier lasts two UpdateCooldowns calls.
    /// </summary>
    public void ApplyLoverMod(EncounterActor lover)
    {
        this.lover = lover;
        ApplyModifier(Modifier.MODIFIER.Unconditional_Love, 2);
    }

    /// <summary>
    /// Removes the first modifier of the given type; nothing happens if none is applied. The lock,
    /// icon and narration are set up before the list entry goes, so the removal text still sees the
    /// modifier's data.
    /// </summary>
    public void RemoveModifier(Modifier.MODIFIER modName)
    {
        Modifier mod = null;
        foreach (Modifier m in appliedModifiers)
        {
            if (m.modifier == modName)
            {
                mod = m;
                break;
            }
        }
        if (mod != null)
        {
            modifierViewLocked = true;
            // Awkward_Silence shows no icon here on removal; its removal narration shows it.
            if(mod.modifier != Modifier.MODIFIER.Awkward_Silence)
               ShowIcon(mod, 0, true);
            if (modName == Modifier.MODIFIER.Emotional_Barrier)
            {
                // Removing Emotional_Barrier also takes down the barrier that ApplyModifier added
                // to the actor.
                GetComponent<EncounterActor>().RemoveBarrier();
            }
            UpdateNarratorWithRemoval(mod);
            appliedModifiers.Remove(mod);

            // Update the modifiers for the Party Member
            // -1 = Monster
            if(characterID != -1)
            {
                // Keeps the party copy of this character's modifiers in step; monsters (-1) have
                // no party entry.
                PartyManager.manager.transform.GetChild(characterID).GetComponent<PartyMember>().RemoveModifier(modName);
            }
        }
    }

    // Remove All Debuffs from the Current Character removed
    public void RemoveAllDebuffs()
    {
        // Iterates over a snapshot because entries are removed from appliedModifiers inside the
        // loop. Unlike RemoveModifier, no icon is shown here.
        foreach(Modifier mod in new List<Modifier>(appliedModifiers))
        {
            if(mod.buffType == Modifier.MODIFIER_TYPE.DEBUFF)
            {
                UpdateNarratorWithRemoval(mod);
                appliedModifiers.Remove(mod);

                if (characterID != -1)
                {
                    PartyManager.manager.transform.GetChild(characterID).GetComponent<PartyMember>().RemoveAllDebuffs();
                }
            }
        }
    }

    public EncounterActor GetLover()
    {
        return lover;
    }

    /// <summary>
    /// Adds a modifier unless one of the same type is present; a duplicate is ignored and its
    /// cooldown is not refreshed. A debuff on a Decently_Healthy actor is only narrated as
    /// ignored. loaded=true skips the narration and the cooldown reset, keeping
    /// the stored turn count.
    /// </summary>
    public void ApplyModifier(Modifier.MODIFIER modName, int coolDown = 0, bool loaded = false)
    {
        // Do not apply Effects if the game is on the final fight
        if (ThemBattleController.isFinalFight)
            return;
        // FetchBuff returns the shared template in ModifierList; each actor gets its own copy, so
        // its cooldown is its own.
        Modifier mod = ModifierList.FetchBuff(modName)?.Copy();
        // Null when ModifierList has no template of this type; the else branch only logs it.
        if (mod != null)
        {
            Modifier existing = ContainsModifier(modName);
            if (existing == null)
            {

                if (!loaded)
                {
                    // Update With Narrator Text
                    UpdateNarratorWithIntro(mod);
                    modifierViewLocked = true;
                    // A coolDown of 0 takes the template's turnCount, and a positive value
                    // overrides it.
                    mod.ResetCooldown(coolDown);
                }

                // Create Barrier
                if (modName == Modifier.MODIFIER.Emotional_Barrier)
                {
                    // An actor without FriendlyEncounterActor is expected to have
                    // EnemyEncounterActor here.
                    if (GetComponent<FriendlyEncounterActor>() != null)
                    {
                        GetComponent<FriendlyEncounterActor>().AddBarrier();
                    }
                    else
                    {
                        GetComponent<EnemyEncounterActor>().AddBarrier();
                    }
                }
                // ContainsModifier is used rather than CheckModifier, so the Decently_Healthy
                // effect is not run a second time. With loaded=true, the debuff is still dropped,
                // but no ignore message is queued.
                if (mod.buffType != Modifier.MODIFIER_TYPE.DEBUFF || ContainsModifier(Modifier.MODIFIER.Decently_Healthy) == null)
                    appliedModifiers.Add(mod);
            }
        }
        else
        {
            print("WARNING: CANNOT FIND MODIFIER " + modName);
        }
    }

    /// <summary>
    /// Queues one narration batch on the current encounter's NPC: a SHOW ICON line, two description
    /// lines (or one ignore line), then a HIDE ICON line. The SHOW and HIDE lines share a new
    /// Event_DisplayBuffIcon component that is added to the encounter for each call.
    /// </summary>
    void UpdateNarratorWithIntro(Modifier mod)
    {
        // Do not apply Effects if the game is on the final fight
        if (ThemBattleController.isFinalFight)
            return;
        List<NPCMessage> dialouge = new List<NPCMessage>();

        Event_DisplayBuffIcon show = EncounterController.currentEncounter.gameObject.AddComponent<Event_DisplayBuffIcon>();
        show.iconDisplay = this;
        show.mod = mod.modifier;
        show.showing = false;
        // The buff or debuff sound is chosen from the modifier's buffType and handed to the show
        // event.
        if (mod.buffType == Modifier.MODIFIER_TYPE.BUFF)
        {
            show.showSound = EncounterController.currentEncounter.GetComponent<EncounterSoundManager>().GetBuffSound();
        }
        else
        {
            show.showSound = EncounterController.currentEncounter.GetComponent<EncounterSoundManager>().GetDebuffSound();
        }

        NPCMessage showMessage = new NPCMessage();
        showMessage.text = "SHOW ICON";
        showMessage.eventToPerform = show;


        dialouge.Add(showMessage);

        modifierViewLocked = true;
        bool decentlyHealthy = false;

        // CheckModifier also runs the Decently_Healthy effect and starts a forced icon. The debuff
        // is then not added to the list (ApplyModifier); its description is replaced.
        if (mod.buffType == Modifier.MODIFIER_TYPE.DEBUFF && CheckModifier(Modifier.MODIFIER.Decently_Healthy))
        {
            NPCMessage m3 = new NPCMessage();
            m3.isObject = true;
            m3.readSpeed = 0.02f;
            m3.text = gameObject.GetComponent<EncounterActor>().GetName() + " ignored the " + mod.GetName() + " debuff because they're so healthy!";
            dialouge.Add(m3);

            decentlyHealthy = true;
        }

        if (!decentlyHealthy)
        {
            // Every MODIFIER value has a case. A value added without one would queue only the SHOW
            // and HIDE lines.
            switch (mod.modifier)
            {
                case Modifier.MODIFIER.Good_Vibes:


                    NPCMessage m = new NPCMessage();
                    m.isObject = true;
                    m.readSpeed = 0.02f;
                    m.text = gameObject.GetComponent<EncounterActor>().GetName() + " is feeling some GOOD VIBES right now!";

                    NPCMessage m2 = new NPCMessage();
                    m2.isObject = true;
                    m2.readSpeed = 0.02f;
                    m2.text = "They will heal for a few turns.";


                    dialouge.Add(m);
                    dialouge.Add(m2);
                    break;
                case Modifier.MODIFIER.Kudos:

                    m = new NPCMessage();
                    m.isObject = true;
                    m.readSpeed = 0.02f;
                    m.text = "KUDOS to " + gameObject.GetComponent<EncounterActor>().GetName() + " for being so talented!";
                    m2 = new NPCMessage();
                    m2.isObject = true;
                    m2.readSpeed = 0.02f;
                    m2.text = "They will deal double damage on their next turn.";

                    dialouge.Add(m);
                    dialouge.Add(m2);
                    break;
                case Modifier.MODIFIER.Muscle_Memory:
                    m = new NPCMessage();
                    m.isObject = true;
                    m.readSpeed = 0.02f;
                    m.text = gameObject.GetComponent<EncounterActor>().GetName() + "'s brain has been filled with new MUSCLE MEMORY.";
                    m2 = new NPCMessage();
                    m2.isObject = true;
                    m2.readSpeed = 0.02f;
                    m2.text = "All incoming damage is halved for them for a few turns.";

                    dialouge.Add(m);
                    dialouge.Add(m2);
                    break;
                case Modifier.MODIFIER.Decently_Healthy:
                    m = new NPCMessage();
                    m.isObject = true;
                    m.readSpeed = 0.02f;
                    m.text = gameObject.GetComponent<EncounterActor>().GetName() + " is feeling a bit healthier than normal.";
                    m2 = new NPCMessage();
                    m2.isObject = true;
                    m2.readSpeed = 0.02f;
                    m2.text = "They are immune to all debuffs for a couple turns.";

                    dialouge.Add(m);
                    dialouge.Add(m2);
                    break;
                case Modifier.MODIFIER.Emotional_Barrier:
                    m = new NPCMessage();
                    m.isObject = true;
                    m.readSpeed = 0.02f;
                    m.text = gameObject.GetComponent<EncounterActor>().GetName() + " is getting a little bit emotional and has grown an EMOTIONAL BARRIER.";
                    m2 = new NPCMessage();
                    m2.isObject = true;
                    m2.readSpeed = 0.02f;
                    m2.text = "They will have temporary health for a couple turns.";

                    dialouge.Add(m);
                    dialouge.Add(m2);
                    break;
                case Modifier.MODIFIER.Positive_Attitude:
                    m = new NPCMessage();
                    m.isObject = true;
                    m.readSpeed = 0.02f;
                    m.text = gameObject.GetComponent<EncounterActor>().GetName() + " has developed a POSITIVE ATTITUDE during these tough times.";
                    m2 = new NPCMessage();
                    m2.isObject = true;
                    m2.readSpeed = 0.02f;
                    m2.text = "Careful, they'll reflect damage for a couple turns.";

                    dialouge.Add(m);
                    dialouge.Add(m2);
                    break;
                case Modifier.MODIFIER.Existential_Crisis:
                    m = new NPCMessage();
                    m.isObject = true;
                    m.readSpeed = 0.02f;
                    m.text = gameObject.GetComponent<EncounterActor>().GetName() + " is having an EXISTENTIAL CRISIS!";
                    m2 = new NPCMessage();
                    m2.isObject = true;
                    m2.readSpeed = 0.02f;
                    m2.text = "They might hurt themselves instead of attacking for a few turns.";

                    dialouge.Add(m);
                    dialouge.Add(m2);
                    break;
                case Modifier.MODIFIER.Awkward_Silence:
                    m = new NPCMessage();
                    m.isObject = true;
                    m.readSpeed = 0.02f;
                    m.text = gameObject.GetComponent<EncounterActor>().GetName() + " said a joke, but no one laughed. They have created an AWKWARD SILENCE.";
                    m2 = new NPCMessage();
                    m2.isObject = true;
                    m2.readSpeed = 0.02f;
                    m2.text = "Their next turn will be skipped.";

                    dialouge.Add(m);
                    dialouge.Add(m2);
                    break;
                case Modifier.MODIFIER.Unconditional_Love:
                    m = new NPCMessage();
                    m.isObject = true;
                    m.readSpeed = 0.02f;
                    // Reads lover's GameObject name, so lover must already be set; ApplyLoverMod
                    // does this before applying.
                    m.text = gameObject.GetComponent<EncounterActor>().GetName() + " has grown UNCONDITIONAL LOVE for " + lover.gameObject.name + ".";
                    m2 = new NPCMessage();
                    m2.isObject = true;
                    m2.readSpeed = 0.02f;
                    m2.text = gameObject.GetComponent<EncounterActor>().GetName()+" will heal "+ lover.gameObject.name+" when attacking them for a few turns.";

                    dialouge.Add(m);
                    dialouge.Add(m2);
                    break;

                case Modifier.MODIFIER.Insecure:
                    m = new NPCMessage();
                    m.isObject = true;
                    m.readSpeed = 0.02f;
                    m.text = gameObject.GetComponent<EncounterActor>().GetName() + " starts to feel INSECURE in front their friends.";
                    m2 = new NPCMessage();
                    m2.isObject = true;
                    m2.readSpeed = 0.02f;
                    m2.text = "They'll take more damage for a few turns. How embarrasing.";

                    dialouge.Add(m);
                    dialouge.Add(m2);
                    break;

                case Modifier.MODIFIER.Butterflies:
                    m = new NPCMessage();
                    m.isObject = true;
                    m.readSpeed = 0.02f;
                    m.text = "BUTTERFLIES appear in " + gameObject.GetComponent<EncounterActor>().GetName() + "'s stomach and are trying to eat their way out.";
                    m2 = new NPCMessage();
                    m2.isObject = true;
                    m2.readSpeed = 0.02f;
                    m2.text = "They will now take damage for a few turns.";

                    dialouge.Add(m);
                    dialouge.Add(m2);
                    break;
                case Modifier.MODIFIER.Dumb_And_Dizzy:
                    m = new NPCMessage();
                    m.isObject = true;
                    m.readSpeed = 0.02f;
                    m.text = gameObject.GetComponent<EncounterActor>().GetName() + " is feeling a little DUMB AND DIZZY.";
                    m2 = new NPCMessage();
                    m2.isObject = true;
                    m2.readSpeed = 0.02f;
                    m2.text = "Their attacks might miss for a few turns.";

                    dialouge.Add(m);
                    dialouge.Add(m2);
                    break;
                case Modifier.MODIFIER.Stinky:
                    m = new NPCMessage();
                    m.isObject = true;
                    m.readSpeed = 0.02f;
                    m.text = gameObject.GetComponent<EncounterActor>().GetName() + " is really STINKY and nobody wants to be near them.";
                    m2 = new NPCMessage();
                    m2.isObject = true;
                    m2.readSpeed = 0.02f;
                    m2.text = "They will take damage when healed for a few turns.";

                    dialouge.Add(m);
                    dialouge.Add(m2);
                    break;


            }
        }

        NPCMessage hideMessage = new NPCMessage();
        hideMessage.text = "HIDE ICON";
        hideMessage.eventToPerform = show;


        dialouge.Add(hideMessage);
        
        EncounterController.currentEncounter.GetComponent<NPC>().AddDialouge(dialouge);
        // Sets isObject on every message in the NPC queue, including ones queued earlier, not just
        // this batch.
        foreach (NPCMessage message in EncounterController.currentEncounter.GetComponent<NPC>().GetDialogue())
        {
            message.isObject = true;
        }

        // Tells the event how many lines are in this batch. For example, 4 for a normal intro
        // (show, two lines, hide) and 3 for an ignored debuff.
        show.dialougeCount = dialouge.Count;
    }

    /// <summary>
    /// Builds the same SHOW, text, HIDE shape as the intro, but with one line per modifier and no
    /// sound. It has no final-fight check, so it runs whenever a modifier is removed.
    /// </summary>
    void UpdateNarratorWithRemoval(Modifier mod)
    {
        List<NPCMessage> dialouge = new List<NPCMessage>();

        Event_DisplayBuffIcon show = EncounterController.currentEncounter.gameObject.AddComponent<Event_DisplayBuffIcon>();
        show.iconDisplay = this;
        show.mod = mod.modifier;
        show.showing = false;
        NPCMessage showMessage = new NPCMessage();
        showMessage.text = "SHOW ICON";
        showMessage.eventToPerform = show;


        dialouge.Add(showMessage);

        modifierViewLocked = true;

        switch (mod.modifier)
        {
            case Modifier.MODIFIER.Good_Vibes:


                NPCMessage m = new NPCMessage();
                m.isObject = true;
                m.readSpeed = 0.02f;
                m.text = gameObject.GetComponent<EncounterActor>().GetName() + " is no longer feeling GOOD VIBES!";
                dialouge.Add(m);
                break;
            case Modifier.MODIFIER.Kudos:

                m = new NPCMessage();
                m.isObject = true;
                m.readSpeed = 0.02f;
                m.text = "KUDOS has been removed from " + gameObject.GetComponent<EncounterActor>().GetName() + " for being quite average.";
                dialouge.Add(m);
                break;
            case Modifier.MODIFIER.Muscle_Memory:
                m = new NPCMessage();
                m.isObject = true;
                m.readSpeed = 0.02f;
                m.text = gameObject.GetComponent<EncounterActor>().GetName() + "'s brain is feeling completely normal now.";

                dialouge.Add(m);
                break;
            case Modifier.MODIFIER.Decently_Healthy:
                m = new NPCMessage();
                m.isObject = true;
                m.readSpeed = 0.02f;
                m.text = gameObject.GetComponent<EncounterActor>().GetName() + " is no longer feeling DECENTLY HEALTHY.";

                dialouge.Add(m);
                break;
            case Modifier.MODIFIER.Emotional_Barrier:
                m = new NPCMessage();
                m.isObject = true;
                m.readSpeed = 0.02f;
                m.text = gameObject.GetComponent<EncounterActor>().GetName() + " has buried their emotions. An EMOTIONAL BARRIER is no longer required.";

                dialouge.Add(m);
                break;
            case Modifier.MODIFIER.Positive_Attitude:
                m = new NPCMessage();
                m.isObject = true;
                m.readSpeed = 0.02f;
                m.text = gameObject.GetComponent<EncounterActor>().GetName() + " is no longer feeling positive about the situation.";

                dialouge.Add(m);
                break;
            case Modifier.MODIFIER.Existential_Crisis:
                m = new NPCMessage();
                m.isObject = true;
                m.readSpeed = 0.02f;
                m.text = gameObject.GetComponent<EncounterActor>().GetName() + " has successfully brushed off the thoughts about their own existance.";

                dialouge.Add(m);
                break;
            case Modifier.MODIFIER.Awkward_Silence:
                m = new NPCMessage();
                m.isObject = true;
                m.readSpeed = 0.02f;
                m.text = gameObject.GetComponent<EncounterActor>().GetName() + " finally said something funny. They are no longer feeling awkward. At least for now.";
                dialouge.Add(m);
                break;
            case Modifier.MODIFIER.Unconditional_Love:
                m = new NPCMessage();
                m.isObject = true;
                m.readSpeed = 0.02f;
                m.text = gameObject.GetComponent<EncounterActor>().GetName() + " is no longer in love with " + lover.GetName() + ". No hard feelings.";

                dialouge.Add(m);
                break;

            case Modifier.MODIFIER.Insecure:
                m = new NPCMessage();
                m.isObject = true;
                m.readSpeed = 0.02f;
                m.text = "Someone gave " + gameObject.GetComponent<EncounterActor>().GetName() + " a compliment and their insecurities have been temporarily cured.";

                dialouge.Add(m);
                break;

            case Modifier.MODIFIER.Butterflies:
                m = new NPCMessage();
                m.isObject = true;
                m.readSpeed = 0.02f;
                m.text = gameObject.GetComponent<EncounterActor>().GetName() + "'s BUTTERFLIES have flown away. ";
                dialouge.Add(m);
                break;
            case Modifier.MODIFIER.Dumb_And_Dizzy:
                m = new NPCMessage();
                m.isObject = true;
                m.readSpeed = 0.02f;
                m.text = gameObject.GetComponent<EncounterActor>().GetName() + " is no longer feeling DUMB AND DIZZY.";

                dialouge.Add(m);
                break;
            case Modifier.MODIFIER.Stinky:
                m = new NPCMessage();
                m.isObject = true;
                m.readSpeed = 0.02f;
                m.text = gameObject.GetComponent<EncounterActor>().GetName() + " finally took a shower. They are no longer STINKY. ";

                dialouge.Add(m);
                break;
        }

        NPCMessage hideMessage = new NPCMessage();
        hideMessage.text = "HIDE ICON";
        hideMessage.eventToPerform = show;


        dialouge.Add(hideMessage);

        // Read as (friendly and health > 0) or (enemy and FP below max FP). For example, a
        // defeated friendly actor or an enemy at full FP gets no removal narration.
        if (GetComponent<FriendlyEncounterActor>() != null && GetComponent<FriendlyEncounterActor>().GetHealth() > 0 || (GetComponent<EnemyEncounterActor>() != null && GetComponent<EnemyEncounterActor>().GetCurrentFP() < GetComponent<EnemyEncounterActor>().GetMaxFP()))
        {
            EncounterController.currentEncounter.GetComponent<NPC>().AddDialouge(dialouge);
            foreach (NPCMessage message in EncounterController.currentEncounter.GetComponent<NPC>().GetDialogue())
            {
                message.isObject = true;
            }
        }
        // With no narration queued, no HIDE ICON line will take down the icon RemoveModifier showed.
        else
        {
            HideVisual();
        }
    }

    public void EnableKudos()
    {
        isKudos = true;
    }

    public void DisableKudos()
    {
        isKudos = false;
    }

    /// <summary>
    /// Clears only the Kudos or Insecure flag tied to the last shown modifier, then hides the icon.
    /// forceShowing and the lock are left for the caller; Update clears them before calling this.
    /// </summary>
    public void HideVisual()
    {
        if(modToShow != null)
        {
            switch(modToShow.modifier)
            {
                case Modifier.MODIFIER.Kudos:
                    isKudos = false;
                    break;
                case Modifier.MODIFIER.Insecure:
                    isInsecure = false;
                    break;
            }
        }
        if (iconViewer != null)
        {
            iconViewer.HideIcon();
        }
    }

    /// <summary>
    /// An activeTimer of 0 leaves forceShowing as it was and puts nothing on the countdown. Any
    /// other value forces the icon until Update's countdown passes zero, unless keepVisual holds
    /// it.
    /// </summary>
    public void ShowIcon(Modifier mod, float activeTimer = 0, bool keepVisual = false)
    {
        if(activeTimer != 0)
        {
            forceShowing = true;
        }
        modToShow = mod;
        this.keepVisual = keepVisual;
        visualTimer = activeTimer;
        switch (mod.modifier)
        {
            case Modifier.MODIFIER.Kudos:
                // Kudos shown while Insecure is set cancels Insecure instead of setting Kudos.
                if(isInsecure)
                {
                    isInsecure = false;
                }
                else
                {
                    isKudos = true;
                }
                break;
        }
        if (iconViewer != null)
        {
            iconViewer.DisplayIcon(mod.modifier);
        }
    }

    public void UpdateCooldowns()
    {
        // Each modifier is decremented first, and expired types are collected and removed in a
        // second pass, because RemoveModifier changes appliedModifiers. For example, a copy reset
        // to 3 is removed on the third call.
        List<Modifier.MODIFIER> toRemove = new List<Modifier.MODIFIER>();

        if (appliedModifiers == null)
        {
            return;
        }
        foreach (Modifier mod in appliedModifiers)
        {
            mod.DecreaseCooldown();
            if (mod.GetCurrentCooldown() <= 0)
            {
                toRemove.Add(mod.modifier);
            }
        }
        foreach (Modifier.MODIFIER remove in toRemove)
        {
            RemoveModifier(remove);
        }
    }

    /// <summary>
    /// Returns the first applied modifier of that type, or null. Unlike CheckModifier, it has no
    /// side effects.
    /// </summary>
    Modifier ContainsModifier(Modifier.MODIFIER modName)
    {
        if (appliedModifiers == null)
        {
            return null;
        }
        foreach (Modifier mod in appliedModifiers)
        {
            if (mod.modifier == modName)
            {
                return mod;
            }
        }
        return null;
    }

    /// <summary>
    /// Every true result also runs the modifier's effect, so each call can heal, damage or force an
    /// icon. UpdateNarratorWithIntro relies on this for Decently_Healthy.
    /// </summary>
    public bool CheckModifier(Modifier.MODIFIER modName)
    {
        Modifier mod = ContainsModifier(modName);
        if(mod != null)
        {
            PerformModifierEffect(mod);
        }
        return !(mod == null);
    }

    /// <summary>
    /// Every type but Kudos forces its icon for 0.6 s, and the view is locked in all cases. Only
    /// Good_Vibes (heal 10) and Butterflies (5 damage) do anything more here.
    /// </summary>
    void PerformModifierEffect(Modifier mod)
    {
        if (mod.modifier != Modifier.MODIFIER.Kudos)
        {
            ShowIcon(mod, .6f);
        }
        modifierViewLocked = true;

        switch (mod.modifier)
        {
            case Modifier.MODIFIER.Good_Vibes:
                // If the actor is not friendly, it must have EnemyEncounterActor. The boolean
                // passed to Heal differs between the two actor types.
                if (GetComponent<FriendlyEncounterActor>() != null)
                {
                    GetComponent<FriendlyEncounterActor>().Heal(10, true);
                }
                else
                {
                    GetComponent<EnemyEncounterActor>().Heal(10, false);
                }
                break;
            case Modifier.MODIFIER.Kudos:
                break;
            case Modifier.MODIFIER.Muscle_Memory:
                break;
            case Modifier.MODIFIER.Decently_Healthy:
                break;
            case Modifier.MODIFIER.Emotional_Barrier:
                break;
            case Modifier.MODIFIER.Positive_Attitude:
                break;
            case Modifier.MODIFIER.Existential_Crisis:
                break;
            case Modifier.MODIFIER.Awkward_Silence:
                break;
            case Modifier.MODIFIER.Unconditional_Love:
                break;

            case Modifier.MODIFIER.Insecure:
                break;

            case Modifier.MODIFIER.Butterflies:
                if (GetComponent<FriendlyEncounterActor>() != null)
                {
                    GetComponent<FriendlyEncounterActor>().TakeDamage(5, .15f);
                }
                else if (GetComponent<EnemyEncounterActor>() != null)
                {
                    GetComponent<EnemyEncounterActor>().TakeDamage(5, .15f);
                }
                break;
            case Modifier.MODIFIER.Dumb_And_Dizzy:
                break;
            case Modifier.MODIFIER.Stinky:
                break;
        }
    }
}
