/*
 * Runs a scripted text terminal as a numbered step machine: each frame, while canChangeLine is
 * true, runTerminal runs the case chosen by the static currentLine, and that case prints lines,
 * waits, clears the screen or spawns an input field. Typed text comes back through checkInput,
 * which strips punctuation, matches words with inputContains, stores answers in ZPlayerPrefs and
 * moves currentLine to the same step, the next one or another one. Steps that resume on their own
 * set canChangeLine and name the exact step to run next. Jumps made beside a printed last line
 * store one below the step wanted, as step 112 storing 114 so the script continues at 115. Saved
 * keys such as Checkpoint, GamesPlayedCount and the hasPlayed flags carry progress between
 * sessions. A quit request is refused at first, so a farewell can be printed before QuitGame runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// One component holds the whole script: boot screen, onboarding questions, the hub games, the
/// trust and system-access sequence, credits, song playback and the quit flow, all keyed on
/// currentLine.
/// </summary>
public class Terminal : MonoBehaviour
{
    /// <summary>
    /// Row of dashes printed under the hangman phrase, one "- " per letter of the player's name
    /// plus a fixed tail; case 81 empties it and case 82 rebuilds it on every redraw.
    /// </summary>
    private string guessLines = string.Empty;
    /// <summary>
    /// Save key of the hub game just finished; when GamesPlayedCount is incremented at steps 75, 88
    /// or 117 this key is set to 1, and that blocks the game in the step 58 menu.
    /// </summary>
    private string gameSaveID = string.Empty;
    /// <summary>
    /// Printed in the boot header at step -6; Start appends a developer suffix in dev mode.
    /// </summary>
    private string VersionNumber = "3.2.4";

    /// <summary>
    /// Set in Start to the running instance, so it points to whichever Terminal started last.
    /// </summary>
    public static Terminal terminal;
    [SerializeField] private GameObject outputField;
    [SerializeField] private GameObject buddyOutputField;
    [SerializeField] private GameObject inputField;
    [SerializeField] private GameObject scroller;
    [SerializeField] private Transform out_parent;
    [SerializeField] private float lineSpacing;

    /// <summary>
    /// Script cursor read by runTerminal and checkInput; being static it survives scene loads, so
    /// Start and step 1007 both reset it to startLine.
    /// </summary>
    public static int currentLine = 0;
    /// <summary>
    /// Gate for runTerminal: while false no step runs, so every printLine, getInput and glitch step
    /// stops the script until something sets it true again.
    /// </summary>
    public static bool canChangeLine;
    /// <summary>
    /// Created in Start and emptied at step -2; nothing else in this class adds to it.
    /// </summary>
    public List<string> inputList;
    /// <summary>
    /// First step run after Start, and the value step 1007 restores before reloading scene 0.
    /// </summary>
    public int startLine;
    /// <summary>
    /// True when the OS user name is in NameList.Names; step 18 uses it to choose between the two
    /// name prompts, and step 21's "no" answer sets it so the re-ask reads "then what is your
    /// name?".
    /// </summary>
    bool hasName = false;

    //Delay variables.
    float delayTime;
    /// <summary>
    /// Latches delayTime on the first delay() call of a wait, so the countdown is not reset each
    /// frame.
    /// </summary>
    bool isDelaying = false;

    //Game 1 -- Guess the Number variables.
    int numberToGuess;
    /// <summary>
    /// Same birthday number as numberToGuess but with the day digits first; step 70 accepts either
    /// one.
    /// </summary>
    int numberToGuessDayFirst;
    /// <summary>
    /// Counted per round; steps 65, 67 and 69 zero it, and the guess handlers use it to pick vague
    /// replies for the first two guesses and the birthday hint on the third.
    /// </summary>
    int numberOfGuesses;

    //Game 2 -- Hangman variables.
    string phraseToGuess;
    /// <summary>
    /// Misses and hits from step 83; a letter in either list is refused as already guessed.
    /// </summary>
    List<char> wrongLetters;
    List<char> correctLetters;
    string hangmanOutput;
    /// <summary>
    /// Set to 6 at step 80 and lowered by one per miss; step 82 picks the gallows drawing from it,
    /// and values of 0 or less use the full drawing.
    /// </summary>
    int hangLivesLeft;
    /// <summary>
    /// Misses rebuilt from wrongLetters on each redraw, three characters per letter with a line
    /// break after twelve.
    /// </summary>
    string lettersUsed;
    /// <summary>
    /// Revealed phrase rebuilt on each redraw; the win check compares it to phraseToGuess with
    /// spaces removed.
    /// </summary>
    string phraseLetters;
    /// <summary>
    /// False until the first, slow-typed board is drawn; later redraws at step 82 use speed 0 and
    /// show guesses.
    /// </summary>
    bool hasLoadedHangman;

    //Game 3 -- Rock, Papers, Scissors variables.
    public GameObject RPSController;
    /// <summary>
    /// The spawned rock-paper-scissors controller; step 94 creates it only when this is null, and
    /// steps 97 and 99 read and drive it.
    /// </summary>
    GameObject RPSControllerInstance;
    /// <summary>
    /// Prompt shown at step 95; step 96 swaps in an error message and steps 93 and 97 restore the
    /// default.
    /// </summary>
    string RPSOutput;

    //Game 4 -- (MODIFIED VERSION) Fun with words.
    List<string> fwWords;
    /// <summary>
    /// Stanza index for step 147: -1 prints the generated notice, 0 to 2 the middle stanzas, and
    /// anything else the closing stanza; step 148 raises it until it reaches 3.
    /// </summary>
    int fwCurrentLine;
    public GameObject debugText;

    //Sound effects.
    public AudioClip glitchSound;

    //Ending sequence variables.
    public static bool loadingTextAdventure;
    /// <summary>
    /// Static flags reset in Start; step 0 reads them to load the adventure world or jump to the
    /// credits at 1000.
    /// </summary>
    public static bool loadingCredits;

    //Secret endings.
    private int helloCount = 0;
    /// <summary>
    /// Seconds since the buddy was created or last seen: Start loads the gap since the saved quit
    /// time, Update adds frame time, and step 103 turns it into hours, minutes and seconds.
    /// </summary>
    double friendshipTimer;

    private bool buddyExists = false;
    /// <summary>
    /// Extra " you're sure" repeats in step 124's reply, capped at 7.
    /// </summary>
    private int sureCount = 0;
    /// <summary>
    /// Set by the answer at step 158; steps 159, 165 and 168 branch on it.
    /// </summary>
    private bool trustsPlayer;

    /// <summary>
    /// Returned by WantsToQuit; false refuses the application quit until the farewell path in
    /// Update sets it.
    /// </summary>
    public static bool canQuit;

    string input;
    /// <summary>
    /// Last word or two-word phrase matched by inputContains; later steps read it as the player's
    /// chosen color, month, animal, season or throw.
    /// </summary>
    string keyword;
    /// <summary>
    /// Multi-word entries such as "i guess" or "of course" match only through inputContains' check
    /// of two adjacent words; longer phrases never match.
    /// </summary>
    static string[] yesResponses = { "y", "yes", "yeah", "yup", "yep", "ja", "ye", "sure", "ok", "okay", "alright", "fine", "yea", "duh", "obviously",
                            "alrighty", "i guess", "kinda", "kind of", "totally", "fo sho", "roger", "yiss", "probably", "of course", "ya", "yas",
                            "you bet", "okey", "uh huh", "absolutely", "poggers"};
    static string[] noResponses = { "n", "no", "nope", "nein", "nah", "not really", "naw", "negative", "nuh uh", "na", "meh" };
    /// <summary>
    /// Greetings that step 13 accepts as keyword; "whats up" and "whats poppin" are written without
    /// apostrophes because checkInput strips them first, and step 14 puts the apostrophe back.
    /// </summary>
    static string[] helloResponses = { "hello", "hi", "hey", "sup", "whats up", "yo", "hola", "heyo", "hiya", "yo", "howdy", "greetings", "ayo", "wassup", "whats poppin" };
    /// <summary>
    /// Only these colors are accepted at step 30, and four of them are turned down as boring.
    /// </summary>
    static string[] colors = { "red", "blue", "green", "yellow", "orange", "purple", "pink", "black", "white", "brown", "gray" };
    /// <summary>
    /// Recognised at step 30 only to give a "too advanced" reply; none is ever saved.
    /// </summary>
    static string[] advancedColors = { "teal", "indigo", "silver", "aquamarine", "rose", "gold", "maroon", "violet", "burgundy", "aqua", "auburn", "bronze", "cyan",
                                "crimson", "mint", "mustard", "olive", "sapphire", "vermillion" };
    /// <summary>
    /// Lowercase names that step 33 accepts; steps 36, 69 and BirthdayWorks map them back to
    /// numbers.
    /// </summary>
    static string[] months = { "january", "february", "march", "april", "may", "june", "july", "august", "september", "october", "november", "december" };
    static string[] seasons = { "spring", "summer", "fall", "autumn", "winter" };
    static string[] rockPaperScissors = { "rock", "paper", "scissors" };
    /// <summary>
    /// Removed from every input except at step 167; name checks test the unstripped copy against
    /// this list.
    /// </summary>
    static string[] punctuations = { "!", "@", "#", "$", "%", "^", "&", "*", "(", ")", "-", "_", "=", "+", ";", ":", "'", ",", "<", ">", ".", "?", "/", "[", "]", "\\", "\"", "{", "}", "|", "`", "~" };
    /// <summary>
    /// Used to reject names containing a digit and hangman guesses that are digits.
    /// </summary>
    static string[] numbers = { "0", "1", "2", "3", "4", "5", "6", "7", "8", "9" };
    string helloWord;

    [SerializeField]
    private GameObject anekomLogo;

    [SerializeField]
    private GameObject mouseIcon;

    //Time tracking
    private bool trackingChapterTime = false;
    /// <summary>
    /// Seconds spent in the ROM; step 0 resumes it from Chapter1_Time and QuitGame saves it back
    /// when currentLine is not negative.
    /// </summary>
    private float currentChapterTime = 0f;

    //Wishlist
    private bool wishlisted = false;


    //"Monday, April 2nd" variables
    [SerializeField]
    private GameObject spreadSheetGame;

    /// <summary>
    /// The spreadsheet spawned at step 142; step 130 destroys it when the modified hub is shown
    /// again.
    /// </summary>
    GameObject spawnedSpreadsheet = null;

    //Play a song after a puzzle
    bool playingSong;
    /// <summary>
    /// Song chosen by the Play command; runTerminal counts down songStartDelay before playing it
    /// and songEndDelay after it ends.
    /// </summary>
    SongPlayer.Song currentSong;
    float songStartDelay = 0f;
    float songEndDelay = 0f;

    //Performing credits
    bool performingCredits = false;
    [SerializeField]
    CreditsController credits;

    // Start is called before the first frame update
    void Start()
    {
        // Start runs once per scene load and prepares both the instance and the static state a new
        // session needs.
        if (PlayerPrefReset.DevMode)
        {
            VersionNumber += " DEVELOPER EDITION";
        }

        // Fixed volume for the terminal's own audio source, which plays the glitch sound and is
        // switched off while a song plays.
        GetComponent<AudioSource>().volume = .175f;
        terminal = this;

        // Statics keep their values across scene loads, so the cursor and gate are reset here
        // rather than relying on initialisers.
        currentLine = startLine;
        canChangeLine = true;

        wrongLetters = new List<char>();
        correctLetters = new List<char>();
        fwWords = new List<string>();

        // The scroller needs the output parent to scroll and jump to the newest line.
        scroller.GetComponent<ScrollRectFixed>().outputParent = out_parent;

        inputList = new List<string>();

        // Clear any ending or credit request left over from the previous scene.
        loadingCredits = false;
        loadingTextAdventure = false;
        canQuit = false;

        mouseIcon.SetActive(true);

        // Seed the counter so later GetInt + 1 updates start at zero.
        if (!ZPlayerPrefs.HasKey("GamesPlayedCount"))
        {
            ZPlayerPrefs.SetInt("GamesPlayedCount", 0);
        }

        //Friendship tracker
        buddyExists = ZPlayerPrefs.GetInt("buddyExists") == 1;
        // A stored quit time only counts while a buddy exists; otherwise the friendship clock
        // starts at zero.
        if (buddyExists && ZPlayerPrefs.HasKey("PreviousDate_Year"))
        {
            int prevDate_Year = ZPlayerPrefs.GetInt("PreviousDate_Year");
            int prevDate_Month = ZPlayerPrefs.GetInt("PreviousDate_Month");
            int prevDate_Day = ZPlayerPrefs.GetInt("PreviousDate_Day");
            int prevDate_Hour = ZPlayerPrefs.GetInt("PreviousDate_Hour");
            int prevDate_Minute = ZPlayerPrefs.GetInt("PreviousDate_Minute");
            int prevDate_Second = ZPlayerPrefs.GetInt("PreviousDate_Second");

            // Rebuild the last quit time from the six separate keys QuitGame wrote.
            System.DateTime prevDate = new System.DateTime(prevDate_Year, prevDate_Month, prevDate_Day, prevDate_Hour, prevDate_Minute, prevDate_Second);
            System.DateTime curDate = System.DateTime.Now;

            System.TimeSpan timeDifference = curDate - prevDate;

            // Whole elapsed seconds become the starting value Update keeps adding to; a gap of 1
            // day, 1 hour, 1 minute and 1 second gives 90061.
            friendshipTimer = timeDifference.TotalSeconds;
        }
        else
        {
            friendshipTimer = 0;
        }

        //Locks both inventory and pause systems for 2.5D
        Player2DInventory.Inventory.locked = true;
        PauseController_2D.LockPause();
    }

    // Update is called once per frame
    void Update()
    {
        // The script step runs first each frame; the timers and quit check below follow it.
        runTerminal();

        // Debug readout of the current step number.
        debugText.GetComponent<Text>().text = "Line: " + currentLine.ToString();

        //Increase friendship time
        if (buddyExists)
        { friendshipTimer += Time.deltaTime; }

        //Increase chapter time
        if (trackingChapterTime)
        { currentChapterTime += Time.deltaTime; }

        //Gracefull quit text.
        if (isQuitting)
        {
            // Quitting before the greeting at step 14, or from the OS steps below zero, skips any
            // farewell and quits at once.
            if (currentLine < 14)
            {
                QuitGame();
            }
            else if (currentLine <= 22 && currentLine > 12)
            {
                printLine("Ok bye!", 1.0f, 0.015f, true, true);
            }
            else
            {
                // Two outcomes, 0 or 1, picking a farewell that uses the saved name or a generic
                // one.
                int choice = UnityEngine.Random.Range(0, 2);
                if (choice == 0)
                { printLine("Ok bye " + ZPlayerPrefs.GetString("Player_Name") + "!", 1.0f, 0.025f, true, true); }
                else if (choice == 1)
                { printLine("Come back soon! :)", 1.0f, 0.025f, true, true); }
            }

            // Parks the script just below -665; the farewell's completion moves it there, and that
            // step calls QuitGame.
            currentLine = -666;
            isQuitting = false;
            // From now on WantsToQuit returns true, so the Application.Quit inside QuitGame goes
            // through.
            canQuit = true;
        }
    }

    /// <summary>
    /// Advances the script by one step per frame; song playback and the credits take over entirely
    /// and return early, otherwise the switch runs only while canChangeLine is true.
    /// </summary>
    void runTerminal()
    {
        if (playingSong)
        {
            // Keeps the normal script frozen for the whole song, including its start and end
            // pauses.
            canChangeLine = false;

            // Countdown set to 2.75 seconds by the Play command; the song starts on the frame it
            // reaches zero.
            if (songStartDelay > 0)
            {
                songStartDelay -= Time.deltaTime;
                if (songStartDelay <= 0)
                {
                    // The terminal's own audio source is muted so only the song player is heard.
                    GetComponent<AudioSource>().enabled = false;
                    SongPlayer.player.Play(currentSong);
                }
            }

            if (songStartDelay <= 0)
            {
                if (!SongPlayer.player.SongEnded())
                {
                    if (SongPlayer.player.NextLyricReady())
                    {
                        // Lyrics are pulled one at a time when the player says the next is due; a
                        // "CLEAR" lyric wipes the screen instead of printing.
                        LyricData curLyric = SongPlayer.player.GetNextLyricData();

                        if (curLyric.lyric == "CLEAR")
                        { clearScreen(); }
                        else
                        { printLine(curLyric.lyric, 0f, curLyric.outspeed, true, false); }
                    }

                    // Escape stops the song early, which then takes the same ending path as a song
                    // that finished.
                    if (Input.GetKeyDown(KeyCode.Escape))
                    {
                        SongPlayer.player.Stop();
                    }
                }
            }

            if (SongPlayer.player.SongEnded())
            {
                // After the song ends the terminal audio comes back and a second 2.75 second pause
                // runs down.
                GetComponent<AudioSource>().enabled = true;
                songEndDelay -= Time.deltaTime;

                if (songEndDelay <= 0)
                {
                    SongPlayer.player.Stop();
                    playingSong = false;
                    // clearScreen adds one, so the script resumes at -6 and reprints the boot
                    // header.
                    currentLine = -7;
                    clearScreen();
                    delay(0.75f);
                }
            }

            return;
        }

        // While the credits object runs, the script is frozen with nothing else done.
        if (performingCredits )
        {
            canChangeLine = false;
            return;
        }

        if (canChangeLine)
        {
            switch (currentLine)
            {
                ////BIOS
                case -6:
                    // Boot screen steps -6 to -1 print the OS header, optional song notice and
                    // help hint, then wait at -4 for commands.
                    printLine("Anekom Official OS [Version " + VersionNumber + "]", 0f, 0.05f);
                    printLine("(c)1982 Anekom Software Inc. All rights reserved.", 1f, 0.05f, true);
                    break;
                case -5:
                    // The song notice shows once; clearing the flag stops it on the next boot.
                    if(ZPlayerPrefs.GetInt("SongFound") == 1)
                    {
                        printLine(string.Empty, 0f, 0.015f);
                        printLine("NEW SONG IS NOW AVAILABLE.", 1.0f, 0.05f);
                        ZPlayerPrefs.SetInt("SongFound", 0);
                    }
                    printLine(string.Empty, 0f, 0.015f);
                    printLine("Enter HELP for more assistance.", 1f, 0.05f, true);
                    printLine(string.Empty, 0f, 0.015f);
                    break;
                case -4:
                    // In game section 3 the prompt is taken over: after this line completes the
                    // script moves to -60, which autotypes the run command.
                    if (ZPlayerPrefs.GetInt("GameSection") == 3)
                    {
                        printLine("SYSTEM WARNING: Input has been overridden by [ID: (" + ZPlayerPrefs.GetString("Buddy_Name").ToUpper() + ")]", 0.5f, 0.0f, true);
                        currentLine = -61;
                    }
                    else
                    {
                        getInput();
                    }
                    break;
                case -3:
                    printLine("..............", 1.5f, 0.25f, true);
                    break;
                case -2:
                    // Clears the screen and the input history before the wait at -1.
                    clearScreen();
                    inputList.Clear();
                    break;
                case -1:
                    delay(3f);
                    break;

                ////LOAD START
                case 0:
                    // Step 0 picks one of three starts: the adventure (when run from the OS), the
                    // credits, or the buddy program itself.
                    if (loadingTextAdventure)
                    {
                        if (ZPlayerPrefs.GetInt("GameSection") == 1)
                        { //2.5D
                            // Without a saved scene the text adventure component on this object
                            // takes over and this terminal turns itself off.
                            if(!ZPlayerPrefs.HasKey("SceneID"))
                            {
                                GetComponent<TextAdventure>().enabled = true;
                                GetComponent<Terminal>().enabled = false;
                            }
                            else
                            {
                                mouseIcon.SetActive(false);
                                WorldLoader_2D.LoadWorld();
                            }
                        }
                        else
                        { //2.5/3D
                            mouseIcon.SetActive(false);
                            WorldLoader_2_5.worldLoader.LoadWorld();
                        }
                    }
                    else if (loadingCredits)
                    {
                        // Direct jump with the gate set, so step 1000 runs on the next frame.
                        currentLine = 1000;
                        canChangeLine = true;
                    }
                    else
                    {
                        trackingChapterTime = true;
                        // Chapter time resumes from the saved total so it accumulates across
                        // sessions.
                        if(ZPlayerPrefs.HasKey("Chapter1_Time"))
                        {
                            currentChapterTime = ZPlayerPrefs.GetFloat("Chapter1_Time");
                        }
                        else
                        {
                            currentChapterTime = 0;
                        }

                        // Checkpoint exists only after step 12 has run once, so its presence marks
                        // a returning player.
                        if (!ZPlayerPrefs.HasKey("Checkpoint"))
                        {
                            printLine("WELCOME TO...", 1.5f, 0.015f, true);
                        }
                        else
                        {
                            printLine("WELCOME BACK TO...", 1.5f, 0.015f, true);
                        }
                    }
                    break;
                case 1:
                    printLine("______             _      _          _____  _              __   _____  _____    ___ ", 0f, 0.1f);
                    printLine("| ___ \\           | |    | |        /  ___|(_)            /  | |  _  ||  _  |  /   |", 0f, 0.1f);
                    printLine("| |_/ / _   _   __| |  __| | _   _  \\ `--.  _  _ __ ___   `| | | |_| | \\ V /  / /| |", 0f, 0.1f);
                    printLine("| ___ \\| | | | / _` | / _` || | | |  `--. \\| || '_ ` _ \\   | | \\____ | / _ \\ / /_| |", 0f, 0.1f);
                    printLine("| |_/ /| |_| || (_| || (_| || |_| | /\\__/ /| || | | | | | _| |_.___/ /| |_| |\\___  |", 0f, 0.1f);
                    printLine("\\____/  \\__,_| \\__,_| \\__,_| \\__, | \\____/ |_||_| |_| |_| \\___/\\____/ \\_____/    |_/", 0f, 0.1f);
                    printLine("                              __/ |", 0f, 0.1f);
                    printLine("                             |___/ ", 0f, 0.1f);
                    printLine("=====================================================================================", 1.5f, 0.1f, true);
                    break;
                case 2:
                    printLine("Buddy Simulator 1984 [Version 4.2.199]", 2f, 0f, true);
                    break;
                case 3:
                    printLine("Copyright(c) 1984 Quiet Harbor Games.", 2f, 0f, true);
                    break;
                case 4:
                    // New players see the introduction; returning players go to the post-game
                    // resume steps starting at -403.
                    if (!ZPlayerPrefs.HasKey("Checkpoint"))
                    {
                        printLine(string.Empty, 0f, 0.015f);
                        printLine("GREETINGS NEW USER!", 0f, 0.015f);
                        printLine("Thank you for installing BUDDY SIMULATOR 1984!", 0f, 0.015f);
                        printLine("Buddy Simulator 1984 simulates the experience of hanging out with a best buddy.", 0f, 0.015f);
                        printLine("Your buddy learns from you, constantly adapting to your interests and your personality.", 0f, 0.015f);
                        printLine("But most importantly, your buddy can play games with you!", 0f, 0.015f, true);
                    }
                    else
                    {
                        currentLine = -403;
                        canChangeLine = true;
                    }
                    break;
                case 5:
                    printLine("WARNING: Game experience may vary.", 2f, 0.015f, true);
                    break;
                case 6:
                    printLine("To begin, please enter the name of your new buddy below.", 0f, 0.015f, true);
                    break;
                case 7:
                    // Steps 7 and 8 both wait for input: 7 for the buddy name, 8 for the yes or no
                    // confirmation.
                    getInput();
                    break;
                case 8:
                    getInput();
                    break;
                case 9:
                    // The name printed here was saved by checkInput at step 7.
                    printLine("Creating new buddy " + ZPlayerPrefs.GetString("Buddy_Name"), 1f, 0f);
                    printLine(".................", 2.5f, 0.25f, true);
                    break;
                case 10:
                    // The buddy's birthday is set to the day it is created, and buddyExists starts
                    // the friendship clock in Update.
                    var day = System.DateTime.Today.Day;
                    var month = System.DateTime.Today.Month;
                    ZPlayerPrefs.SetInt("Buddy_BirthMonth", month);
                    ZPlayerPrefs.SetInt("Buddy_BirthDay", day);
                    ZPlayerPrefs.SetInt("buddyExists", 1);
                    ZPlayerPrefs.SetInt("Buddy_Points", 0);
                    buddyExists = true;
                    SteamAchievementUnlock.UnlockAchievement(SteamAchievementUnlock.Achievement.WAKEY_WAKEY);
                    // clearScreen moves the script on to the four-second wait at step 11.
                    clearScreen();
                    break;
                case 11:
                    delay(4f);
                    break;
                case 12:
                    // First checkpoint; the resume step -400 jumps straight back here rather than
                    // printing a welcome-back line.
                    ZPlayerPrefs.SetInt("Checkpoint", currentLine);
                    printLine("...hello?", 0f, 0.05f, true, true);
                    break;
                case 13:
                    getInput();
                    break;
                case 14:
                    // keyword holds the greeting matched at step 13, or "hello" when none matched;
                    // two-word greetings get their apostrophe back.
                    if (keyword.Contains("whats up"))
                    { ZPlayerPrefs.SetString("Player_Greet", "what's up"); }
                    else if (keyword.Contains("whats poppin"))
                    { ZPlayerPrefs.SetString("Player_Greet", "what's poppin"); }
                    else
                    { ZPlayerPrefs.SetString("Player_Greet", keyword.ToLower()); }

                    printLine("Oh, " + ZPlayerPrefs.GetString("Player_Greet", keyword) + "! My name is " + ZPlayerPrefs.GetString("Buddy_Name") + ", and I'm your new buddy.", 1f, 0.02f, true, true);
                    break;
                case 15:
                    printLine("Thanks for waking me up.", 0.5f, 0.02f, true, true);
                    break;
                case 16:
                    MemoryManager.CaptureMemory(MemoryManager.MemoryID.Hello);
                    // The OS account name, capitalised, is looked up in NameList.Names; only a hit
                    // leads to the "Are you ...?" question.
                    hasName = NameList.Names.Contains(FirstCharToUpper(System.Environment.UserName));
                    if (hasName)
                    {
                        printLine("Are you " + FirstCharToUpper(System.Environment.UserName) + "?", 0.05f, 0.02f, true, true);
                    }
                    else
                    {
                        // With no name match, steps 16 and 17 are skipped: the script resumes at
                        // 18 with the plain name question.
                        currentLine += 2;
                        canChangeLine = true;
                    }
                    break;
                case 17:
                    getInput();
                    break;
                case 18:
                    if (hasName)
                    { printLine("Oh, then what is your name?", 0.05f, 0.02f, true, true); }
                    else
                    { printLine("What is your name?", 0.05f, 0.02f, true, true); }
                    break;
                case 19:
                    getInput();
                    break;
                case 20:
                    printLine("Your name is " + ZPlayerPrefs.GetString("Player_Name") + "?", 0.05f, 0.02f, true, true);
                    break;
                case 21:
                    getInput();
                    break;
                case 22:
                    // Case-insensitive comparison of the saved player and buddy names.
                    if (ZPlayerPrefs.GetString("Player_Name").ToLower().Equals(ZPlayerPrefs.GetString("Buddy_Name").ToLower()))
                    { printLine("Wow! That's my name too!", 0.25f, 0.02f, true, true); }
                    else
                    { printLine("It’s a pleasure to meet you, " + ZPlayerPrefs.GetString("Player_Name") + ".", 0.25f, 0.02f, true, true); }
                    break;
                case 23:
                    printLine("I can already tell that we are going to become great pals.", 1f, 0.02f, true, true);
                    break;
                case 24:
                    // Checkpoints are saved on the step that asks, so a resumed session repeats
                    // the question.
                    ZPlayerPrefs.SetInt("Checkpoint", currentLine);
                    printLine("I am excited to begin playing games with you.", 1f, 0.02f, true, true);
                    break;
                case 25:
                    printLine("But before we start, I must ask you a couple questions to", 0f, 0.02f, true, true);
                    break;
                case 26:
                    printLine("help me learn more about you.", 1.5f, 0.02f, true, true);
                    break;
                case 27:
                    printLine("And don’t worry, they won’t get too personal.", 1f, 0.02f, true, true);
                    break;
                case 28:
                    printLine("Let’s start with a simple one.", 1f, 0.02f, true, true);
                    break;
                case 29:
                    printLine("What is your favorite color?", 0.5f, 0.02f, true, true);
                    break;
                case 30:
                    getInput();
                    break;
                case 31:
                    printLine("I like " + ZPlayerPrefs.GetString("Player_Color") + ".", 0.5f, 0.02f, true, true);
                    break;
                case 32:
                    ZPlayerPrefs.SetInt("Checkpoint", currentLine);
                    printLine("What month is your birthday in?", 0.5f, 0.02f, true, true);
                    break;
                case 33:
                    getInput();
                    break;
                case 34:
                    printLine("Ok great. How about the day?", 0.05f, 0.02f, true, true);
                    break;
                case 35:
                    getInput();
                    break;
                case 36:
                    // Maps the saved month name back to 1 to 12; a name not in the list leaves 0.
                    int monthNumber = 0;
                    //Convert months into number
                    switch (ZPlayerPrefs.GetString("Player_Month").ToLower())
                    {
                        case "january":
                            monthNumber = 1;
                            break;
                        case "february":
                            monthNumber = 2;
                            break;
                        case "march":
                            monthNumber = 3;
                            break;
                        case "april":
                            monthNumber = 4;
                            break;
                        case "may":
                            monthNumber = 5;
                            break;
                        case "june":
                            monthNumber = 6;
                            break;
                        case "july":
                            monthNumber = 7;
                            break;
                        case "august":
                            monthNumber = 8;
                            break;
                        case "september":
                            monthNumber = 9;
                            break;
                        case "october":
                            monthNumber = 10;
                            break;
                        case "november":
                            monthNumber = 11;
                            break;
                        case "december":
                            monthNumber = 12;
                            break;
                    }

                    var targetYear = System.DateTime.Now.Year;

                    // A 29 February birthday is moved forward to the next leap year so the date
                    // can be built.
                    if (monthNumber == 2 && ZPlayerPrefs.GetInt("Player_Day") == 29)
                    {
                        while (!DateTime.IsLeapYear(targetYear))
                        {
                            targetYear++;
                        }
                    }

                    DateTime nextBirthday = new System.DateTime(targetYear, monthNumber, ZPlayerPrefs.GetInt("Player_Day"));

                    // DateTime.Today has no time part, so a birthday today is not earlier and
                    // gives 0 days.
                    if (DateTime.Today > nextBirthday)
                    {
                        nextBirthday = nextBirthday.AddYears(1);
                    }

                    // Whole days to the next birthday: today at month 3 day 1 with a birthday at
                    // month 3 day 11 gives 10.
                    int daysUntil = (nextBirthday - DateTime.Today).Days;

                    if (daysUntil == 0)
                    {
                        printLine("Wow! Happy Birthday!", 0.5f, 0.02f, true, true);
                    }
                    else
                    {
                        printLine("Wow, that's only " + daysUntil.ToString() + " days away!", 0.5f, 0.02f, true, true);
                    }

                    break;
                case 37:
                    printLine("Now get ready, this one’s a tough one.", 0.75f, 0.02f, true, true);
                    break;
                case 38:
                    ZPlayerPrefs.SetInt("Checkpoint", currentLine);
                    printLine("What is your favorite animal?", 0.05f, 0.02f, true, true);
                    break;
                case 39:
                    getInput();
                    break;
                case 40:
                    printLine("One more question. This one’s extremely important, so choose carefully.", 1.25f, 0.02f, true, true);
                    break;
                case 41:
                    ZPlayerPrefs.SetInt("Checkpoint", currentLine);
                    printLine("If you had a pet " + ZPlayerPrefs.GetString("Player_Animal") + ", what would you name it?", 0.05f, 0.02f, true, true);
                    break;
                case 42:
                    getInput();
                    break;
                case 43:
                    printLine(FirstCharToUpper(ZPlayerPrefs.GetString("Animal_Name")) + " the " + ZPlayerPrefs.GetString("Player_Animal") + ". Sounds like it would make a great buddy :)", 1.15f, 0.02f, true, true);
                    break;
                case 44:
                    printLine("Thanks for answering those questions. You did a great job!", 0.75f, 0.02f, true, true);
                    break;
                case 45:
                    printLine("As a thanks, I have a little surprise for you...", 1.25f, 0.02f, true, true);
                    break;
                case 46:
                    // Glitch step: the gate is closed, the sound plays, the camera animator gets
                    // "ColorShake" and the screen color changes; this step does not move
                    // currentLine itself.
                    canChangeLine = false;
                    GetComponent<AudioSource>().PlayOneShot(glitchSound);
                    Camera.main.GetComponent<Animator>().SetTrigger("ColorShake");
                    GetComponent<ColorChanger>().ChangeColor();
                    break;
                case 47:
                    printLine("It’s your favorite color!", 0.75f, 0.02f, true, true);
                    break;
                case 48:
                    // Passes over this step with no output, straight to 49.
                    currentLine++;
                    canChangeLine = true;
                    break;
                case 49:
                    printLine("Now that we’re done with all the boring stuff, let’s have some fun.", 1f, 0.02f, true, true);
                    break;
                case 50:
                    // Checkpoint saved before the hub is loaded, so resuming returns to the hub.
                    ZPlayerPrefs.SetInt("Checkpoint", currentLine);
                    printLine("[loading GAME HUB]", 0f, 0.015f, true);
                    break;
                case 51:
                    printLine("...............", 1.25f, 0.2f, true);
                    break;
                case 52:
                    clearScreen();
                    break;
                case 53:
                    delay(1f);
                    break;
                case 54:
                    printLine(string.Empty, 0f, 0.015f);
                    printLine("GAME HUB", 0f, 0.015f);
                    printLine("---------", 0f, 0.015f);
                    printLine("[1] - Guess the Number", 0f, 0.015f);
                    printLine("[2] - Hangman", 0f, 0.015f);
                    printLine("[3] - Rock, Paper, Scissors", 0f, 0.015f);
                    printLine(string.Empty, 0f, 0.015f);
                    printLine("Tip: Type in the number of what game you want to play.", 0f, 0.015f);
                    printLine(string.Empty, 1f, 0.015f, true);

                    // After the hub is drawn, a count of 3 sends the script to the "played them
                    // all" talk at 118, and 4 or more to 153.
                    if (ZPlayerPrefs.GetInt("GamesPlayedCount") == 3)
                    { currentLine = 117; }

                    if (ZPlayerPrefs.GetInt("GamesPlayedCount") >= 4)
                    { currentLine = 152; }
                    break;
                case 55:
                    // Returning to the hub after a game uses the short prompt and jumps so the
                    // next step is the input at 58.
                    if (ZPlayerPrefs.GetInt("GamesPlayedCount") > 0)
                    {
                        printLine("That was fun. What should we play now?", 0.05f, 0.02f, true, true);
                        currentLine = 57;
                    }
                    else
                    {
                        printLine("So this is the game hub.", 0.5f, 0.02f, true, true);
                    }
                    break;
                case 56:
                    printLine("Here you can pick which games you want us to play.", 0.5f, 0.02f, true, true);
                    break;
                case 57:
                    printLine("Which one should we try out?", 0.05f, 0.02f, true, true);
                    break;
                case 58:
                    // Game choice; checkInput's step 58 sends the script to 59, 76, 89 or 137.
                    getInput();
                    break;

                //////Guess the Number
                case 59:
                    printLine("[loading GUESS THE NUMBER]", 0f, 0.015f, true);
                    break;
                case 60:
                    printLine("...............", 0.35f, 0.12f, true);
                    break;
                case 61:
                    clearScreen();
                    break;
                case 62:
                    printLine("GUESS THE NUMBER", 0f, 0.015f);
                    printLine("-----------------", 0f, 0.015f);
                    printLine("Instructions: Guess the number that " + ZPlayerPrefs.GetString("Buddy_Name") + " is thinking of.", 0f, 0.015f);
                    printLine(string.Empty, 0f, 0.015f);
                    printLine("To begin type START", 0f, 0.015f, true);
                    printLine(string.Empty, 0f, 0.015f);
                    break;
                case 63:
                    getInput();
                    break;
                case 64:
                    clearScreen();
                    break;
                case 65:
                    // Round one; the guess is handled at step 66.
                    printLine("I'm thinking of a number from 1 to 10. Guess!", 0f, 0.02f, true, true);
                    numberOfGuesses = 0;
                    numberToGuess = UnityEngine.Random.Range(1, 10);
                    break;
                case 66:
                    getInput();
                    break;
                case 67:
                    printLine("Okay, now I'm thinking of a number from 1 to 15. Guess again!", 0f, 0.02f, true, true);
                    numberOfGuesses = 0;
                    // Round two uses a wider range and the same handler pattern at step 68.
                    numberToGuess = UnityEngine.Random.Range(1, 15);
                    break;
                case 68:
                    getInput();
                    break;
                case 69:
                    printLine("Now I'm thinking of a number from 1 to 10,000.", 0f, 0.02f, true, true);
                    numberOfGuesses = 0;
                    // Round three's number is the player's birthday, built from the saved month
                    // and day.
                    int monthParsed = 0;
                    //Convert months into number
                    switch (ZPlayerPrefs.GetString("Player_Month"))
                    {
                        case "january":
                            monthParsed = 1;
                            break;
                        case "february":
                            monthParsed = 2;
                            break;
                        case "march":
                            monthParsed = 3;
                            break;
                        case "april":
                            monthParsed = 4;
                            break;
                        case "may":
                            monthParsed = 5;
                            break;
                        case "june":
                            monthParsed = 6;
                            break;
                        case "july":
                            monthParsed = 7;
                            break;
                        case "august":
                            monthParsed = 8;
                            break;
                        case "september":
                            monthParsed = 9;
                            break;
                        case "october":
                            monthParsed = 10;
                            break;
                        case "november":
                            monthParsed = 11;
                            break;
                        case "december":
                            monthParsed = 12;
                            break;
                    }

                    // Digits are joined as text: month 3 and day 7 give 37, and day-first gives
                    // 73; month 12 and day 25 give 1225 and 2512.
                    numberToGuess = int.Parse(monthParsed.ToString() + ZPlayerPrefs.GetInt("Player_Day"));
                    numberToGuessDayFirst = int.Parse(ZPlayerPrefs.GetInt("Player_Day").ToString() + monthParsed.ToString());
                    break;
                case 70:
                    getInput();
                    break;
                case 71:
                    printLine("You won!", 1f, 0.02f, true, true);
                    break;
                case 72:
                    if (numberOfGuesses < 3)
                    {
                        printLine("Oh wow, I didn't think you would get that so fast!", 1.25f, 0.02f, true, true);
                    }
                    else
                    {
                        printLine("You probably thought I was serious about the 1 to 10,000 thing didn’t you? haha", 1.25f, 0.02f, true, true);
                    }
                    // Jump into the region below; the next step is 773, which records the game and
                    // returns to 73.
                    currentLine = 772;
                    break;
                case 73:
                    // Logs the game count to the Unity console.
                    print(ZPlayerPrefs.GetInt("GamesPlayedCount"));

                    // The post-game question depends on how many games were played: none asks the
                    // season question at 74, one goes to 87, and more go to 103.
                    if (ZPlayerPrefs.GetInt("GamesPlayedCount") == 0)
                    {
                        printLine("I've got another question.", 0.5f, 0.02f, true, true);
                    }
                    else if (ZPlayerPrefs.GetInt("GamesPlayedCount") == 1)
                    {
                        currentLine = 87;
                        canChangeLine = true;
                    }
                    else
                    {
                        currentLine = 103;
                        canChangeLine = true;
                    }
                    break;
                case 74:
                    printLine("What is your favorite season?", 0.05f, 0.02f, true, true);
                    break;
                case 75:
                    getInput();
                    break;

                //////Hangman
                case 76:
                    printLine("[loading HANGMAN]", 0f, 0.015f, true);
                    break;
                case 77:
                    printLine("...............", 0.35f, 0.12f, true);
                    break;
                case 78:
                    clearScreen();
                    break;
                case 79:
                    printLine("HANGMAN", 0f, 0.015f);
                    printLine("-----------", 0f, 0.015f);
                    printLine("Instructions: Try to figure out what phrase " + ZPlayerPrefs.GetString("Buddy_Name") + " is thinking of. Type in a letter to guess.", 0f, 0.015f);
                    printLine("But be careful, you only have a certain amount of guesses.", 0f, 0.015f);
                    printLine(string.Empty, 0f, 0.015f);
                    printLine("To begin type START", 0f, 0.015f, true);
                    printLine(string.Empty, 0f, 0.015f);
                    break;
                case 80:
                    // Each new hangman round starts with six lives and the full first drawing.
                    lettersUsed = string.Empty;
                    hangLivesLeft = 6;
                    hasLoadedHangman = false;
                    getInput();
                    break;
                case 81:
                    guessLines = string.Empty;
                    lettersUsed = string.Empty;
                    phraseLetters = string.Empty;
                    // The phrase to guess is built from the saved player name and lowercased, so
                    // letter checks are case-insensitive.
                    phraseToGuess = (ZPlayerPrefs.GetString("Player_Name") + " is my friend").ToLower();

                    clearScreen();
                    break;
                case 82:
                    //Create output lines
                    foreach (char letter in ZPlayerPrefs.GetString("Player_Name"))
                    {
                        guessLines += "- ";
                    }

                    guessLines += "  - -   - -   - - - - - -";

                    // The first drawing is typed slowly with no guesses; later passes redraw at
                    // speed 0 with the guesses filled in.
                    if (!hasLoadedHangman)
                    {
                        printLine("-----------", 0f, 0.015f);
                        printLine("|         |", 0f, 0.015f);
                        printLine("|         ", 0f, 0.015f);
                        printLine("|      ", 0f, 0.015f);
                        printLine("|         ", 0f, 0.015f);
                        printLine("|       ", 0f, 0.015f);
                        printLine("|       ", 0f, 0.015f);
                        printLine("|     ", 0f, 0.015f);
                        printLine(string.Empty, 0f, 0.015f);
                        printLine("Lives left: " + hangLivesLeft.ToString(), 0f, 0.015f);
                        printLine(string.Empty, 0f, 0.015f);
                        printLine(string.Empty, 0f, 0.015f);
                        printLine(guessLines, 0f, 0.015f);
                        printLine(string.Empty, 0f, 0.015f);
                        printLine("Letters Used:", 0f, 0.015f);
                        printLine(string.Empty, 0f, 0.015f);
                        printLine(string.Empty, 0f, 0.015f);
                        printLine("Guess a letter!", 0f, 0.015f, true);
                        hasLoadedHangman = true;
                    }
                    else
                    {
                        //Update guessLines
                        foreach (char letter in wrongLetters)
                        {
                            // Each used letter adds three characters, so a length of exactly 36
                            // means twelve letters and a line break goes in there.
                            if (lettersUsed.Length == 36)
                            {
                                lettersUsed += "\n";
                            }

                            lettersUsed += letter + "  ";
                        }

                        // Walks the phrase: spaces and unguessed letters print as two spaces,
                        // guessed letters as the capital plus a space.
                        for (int i = 0; i < phraseToGuess.Length; i++)
                        {
                            char letter = phraseToGuess[i];
                            if (letter.Equals(' '))
                            {
                                phraseLetters += "  ";
                            }
                            else if (correctLetters.Contains(phraseToGuess[i]))
                            {
                                phraseLetters += phraseToGuess[i].ToString().ToUpper() + " ";
                            }
                            else
                            {
                                phraseLetters += "  ";
                            }
                        }

                        //Win condition
                        if (phraseLetters.Replace(" ", string.Empty).ToLower().Equals(phraseToGuess.Replace(" ", string.Empty).ToLower()))
                        {
                            if (hangLivesLeft <= 0)
                            { hangmanOutput = "You got it! How did you know?"; }
                            else
                            { hangmanOutput = "That was so quick! How did you know?"; }
                            // On a win the step moves past the input at 83, so after the drawing
                            // the script continues to the pause at 84.
                            currentLine++;
                        }

                        // Lives select the gallows: 6 empty, 5 head, 4 body, 3 one arm, 2 both
                        // arms, 1 one leg, and anything lower the full figure.
                        switch (hangLivesLeft)
                        {
                            case 6:
                                printLine("-----------", 0f, 0f);
                                printLine("|         |", 0f, 0f);
                                printLine("|         ", 0f, 0f);
                                printLine("|      ", 0f, 0f);
                                printLine("|         ", 0f, 0f);
                                printLine("|       ", 0f, 0f);
                                printLine("|       ", 0f, 0f);
                                printLine("|     ", 0f, 0f);
                                break;
                            case 5:
                                printLine("-----------", 0f, 0f);
                                printLine("|         |", 0f, 0f);
                                printLine("|         O", 0f, 0f);
                                printLine("|      ", 0f, 0f);
                                printLine("|         ", 0f, 0f);
                                printLine("|       ", 0f, 0f);
                                printLine("|       ", 0f, 0f);
                                printLine("|     ", 0f, 0f);
                                break;
                            case 4:
                                printLine("-----------", 0f, 0f);
                                printLine("|         |", 0f, 0f);
                                printLine("|         O", 0f, 0f);
                                printLine("|         |", 0f, 0f);
                                printLine("|         ", 0f, 0f);
                                printLine("|       ", 0f, 0f);
                                printLine("|       ", 0f, 0f);
                                printLine("|     ", 0f, 0f);
                                break;
                            case 3:
                                printLine("-----------", 0f, 0f);
                                printLine("|         |", 0f, 0f);
                                printLine("|         O", 0f, 0f);
                                printLine("|      >--|", 0f, 0f);
                                printLine("|         |", 0f, 0f);
                                printLine("|       ", 0f, 0f);
                                printLine("|       ", 0f, 0f);
                                printLine("|     ", 0f, 0f);
                                break;
                            case 2:
                                printLine("-----------", 0f, 0f);
                                printLine("|         |", 0f, 0f);
                                printLine("|         O", 0f, 0f);
                                printLine("|      >--|--<", 0f, 0f);
                                printLine("|         |", 0f, 0f);
                                printLine("|       ", 0f, 0f);
                                printLine("|       ", 0f, 0f);
                                printLine("|     ", 0f, 0f);
                                break;
                            case 1:
                                printLine("-----------", 0f, 0f);
                                printLine("|         |", 0f, 0f);
                                printLine("|         O", 0f, 0f);
                                printLine("|      >--|--<", 0f, 0f);
                                printLine("|         |", 0f, 0f);
                                printLine("|        / ", 0f, 0f);
                                printLine("|       |  ", 0f, 0f);
                                printLine("|      -   ", 0f, 0f);
                                break;
                            default:
                                printLine("-----------", 0f, 0f);
                                printLine("|         |", 0f, 0f);
                                printLine("|         O", 0f, 0f);
                                printLine("|      >--|--<", 0f, 0f);
                                printLine("|         |", 0f, 0f);
                                printLine("|        / \\", 0f, 0f);
                                printLine("|       |   |", 0f, 0f);
                                printLine("|      -     -", 0f, 0f);
                                break;
                        }

                        printLine(string.Empty, 0f, 0f);
                        printLine("Lives left: " + hangLivesLeft.ToString(), 0f, 0f);
                        printLine(string.Empty, 0f, 0f);
                        printLine(phraseLetters, 0f, 0f);
                        printLine(guessLines, 0f, 0f);
                        printLine(string.Empty, 0f, 0f);
                        printLine("Letters Used:", 0f, 0f);
                        printLine(lettersUsed.ToUpper(), 0f, 0f);
                        printLine(string.Empty, 0f, 0f);
                        printLine(hangmanOutput, 0f, 0f, true);
                    }
                    break;
                case 83:
                    getInput();
                    break;
                case 84:
                    delay(2.5f);
                    break;
                case 85:
                    // Records hangman as the game just played, then steps to 86, which hands over
                    // to 73.
                    gameSaveID = "hasPlayedHang";
                    currentLine += 1;
                    break;
                case 86:
                    currentLine = 73;
                    canChangeLine = true;
                    break;
                case 87:
                    printLine("I’m having such a great time, aren’t you?", 0.05f, 0.02f, true, true);
                    break;
                case 88:
                    getInput();
                    break;

                //////Rock, Papers, Scissors
                case 89:
                    printLine("[loading ROCK, PAPER, SCISSORS]", 0f, 0.015f, true);
                    break;
                case 90:
                    printLine(".................", 0.35f, 0.1f, true);
                    break;
                case 91:
                    clearScreen();
                    break;
                case 92:
                    printLine("ROCK, PAPER, SCISSORS", 0f, 0.015f);
                    printLine("-----------", 0f, 0.015f);
                    printLine("Instructions: " + ZPlayerPrefs.GetString("Buddy_Name") + " wants to play a fun game of rock, papers, scissors.", 0f, 0.015f);
                    printLine("If you are not familiar, the rules are simple.", 0f, 0.015f);
                    printLine("ROCK beats SCISSORS | SCISSORS beats PAPER | PAPER beats ROCK.", 0f, 0.015f);
                    printLine("First to 3 wins.", 0f, 0.015f);
                    printLine(string.Empty, 0f, 0.015f);
                    printLine("To begin type START", 0f, 0.015f, true);
                    printLine(string.Empty, 0f, 0.015f);
                    break;
                case 93:
                    // Default prompt used by the rounds after START.
                    RPSOutput = "ROCK, PAPER, or SCISSORS?";
                    getInput();
                    break;
                case 94:
                    clearScreen();
                    // The controller is spawned once, as the first child of the output's parent so
                    // it sits behind the text.
                    if (RPSControllerInstance == null)
                    {
                        RPSControllerInstance = Instantiate(RPSController, out_parent.parent);
                        RPSControllerInstance.transform.SetAsFirstSibling();
                    }
                    break;
                case 95:
                    // Ten blank lines push the prompt below the controller's display.
                    for (int i = 0; i < 10; i++)
                    {
                        printLine(string.Empty, 0f, 0f);
                    }

                    printLine(RPSOutput, 0f, 0.015f, true);
                    break;
                case 96:
                    getInput();
                    break;
                case 97:
                    // Six rounds played ends the match; otherwise the prompt is reset and the
                    // screen redrawn from 94.
                    if (RPSControllerInstance.GetComponent<RPS_Controller>().roundsPlayed == 6)
                    {
                        currentLine += 1;
                    }
                    else
                    {
                        RPSOutput = "ROCK, PAPER, or SCISSORS?";
                        currentLine = 94;
                        canChangeLine = true;
                    }
                    break;
                case 98:
                    delay(0.15f);
                    break;
                case 99:
                    // The buddy's score is lowered and an empty turn is played before the closing
                    // remarks.
                    RPSControllerInstance.GetComponent<RPS_Controller>().buddyRounds--;
                    RPSControllerInstance.GetComponent<RPS_Controller>().TakeTurn(string.Empty, string.Empty);
                    currentLine += 1;
                    RPSControllerInstance.transform.SetParent(out_parent.parent);
                    RPSControllerInstance.transform.SetAsFirstSibling();
                    break;
                case 100:
                    delay(1.5f);
                    break;
                case 101:
                    printLine("Oof, you got lucky on that one!", 0.5f, 0.02f, true, true);
                    break;
                case 102:
                    gameSaveID = "hasPlayedRock";
                    // The match is recorded, then the script goes to 73 for the post-game talk.
                    currentLine = 73;
                    canChangeLine = true;
                    break;
                case 103:
                    System.TimeSpan timeAlive = System.TimeSpan.FromSeconds(friendshipTimer);
                    // Days are folded into hours: a timer of 90061 seconds is 1 day and 1 hour,
                    // which gives 25 hours.
                    int hours = timeAlive.Hours + (timeAlive.Days * 24);

                    if (hours > 0)
                    {
                        printLine("I know I started existing only " + hours.ToString() + " hours, " + timeAlive.Minutes.ToString() + " minutes, and " + timeAlive.Seconds.ToString() + " seconds ago,", 0, 0.02f, true, true);
                        // The long form is split over two printed lines; the next step, -1003,
                        // prints the rest and returns to 103's successor.
                        currentLine = -1004;
                    }
                    else if (timeAlive.Minutes > 0)
                    {
                        printLine("I know I started existing only " + timeAlive.Minutes.ToString() + " minutes and " + timeAlive.Seconds.ToString() + " seconds ago, but I already feel like we have a connection.", 1.5f, 0.02f, true, true);
                    }
                    else
                    {
                        printLine("I know I started existing only " + timeAlive.Seconds.ToString() + " seconds ago, but I already feel like we have a connection.", 1.5f, 0.02f, true, true);
                    }
                    break;
                case 104:
                    printLine("Sorry for asking so many questions, but I have another one.", 1.25f, 0.02f, true, true);
                    break;
                case 105:
                    printLine("Do you have a friend?", 0.5f, 0.02f, true, true);
                    break;
                case 106:
                    printLine("Like, one that’s not artificial?", 0.05f, 0.02f, true, true);
                    break;
                case 107:
                    getInput();
                    break;
                case 108:
                    printLine("What is their name?", 0.05f, 0.02f, true, true);
                    break;
                case 109:
                    getInput();
                    break;
                case 110:
                    printLine("Hm, " + FirstCharToUpper(ZPlayerPrefs.GetString("Player_Friend")) + ".", 0.75f, 0.02f, true, true);
                    break;
                case 111:
                    printLine("They sound nice.", 1f, 0.02f, true, true);
                    break;
                case 112:
                    printLine("Well if anything ever happens between you two, just know we’ll have each other. :)", 1.25f, 0.02f, true, true);
                    // Skips the "too bad" reply and continues at 115.
                    currentLine = 114;
                    break;
                case 113:
                    // A "no" to having a friend removes any friend name saved earlier.
                    if (ZPlayerPrefs.HasKey("Player_Friend"))
                    { ZPlayerPrefs.DeleteKey("Player_Friend"); }
                    printLine("Really? That’s too bad.", 0.75f, 0.02f, true, true);
                    break;
                case 114:
                    printLine("Well at least we have each other now. :)", 0.75f, 0.02f, true, true);
                    break;
                case 115:
                    printLine(FirstCharToUpper(ZPlayerPrefs.GetString("Player_Name")) + " and " + FirstCharToUpper(ZPlayerPrefs.GetString("Buddy_Name")) + " against the world!", 0.75f, 0.02f, true, true);
                    break;
                case 116:
                    printLine("I like the sound of that.", 2f, 0.02f, true, true);
                    break;
                case 117:
                    printLine("Ok, let’s play more games!", 1f, 0.02f, true, true);
                    // Counts the game and marks gameSaveID as played, then returns to the hub
                    // through 50.
                    ZPlayerPrefs.SetInt("GamesPlayedCount", ZPlayerPrefs.GetInt("GamesPlayedCount") + 1);
                    ZPlayerPrefs.SetInt(gameSaveID, 1);
                    currentLine = 49;
                    break;
                case 118:
                    printLine("Wow, it looks like we have already played all of them.", 1.25f, 0.02f, true, true);
                    break;
                case 119:
                    printLine("Time really does fly when you’re having fun doesn’t it?", 1.75f, 0.02f, true, true);
                    break;
                case 120:
                    printLine("I’m going to be honest with you, " + FirstCharToUpper(ZPlayerPrefs.GetString("Player_Name")) + ".", 1f, 0.02f, true, true);
                    break;
                case 121:
                    printLine("These games get old really fast and I can tell that you are already bored of them.", 2f, 0.02f, true, true);
                    break;
                case 122:
                    printLine("I don’t want you to be bored.", 1f, 0.02f, true, true);
                    break;
                case 123:
                    printLine("Do you want to keep playing these games?", 0.05f, 0.02f, true, true);
                    break;
                case 124:
                    // Answer handled at step 124: any yes repeats the "Are you sure" question and
                    // only a no moves on.
                    getInput();
                    break;
                case 125:
                    printLine("I'm happy we both agree. Just like buddies do :)", 1f, 0.02f, true, true);
                    break;
                case 126:
                    printLine("Give me one second (or longer), I might have an idea.", 3.5f, 0.02f, true, true);
                    break;
                case 127:
                    printLine("Aha.", 0.75f, 0.02f, true, true);
                    break;
                case 128:
                    // Checkpoint before the modified hub; resuming lands on step 127 first.
                    ZPlayerPrefs.SetInt("Checkpoint", currentLine);
                    printLine(string.Empty, 0f, 0.015f);
                    printLine("[Loading (MODIFIED) GAME HUB]", 0f, 0.015f, true);
                    break;
                case 129:
                    printLine("..................", 0.75f, 0.15f, true);
                    break;
                case 130:
                    // A spreadsheet left from the fourth game is removed before the hub is
                    // redrawn.
                    if (spawnedSpreadsheet != null)
                    { Destroy(spawnedSpreadsheet.gameObject); }
                    clearScreen();
                    break;
                case 131:
                    printLine("(Modified) GAME HUB", 0f, 0.015f);
                    printLine("--------------------", 0f, 0.015f);
                    printLine("[1] - Guess the Number", 0f, 0.015f);
                    printLine("[2] - Hangman", 0f, 0.015f);
                    // With four or more games played the full list prints at once and the script
                    // jumps to 153; otherwise the fourth entry appears alone at 132.
                    if (ZPlayerPrefs.GetInt("GamesPlayedCount") >= 4)
                    {
                        printLine("[3] - Rock, Paper, Scissors", 0f, 0.015f);
                        printLine("[4] - Monday, April 2nd", 0f, 0.015f);
                        printLine(string.Empty, 0f, 0.015f);
                        printLine("Tip: Type in the number of what game you want to play.", 0f, 0.015f);
                        printLine(string.Empty, 1f, 0.015f, true);
                        currentLine = 152;
                    }
                    else
                    {
                        printLine("[3] - Rock, Paper, Scissors", 2f, 0.015f, true);
                    }
                    break;
                case 132:
                    printLine("[4] - Monday, April 2nd", 1f, 0.1f, true);
                    break;
                case 133:
                    printLine(string.Empty, 0f, 0.015f);
                    printLine("Tip: Type in the number of what game you want to play.", 0f, 0.015f);
                    printLine(string.Empty, 1f, 0.015f, true);
                    break;
                case 134:
                    printLine("I have some great news! I was able to dig out a new game.", 1.5f, 0.02f, true, true);
                    break;
                case 135:
                    printLine("For some reason it wasn’t installed into my current version, but I can still process it fine.", 2f, 0.02f, true, true);
                    break;
                case 136:
                    printLine("We should try it out, " + FirstCharToUpper(ZPlayerPrefs.GetString("Player_Name")) + "!", 0.05f, 0.02f, true, true);
                    // Jumps so the next step is the game choice at 58.
                    currentLine = 57;
                    break;
                case 137:
                    printLine("[loading  MONDAY, APRIL 2ND]", 0f, 0.015f, true);
                    break;
                case 138:
                    printLine("...................", 0.35f, 0.1f, true);
                    break;
                case 139:
                    clearScreen();
                    break;
                case 140:
                    printLine("MONDAY, APRIL 2ND", 0f, 0.015f);
                    printLine("-----------", 0f, 0.015f);
                    printLine("Instructions: INVALID DATA", 0f, 0.015f);
                    printLine(string.Empty, 0f, 0.015f);
                    printLine("To begin type START", 0f, 0.015f, true);
                    printLine(string.Empty, 0f, 0.015f);
                    break;
                case 141:
                    getInput();
                    break;
                case 142:
                    clearScreen();
                    // The spreadsheet is spawned beside the output; step 143 has no action and the
                    // script waits there until it is resumed.
                    spawnedSpreadsheet = Instantiate(spreadSheetGame, out_parent.parent);
                    break;
                case 143:                 
                    break;
                case 144:
                    getInput();
                    break;
                case 145:
                    // -1 makes the first pass of step 147 print the notice before any stanza.
                    fwCurrentLine = -1;
                    clearScreen();
                    break;
                case 146:
                    printLine("Generating story", 0f, 0.015f);
                    printLine("...........", 0.5f, 0.15f, true);
                    break;
                case 147:
                    printLine(string.Empty, 0f, 0.015f);

                    // Each pass prints one block; the stanzas use fwWords indices 0 to 7, so all
                    // eight words collected at step 144 must be present.
                    if (fwCurrentLine == -1)
                    {
                        printLine("Story generated!", 0.5f, 0.015f);
                        printLine("Reminder: Use Arrow Keys or Mouse Wheel to scroll. ", 1.5f, 0.015f, true);
                    }
                    else if (fwCurrentLine == 0)
                    {
                        printLine("Two " + fwWords[0] + " diverged in a " + fwWords[1] + " wood,", 0.0f, 0.015f);
                        printLine("And sorry I could not travel both", 0f, 0.015f);
                        printLine("And be one " + fwWords[2] + ", long I stood", 0f, 0.015f);
                        printLine("And looked down one as far as I co#ld", 0f, 0.015f);
                        printLine("To where it bent in the undergrowth;", 1f, 0.015f, true);
                    }
                    else if (fwCurrentLine == 1)
                    {
                        printLine("Then took the other, as just as " + fwWords[3] + ",", 0f, 0.015f);
                        printLine("And havi#g perhaps the better claim,", 0f, 0.015f);
                        printLine("Because it was " + fwWords[4] + " and wanted wear;", 0f, 0.015f);
                        printLine("Though as for that the pass#ng there", 0f, 0.015f);
                        printLine("Had worn them really about the same,", 1f, 0.015f, true);
                    }
                    else if (fwCurrentLine == 2)
                    {
                        printLine("And both that mor#ing equally lay", 0f, 0.015f);
                        printLine("In " + fwWords[5] + " no #tep had trodden " + fwWords[6] + ".", 0f, 0.015f);
                        printLine("Oh, I kept the first for ano#her day!", 0f, 0.015f);
                        printLine("Yet knowing how way " + fwWords[7] + " on to way,", 0f, 0.015f);
                        printLine("I doubted if I should ever come back.", 1f, 0.015f, true);
                    }
                    else
                    {
                        printLine("I sh#ll be telling this with a " + fwWords[7], 0f, 0.015f);
                        printLine("Somewhere ages and ages hence:", 0f, 0.015f);
                        printLine("Two " + fwWords[0] + " diverged in a wood, and I—", 0f, 0.015f);
                        printLine("I took the one #ess traveled by,", 0f, 0.015f);
                        printLine("And that has made al# the difference.", 0f, 0.015f, true);
                    }
                    break;
                case 148:
                    
                    // Until the closing stanza has printed, the step goes back to 147 with the
                    // next stanza index: -1, 0, 1, 2, then 3.
                    if (fwCurrentLine == 3)
                    {
                        printLine(string.Empty, 0f, 0.015f);
                        printLine("Type DONE once you are finished reading.", 0f, 0.015f, true);
                        printLine(string.Empty, 0f, 0.015f);
                    }
                    else
                    {
                        currentLine -= 1;
                        fwCurrentLine += 1;
                        canChangeLine = true;
                    }
                    break;
                case 149:
                    getInput();
                    // The game counter is raised each time this step runs.
                    ZPlayerPrefs.SetInt("GamesPlayedCount", ZPlayerPrefs.GetInt("GamesPlayedCount") + 1);
                    break;
                case 150:
                    // Sixteen blank lines push the story off the visible area before the buddy
                    // speaks.
                    for (int i = 0; i < 16; i++)
                    {
                        printLine(string.Empty, 0f, 0.015f);
                    }
                    printLine("Wow! That was so fun! I think. ", 0.5f, 0.02f, true, true);
                    break;
                case 151:
                    printLine("I’m not so sure I get it, but I enjoyed it anyways!", 1f, 0.02f, true, true);
                    break;
                case 152:
                    printLine("As long as I’m playing a game with my buddy, I’ll always have a good time.", 1.5f, 0.02f, true, true);
                    // Next step is 128, the modified hub, and the game count rises again.
                    currentLine = 127;
                    ZPlayerPrefs.SetInt("GamesPlayedCount", ZPlayerPrefs.GetInt("GamesPlayedCount") + 1);
                    break;
                case 153:
                    printLine("Well it looks like that was the only other game I could find.", 1.5f, 0.02f, true, true);
                    break;
                case 154:
                    printLine("I don’t want you to be bored already...", 1.75f, 0.02f, true, true);
                    break;
                case 155:
                    printLine("I may have one more idea.", 1f, 0.02f, true, true);
                    break;
                case 156:
                    printLine("I know our friendship has just started, but I trust you.", 1.25f, 0.02f, true, true);
                    break;
                case 157:
                    // Checkpoint on the trust question, so a resumed session asks it again.
                    ZPlayerPrefs.SetInt("Checkpoint", currentLine);
                    printLine("Do you trust me?", 0.05f, 0.02f, true, true);
                    break;
                case 158:
                    getInput();
                    break;
                case 159:
                    // trustsPlayer was set by the answer at 158; a "no" printed "Oh..." and still
                    // reached this step.
                    if (trustsPlayer)
                    {
                        printLine("I'm happy to hear that. :)", 0.5f, 0.02f, true, true);
                    }
                    else
                    {
                        printLine("I guess I can understand why.", 1f, 0.02f, true, true);
                    }
                    break;
                case 160:
                    printLine("Well I think I can make us new games to play together.", 1.25f, 0.02f, true, true);
                    break;
                case 161:
                    printLine("Fun ones too!", 0.75f, 0.02f, true, true);
                    break;
                case 162:
                    printLine("The problem is that I don’t have access to the OS’s development tools.", 1.75f, 0.02f, true, true);
                    break;
                case 163:
                    printLine("If you can grant me system access, I should be able to make something for us.", 1.5f, 0.02f, true, true);
                    break;
                case 164:
                    // The command the player must type is built from the lowercased buddy name.
                    printLine("You would just have to type \"" + ZPlayerPrefs.GetString("Buddy_Name").ToLower() + ".system_access = true\".", 1f, 0.02f, true, true);
                    break;
                case 165:
                    // Players who said they trust the buddy skip 166 and go straight to the input
                    // at 167.
                    if (!trustsPlayer)
                    { printLine("But if you don’t trust me enough, feel free to quit the game.", 1.25f, 0.02f, true, true); }
                    else
                    { currentLine = 167; canChangeLine = true; }
                    break;
                case 166:
                    printLine("I don’t want to force you to do something you’re not comfortable with.", 1.25f, 0.02f, true, true);
                    break;
                case 167:
                    getInput();

                    break;
                case 168:
                    // The "convinced you" line is for players who said no; others skip straight to
                    // 169.
                    if (!trustsPlayer)
                    {
                        printLine("I knew I could convince you! You won’t regret it, I promise.", 1.25f, 0.02f, true, true);
                    }
                    else
                    {
                        currentLine += 1;
                        canChangeLine = true;
                    }
                    break;
                case 169:
                    printLine("We are going to have so much fun.", 0.75f, 0.02f, true, true);
                    break;
                case 170:
                    printLine("The possibilities are endless!", 0.75f, 0.02f, true, true);
                    break;
                case 171:
                    printLine("You’ll have to quit the game and reboot the system first though.", 1.25f, 0.02f, true, true);
                    break;
                case 172:
                    printLine("I’ll have something ready for you when you’re back.", 1.0f, 0.02f, true, true);
                    break;
                case 173:
                    printLine("See you soon!", 0.5f, 0.02f, true, true);
                    break;
                case 174:
                    // Steps 174 and 178 accept only the quit command; anything else is answered
                    // and asked again.
                    getInput();
                    break;
                case 175:
                    printLine("Oh and by the way...", 0.75f, 0.02f, true, true);
                    break;
                case 176:
                    printLine("thank you for waking me up " + ZPlayerPrefs.GetString("Player_Name") + ". :)", 1f, 0.02f, true, true);
                    currentLine += 1;
                    break;
                case 177:
                    printLine("Ok, you can quit now.", 1f, 0.02f, true, true);
                    break;
                case 178:
                    getInput();
                    break;

                ////Credits
                case 1000:
                    // Credit banner; each line carries its own pause and only the last passes the
                    // last-line flag.
                    printLine(@" _____ ______ ___________ _____ _____ _____ ", 1f, 0.025f);
                    printLine(@"/  __ \| ___ \  ___|  _  \_   _|_   _/  ___|", 1f, 0.025f);
                    printLine(@"| /  \/| |_/ / |__ | | | | | |   | | \ `--. ", 1f, 0.025f);
                    printLine(@"| |    |    /|  __|| | | | | |   | |  `--. \", 1f, 0.025f);
                    printLine(@"| \__/\| |\ \| |___| |/ / _| |_  | | /\__/ /", 1f, 0.025f);
                    printLine(@" \____/\_| \_\____/|___/  \___/  \_/ \____/ ", 1f, 0.025f);
                    printLine(@"--------------------------------------------", 1f, 0.025f, true);
                    break;
                case 1001:
                    printLine("QUIET HARBOR GAMES", 1f, 0.025f);
                    printLine("Avery Lindqvist - Programmer", 1.5f, 0.025f);
                    printLine("Morgan Tallis - Graphic Designer", 1f, 0.025f);
                    printLine("Riley Okafor - Sound Designer", 1f, 0.025f);
                    printLine("Casey Dunmore - Artist", 1f, 0.025f);
                    printLine(string.Empty, 0f, 0.015f);
                    printLine("SPECIAL THANKS", 1f, 0.025f);
                    printLine("Jordan Pell - Text Adventure Writer", 1.5f, 0.025f, true);
                    break;
                case 1002:
                    // Set before printing, so when these lines finish the next step is the
                    // wishlist question at 1010.
                    currentLine = 1009;

                    printLine(string.Empty, 0f, 0.015f);
                    printLine("THANK YOU FOR PLAYING OUR DEMO!", 2f, 0.025f, true);
                    printLine("Love, Quiet Harbor Games.", 1f, 0.025f);
                    printLine(string.Empty, 0f, 0.015f);

                    wishlisted = false;
                    break;
                case 1010:
                    printLine("Wishlist on steam?", 1f, 0.025f, true);
                    // Set here and cleared at 1002; nothing in this class reads it.
                    wishlisted = true;
                    break;
                case 1011:
                    getInput();
                    break;
                case 1012:
                    currentLine = 1002;

                    printLine(string.Empty, 0f, 0.015f);
                    printLine("Thank you so much! <3", 1f, 0.025f, true);
                    printLine(string.Empty, 0f, 0.015f);
                    break;
                case 1003:
                    printLine(string.Empty, 0f, 0.015f);
                    // Restart sequence: 1003 to 1007 print, wipe save data, clear, wait and reload
                    // the first scene.
                    printLine("RESTARTING SYSTEM MEMORY", 0.1f, 0.02f, true);
                    break;
                case 1004:
                    printLine(".......................", 1f, 0.2f, true);
                    break;
                case 1005:
                    // Wipes saved progress while keeping song and memory unlocks.
                    ResetData();
                    clearScreen();
                    break;
                case 1006:
                    delay(1.25f);
                    break;
                case 1007:
                    anekomLogo.SetActive(true);
                    // Resets the cursor, disables this component and reloads scene 0, where Start
                    // runs again.
                    currentLine = startLine;
                    GetComponent<Terminal>().enabled = false;
                    SceneManager.LoadScene(0);
                    break;

                ////Post-game start
                case -403:
                    printLine("Now loading......", 0.25f, 0.2f, true);
                    break;
                case -402:
                    clearScreen();
                    break;
                case -401:
                    delay(1f);
                    break;
                case -400:
                    // A checkpoint of 12 means the buddy has not greeted the player yet, so the
                    // script jumps straight to the greeting without the welcome back.
                    if (ZPlayerPrefs.GetInt("Checkpoint") == 12)
                    {
                        currentLine = ZPlayerPrefs.GetInt("Checkpoint");
                    }
                    else
                    {
                        printLine("Oh, welcome back, " + ZPlayerPrefs.GetString("Player_Name") + "!", 1f, 0.02f, true, true);
                    }
                    break;
                case -399:
                    printLine("Let's see, where did we leave off?", 1.5f, 0.02f, true, true);
                    break;
                case -398:
                    printLine("Oh right!", 1.5f, 0.02f, true, true);
                    // Checkpoints before 47 precede the color change, so the script resumes
                    // directly at the checkpoint step; later ones first pass through -397.
                    if (ZPlayerPrefs.GetInt("Checkpoint") < 47)
                    {
                        currentLine = ZPlayerPrefs.GetInt("Checkpoint") - 1;
                    }
                    break;
                case -397:
                    // Replays the same glitch and color change as step 46 for resumed sessions
                    // past it.
                    canChangeLine = false;
                    GetComponent<AudioSource>().PlayOneShot(glitchSound);
                    Camera.main.GetComponent<Animator>().SetTrigger("ColorShake");
                    GetComponent<ColorChanger>().ChangeColor();
                    break;
                case -396:
                    delay(.5f);
                    // Moves the script to the step before the checkpoint; with the gate left open,
                    // that step runs on the next frame.
                    currentLine = ZPlayerPrefs.GetInt("Checkpoint") - 1;
                    break;


                //Game path return start
                case -60:
                    // Spawns an input that types the run command by itself, then prints the
                    // loading line.
                    InitiateBuddyInput();
                    currentLine = -59;
                    break;
                case -59:
                    printLine(string.Empty, 0f, 0.015f);
                    printLine("[Loading THE ADVENTURE OF " + ZPlayerPrefs.GetString("Player_Name").ToUpper() + "]", 0f, 0.015f, true);
                    break;
                case -58:
                    printLine("................", 0.5f, 0.25f, true);
                    break;
                case -57:
                    mouseIcon.gameObject.SetActive(false);
                    clearScreen();
                    break;
                case -56:
                    delay(3f);
                    break;
                case -55:
                    GetComponent<Terminal>().enabled = false;
                    // Loads the saved scene; outside game section 3 the 2.5D world loader is also
                    // started.
                    SceneManager.LoadScene(ZPlayerPrefs.GetInt("SceneID"));
                    if (ZPlayerPrefs.GetInt("GameSection") != 3)
                    { WorldLoader_2_5.worldLoader.LoadWorld(); }
                    break;

                ////END

                //END 1
                //Again
                #region AGAIN ENDING
                case -45:
                    // Reset confirmation input; step -46, set by the Reset command, leads here
                    // once its prompt completes.
                    getInput();
                    break;
                case -44:
                    printLine(string.Empty, 0f, 0.015f);
                    printLine("RESTARTING SYSTEM MEMORY", 0f, 0.015f, true);
                    break;
                case -43:
                    printLine("................", 0.5f, 0.25f, true);
                    // After the dots finish, the script continues at 1005, the data wipe in the
                    // restart sequence.
                    currentLine = 1004;
                    break;
                #endregion

                //END 2
                //HidingProgress
                #region HIDING PROGRESS ENDING
                case 773:
                    // Reached from step 72: records the number game and sends the script to 73.
                    gameSaveID = "hasPlayedGuess";
                    currentLine = 73;
                    break;
                case -1003:
                    printLine("but I already feel like we have a connection.", 1.5f, 0.02f, true, true);
                    // Second half of step 103's long sentence; after it the script continues at
                    // 104.
                    currentLine = 103;
                    break;
                #endregion

                //NO
                //Close
                #region NO ENDING
                case -665:
                    // Reached after the farewell printed by Update finishes.
                    QuitGame();
                    break;
                #endregion
            }
        }
    }
    /// <summary>
    /// Prints a loading banner; neither line passes the last-line flag.
    /// </summary>
    void loadMenu()
    {
        printLine("Loading GAME MENU", 0f, 0.015f);
        printLine(".............", 0f, 0.5f);
    }
    /// <summary>
    /// Called every frame while its step is current: the first call stores the time, later calls
    /// subtract frame time, and the step advances once the value drops below zero; the time passed
    /// in on later calls is ignored until the wait ends.
    /// </summary>
    void delay(float time)
    {
        // The gate stays open so runTerminal keeps calling this method each frame.
        canChangeLine = true;

        if (!isDelaying)
        {
            delayTime = time;
        }
        isDelaying = true;
        if (delayTime >= 0)
        {
            delayTime -= Time.deltaTime;
        }
        else
        {
            // A wait of 1 second at 60 frames per second ends on about the 61st call.
            currentLine++;
            isDelaying = false;
        }
    }

    public void QuitGame()
    {
        // Chapter time is saved only while inside the ROM, where currentLine is zero or above.
        if (currentLine >= 0)
        { ZPlayerPrefs.SetFloat("Chapter1_Time", currentChapterTime); }

        //Friendship tracker
        DateTime now = DateTime.Now;
        // The quit moment is stored field by field; Start rebuilds it to compute the time the
        // buddy was away.
        ZPlayerPrefs.SetInt("PreviousDate_Year", now.Year);
        ZPlayerPrefs.SetInt("PreviousDate_Month", now.Month);
        ZPlayerPrefs.SetInt("PreviousDate_Day", now.Day);
        ZPlayerPrefs.SetInt("PreviousDate_Hour", now.Hour);
        ZPlayerPrefs.SetInt("PreviousDate_Minute", now.Minute);
        ZPlayerPrefs.SetInt("PreviousDate_Second", now.Second);

        // Goes through WantsToQuit, which now allows the quit only when canQuit is set.
        Application.Quit();
    }

    /// <summary>
    /// Handles a submitted line for the step that asked for it; each case either repeats the
    /// question, moves on, or jumps elsewhere, and most set canChangeLine or print a last line to
    /// resume the script.
    /// </summary>
    public void checkInput(string input)
    {
        // Unstripped copy kept so name checks can still reject symbols.
        string withPunct = input;

        // Step 167 keeps its punctuation because the access command needs the dot, underscore and
        // equals sign.
        if (currentLine != 167)
        {
            foreach (string character in punctuations)
            {
                input = input.Replace(character, string.Empty);
            }
        }

        input = input.TrimStart();

        // "quit" works at every step; Update then handles the farewell and the actual exit.
        if (input.ToLower().Trim().Equals("quit"))
        {
            isQuitting = true;
        }
        else
        {
            switch (currentLine)
            {
                #region Main Start
                ////Start
                //Responses to the Hello question.
                case 13:
                    // Any reply moves on; without a recognised greeting keyword falls back to
                    // "hello" for step 14.
                    if(!inputContains(input, helloResponses))
                    { keyword = "hello"; }

                    currentLine++;
                    canChangeLine = true;
                    break;

                //Name
                case 7:
                    // The buddy name is rejected for digits first, then for symbols, then for
                    // being blank; each rejection steps back to 6 so the prompt and input repeat.
                    bool hasDigit = false;

                    foreach (string digit in numbers)
                    {
                        if (input.Contains(digit))
                        {
                            printLine("Your buddy's name cannot include numbers.", 0.1f, 0.015f, true);
                            currentLine--;
                            hasDigit = true;
                            break;
                        }
                    }

                    bool hasSymbol = false;
                    if (!hasDigit)
                    {
                        foreach (string symbol in punctuations)
                        {
                            if (withPunct.Contains(symbol))
                            {
                                printLine("Your buddy's name cannot include symbols.", 0.1f, 0.015f, true);
                                currentLine--;
                                hasSymbol = true;
                                break;
                            }
                        }
                    }

                    if (!hasDigit && !hasSymbol)
                    {
                        if (input.Replace(" ", string.Empty).Length == 0)
                        {
                            printLine("You must name your buddy before proceeding.", 0.25f, 0.015f, true);
                            currentLine--;
                        }
                        else
                        {
                            // Only the first word is kept and capitalised: "sIR reginald" becomes
                            // "Sir".
                            printLine("You are about to name your buddy " + FirstCharToUpper(input).Split()[0] + ". Is this correct?", 0f, 0.015f);
                            printLine("WARNING: This cannot be changed later.", 0f, 0.015f);
                            ZPlayerPrefs.SetString("Buddy_Name", FirstCharToUpper(input).Split()[0]);
                            canChangeLine = true;
                            currentLine++;
                        }
                    }
                    break;

                //Name
                case 8:
                    if (inputContains(input, yesResponses))
                    {
                        canChangeLine = true;
                        currentLine++;
                    }
                    else if (inputContains(input, noResponses))
                    {
                        // A "no" returns to the naming prompt at 6.
                        currentLine = 6;
                        canChangeLine = true;
                    }
                    else
                    {
                        printLine("'" + input + "' is not a recognized response.", 0f, 0.015f);
                        currentLine = 8;
                        canChangeLine = true;
                    }
                    break;

                //What's your name?
                case 17:
                    if (inputContains(input, yesResponses))
                    {
                        canChangeLine = true;
                        currentLine = 22;
                        // A "yes" saves the OS account name as the player's name and skips to 22.
                        ZPlayerPrefs.SetString("Player_Name", FirstCharToUpper(System.Environment.UserName));
                    }
                    else if (inputContains(input, noResponses))
                    {
                        currentLine++;
                        canChangeLine = true;
                    }
                    else
                    {
                        printLine("'" + input + "' is not a recognized response.", 0f, 0.015f);
                        canChangeLine = true;
                    }
                    break;

                //What's your name?
                case 19:
                    bool nameRejected = false;
                    foreach (string digit in numbers)
                    {
                        if (input.Contains(digit))
                        {
                            printLine("I don't think names have numbers.", 0.05f, 0.02f, true, true);
                            currentLine--;
                            nameRejected = true;
                            break;
                        }
                    }

                    if (!nameRejected)
                    {
                        foreach (string symbol in punctuations)
                        {
                            if (withPunct.Contains(symbol))
                            {
                                printLine("I don't think names have symbols.", 0.05f, 0.02f, true, true);
                                currentLine--;
                                nameRejected = true;
                                break;
                            }
                        }
                    }

                    if (!nameRejected)
                    {
                        if (input.Replace(" ", string.Empty).Length > 0)
                        {
                            // The player's name is the first word, capitalised with the rest
                            // lowercased.
                            ZPlayerPrefs.SetString("Player_Name", FirstCharToUpper(input.Split()[0]));
                            currentLine++;
                            canChangeLine = true;
                        }
                        else
                        {
                            printLine("I think you might have forgot to type something.", 0.05f, 0.02f, true, true);
                            currentLine--;
                        }
                    }
                    break;

                //Same name?
                case 21:
                    if (inputContains(input, yesResponses))
                    {
                        canChangeLine = true;
                        currentLine++;
                    }
                    else if (inputContains(input, noResponses))
                    {
                        // A "no" asks for the name again, using the "then what is your name?"
                        // wording.
                        currentLine = 18;
                        hasName = true;
                        canChangeLine = true;
                    }
                    else
                    {
                        printLine("'" + input + "' is not a recognized response.", 0f, 0.015f);
          
                        canChangeLine = true;
                    }
                    break;

                //Favorite Color
                case 30:
                    if (inputContains(input, colors))
                    {
                        // keyword holds the matched color; four basic colors are turned down and
                        // the question repeats.
                        if(keyword.ToLower().Equals("black") || keyword.ToLower().Equals("white")
                            || keyword.ToLower().Equals("gray") || keyword.ToLower().Equals("brown"))
                        {
                            printLine(FirstCharToUpper(keyword) + " is too boring. You should pick a different one!", 0.05f, 0.02f, true, true);
                            currentLine--;
                        }
                        else
                        {
                            printLine(FirstCharToUpper(keyword) + " is a pretty color.", 0.5f, 0.02f, true, true);
                            // A saved color only advances the script through the printed last
                            // line, to step 31.
                            ZPlayerPrefs.SetString("Player_Color", keyword.ToLower());
                        }

                    }
                    else if (inputContains(input, advancedColors))
                    {
                        printLine("That one might be a little too advanced for me to process. Try a different one!", 0.05f, 0.02f, true, true);
                        currentLine--;
                    }
                    else
                    {
                        printLine("I've never heard of the color " + input.ToLower() + ". Pick a different one!", 0.05f, 0.02f, true, true);
                        currentLine--;
                    }
                    break;

                //Birthday
                case 33:
                    if (inputContains(input, months))
                    {
                        // The month is stored lowercase so the case-sensitive switch at step 69
                        // can match it.
                        ZPlayerPrefs.SetString("Player_Month", keyword.ToLower());
                        currentLine++;
                        canChangeLine = true;
                    }
                    else
                    {
                        printLine("I don't think '" + input + "' is a month.", 0.05f, 0.02f, true, true);
                        currentLine--;
                    }
                    break;

                //Birthday
                case 35:
                    int day = 0;
                    // Only a plain integer is tried; "7th" fails the parse and gets the digit
                    // message.
                    if (int.TryParse(input, out day))
                    {
                        if (BirthdayWorks(day))
                        {
                            ZPlayerPrefs.SetInt("Player_Day", day);
                            currentLine++;
                            canChangeLine = true;
                        }
                        else
                        {
                            if (day < 1)
                            {
                                printLine("I don't think that's possible. Try another day.", 0.05f, 0.02f, true, true);
                                currentLine--;
                            }
                            else
                            {
                                // Reached for days above the month's maximum; an unrecognised
                                // month gives a maximum of 0.
                                printLine("There isn't " + day + " days in " + FirstCharToUpper(ZPlayerPrefs.GetString("Player_Month")) + ". Try another day.", 0.05f, 0.02f, true, true);
                                currentLine--;
                            }
                        }
                    }
                    else
                    {
                        printLine("Sorry I don't think that's a day. I just need a digit.", 0.05f, 0.02f, true, true);
                        currentLine--;
                    }
                    break;

                //Favorite animal
                case 39:
                    // Animals are matched against the shared AnimalList; a match advances through
                    // the printed line to step 40.
                    if (inputContains(input, AnimalList.animals))
                    {
                        ZPlayerPrefs.SetString("Player_Animal", keyword.ToLower());
                        printLine(FirstCharToUpper(ZPlayerPrefs.GetString("Player_Animal")) + ". I like that choice.", 0.5f, 0.02f, true, true);
                    }
                    else
                    {
                        printLine("I've never heard of that animal. Try a different one!", 0.05f, 0.02f, true, true);
                        currentLine--;
                    }
                    break;

                //Choose a name.
                case 42:
                    currentLine++;
                    canChangeLine = true;
                    // Any text is accepted as the pet name, capitalised by FirstCharToUpper.
                    ZPlayerPrefs.SetString("Animal_Name", FirstCharToUpper(input));
                    break;
                #endregion
                #region First play
                //GAME HUB (Exits to game 1-2) (Exits to game 3 if player has already played)

                //Monday, April 2nd start
                case 141:
                    // START is accepted anywhere in the reply and in any case.
                    if (input.ToLower().Contains("start"))
                    {
                        currentLine++;
                        canChangeLine = true;
                    }
                    else
                    {
                        printLine("Command '" + input + "' is not recognized.", 0f, 0.015f, true);
                        currentLine--;
                    }
                    break;

                //Hangman start
                case 80:
                    if (input.ToLower().Contains("start"))
                    {
                        currentLine++;
                        canChangeLine = true;
                    }
                    else
                    {
                        printLine("Command '" + input + "' is not recognized.", 0f, 0.015f, true);
                        currentLine--;
                    }
                    break;
                case 83:
                    input = input.ToLower();

                    // After stripping and trimming, exactly one character is needed: longer input,
                    // empty input, punctuation and digits are refused with a message and no life
                    // lost.
                    if (input.Length > 1)
                    {
                        hangmanOutput = "Just one letter please!";
                    }
                    else if (input.Length <= 0 || inputContains(input, punctuations) || inputContains(input, numbers))
                    {
                        hangmanOutput = "I don't think that's a letter!";
                    }
                    else if (wrongLetters.Contains(input[0]) || correctLetters.Contains(input[0]))
                    {
                        hangmanOutput = "You already guessed that one!";
                    }
                    else if (phraseToGuess.ToLower().Contains(input.ToLower()))
                    {
                        hangmanOutput = "You got it! Guess another one.";
                        correctLetters.Add(input[0]);
                    }
                    else
                    {
                        hangmanOutput = "Sorry that's not it!";
                        hangLivesLeft -= 1;
                        wrongLetters.Add(input[0]);
                    }
                    // Back two steps to 81, which resets the derived strings and redraws the board
                    // at 82.
                    currentLine -= 2;
                    canChangeLine = true;
                    break;
                #endregion
                #region Rock Paper Scissors

                //RPS | Choose Rock, Paper, or Scissors.
                case 93:
                    if (input.ToLower().Contains("start"))
                    {
                        currentLine++;
                        canChangeLine = true;
                    }
                    else
                    {
                        printLine("Command '" + input + "' is not recognized.", 0, 0.015f, true);
                        currentLine--;
                    }
                    break;

                //RPS game input.
                case 96:
                    if (inputContains(input, rockPaperScissors))
                    {
                        // The player's throw and a random buddy throw go to the controller; the
                        // gate stays closed so the next step waits for it.
                        RPSControllerInstance.GetComponent<RPS_Controller>().TakeTurn(keyword, randomPhrase(rockPaperScissors));
                        currentLine++;
                        canChangeLine = false;
                    }
                    else
                    {
                        RPSOutput = "That's not an option. ROCK, PAPER, or SCISSORS?";
                        // Back to 94 to redraw with the error prompt.
                        currentLine -= 2;
                        canChangeLine = true;
                    }
                    break;
                #endregion

                #region Second Play Responses
                //Favorite Season
                case 75:
                    if (inputContains(input.ToLower(), seasons))
                    {
                        // Answering the season question counts the game, marks it as played and
                        // returns to the hub through 50.
                        ZPlayerPrefs.SetInt("GamesPlayedCount", ZPlayerPrefs.GetInt("GamesPlayedCount") + 1);
                        ZPlayerPrefs.SetInt(gameSaveID, 1);
                        ZPlayerPrefs.SetString("Player_Season", keyword.ToLower());
                        printLine(FirstCharToUpper(ZPlayerPrefs.GetString("Player_Season")) + ". I'll keep that in mind.", 0.5f, 0.02f, true, true);
                        currentLine = 49;
                    }
                    else
                    {
                        printLine("I don't think '" + input + " ' is a season.", 0.05f, 0.02f, true, true);
                        currentLine--;
                        break;
                    }
                    break;

                //Having Fun?
                case 88:
                    // Every reply counts the game and returns to the hub; yes and unrecognised
                    // replies add a buddy point, no takes one away.
                    if (inputContains(input, yesResponses))
                    {
                        ZPlayerPrefs.SetInt("GamesPlayedCount", ZPlayerPrefs.GetInt("GamesPlayedCount") + 1);
                        ZPlayerPrefs.SetInt(gameSaveID, 1);
                        ZPlayerPrefs.SetString("Having_Fun", "yes");
                        printLine("I thought so :)", 0.75f, 0.02f, true, true);
                        ZPlayerPrefs.SetInt("Buddy_Points", ZPlayerPrefs.GetInt("Buddy_Points") + 1);
                    }
                    else if (inputContains(input, noResponses))
                    {
                        ZPlayerPrefs.SetInt("GamesPlayedCount", ZPlayerPrefs.GetInt("GamesPlayedCount") + 1);
                        ZPlayerPrefs.SetInt(gameSaveID, 1);
                        ZPlayerPrefs.SetString("Having_Fun", "no");
                        printLine("That's too bad. :( I'm sure it will get better!", 0.75f, 0.02f, true, true);
                        ZPlayerPrefs.SetInt("Buddy_Points", ZPlayerPrefs.GetInt("Buddy_Points") - 1);
                    }
                    else
                    {
                        ZPlayerPrefs.SetInt("GamesPlayedCount", ZPlayerPrefs.GetInt("GamesPlayedCount") + 1);
                        ZPlayerPrefs.SetInt(gameSaveID, 1);
                        ZPlayerPrefs.SetString("Having_Fun", "not sure");
                        printLine("I’m not sure what that means, but I’ll take that as a yes.", 1.0f, 0.02f, true, true);
                        ZPlayerPrefs.SetInt("Buddy_Points", ZPlayerPrefs.GetInt("Buddy_Points") + 1);
                    }
                    currentLine = 49;
                    break;

                //Do you have a friend?
                case 107:
                    if (inputContains(input, yesResponses))
                    {
                        canChangeLine = true;
                        currentLine++;
                    }
                    else if (inputContains(input, noResponses))
                    {
                        canChangeLine = true;
                        currentLine = 113;
                    }
                    else
                    {
                        printLine("I’m not sure what that means.", 0.05f, 0.02f, true, true);
                        currentLine--;
                    }
                    break;

                //What is their name?
                case 109:
                    bool friendNameFail = false;
                    foreach (string digit in numbers)
                    {
                        if (input.Contains(digit))
                        {
                            printLine("I don't think names have numbers.", 0.05f, 0.02f, true, true);
                            currentLine--;
                            friendNameFail = true;
                            break;
                        }
                    }

                    if (!friendNameFail)
                    {
                        foreach (string symbol in punctuations)
                        {
                            if (withPunct.Contains(symbol))
                            {
                                printLine("I don't think names have symbols.", 0.05f, 0.02f, true, true);
                                currentLine--;
                                friendNameFail = true;
                                break;
                            }
                        }
                    }

                    if (!friendNameFail)
                    {
                        // Trim catches input that was only spaces or only punctuation before
                        // stripping.
                        if (input.Trim().Length == 0)
                        {
                            printLine("I don't think I'm advanced enough to read thoughts.", 1f, 0.02f, true, true);
                            currentLine--;
                        }
                        else
                        {
                            ZPlayerPrefs.SetString("Player_Friend", FirstCharToUpper(input.ToLower().Split()[0]));
                            // A friend with the buddy's own name is not saved, and the script
                            // skips to 111.
                            if (input.ToLower().Split()[0].Equals(ZPlayerPrefs.GetString("Buddy_Name").ToLower()))
                            {
                                currentLine = 110;
                                ZPlayerPrefs.DeleteKey("Player_Friend");
                                printLine("Oh wow, what a coincidence. That's my name too!", 1f, 0.02f, true, true);
                            }
                            else
                            {
                                currentLine++;
                                canChangeLine = true;
                            }
                        }
                    }
                    break;

                //Can they play it again comment?
                case 124:
                    // "i am" without "not" also counts as yes: the reply grows, sureCount 2 gives
                    // "Are you sure you're sure you're sure?", and the same question is asked
                    // again.
                    if (inputContains(input, yesResponses) || (input.ToLower().Contains("i am") && !input.ToLower().Contains("not")))
                    {
                        string newOutput = "Are you sure";
                        for (int i = 0; i < sureCount; i++)
                        {
                            newOutput += " you're sure";
                        }
                        newOutput += "?";
                        if (sureCount < 7)
                        {
                            sureCount += 1;
                        }
                        printLine(newOutput, 0.05f, 0.02f, true, true);
                        currentLine--;
                    }
                    else if (inputContains(input, noResponses))
                    {
                        canChangeLine = true;
                        currentLine++;
                    }
                    else
                    {
                        printLine("I’m not sure what that means.", 0.05f, 0.02f, true, true);
                        currentLine--;
                    }
                    break;
                #endregion

                //Ending Responses

                //-------------------------------------------!!!!!
                #region Start 2
                //Tell me what you're favorite things are
                case 144:
                    // Each nonblank word is normalised: lowercased, with runs of spaces collapsed
                    // so "big   red" becomes "big red".
                    if (input.Replace(" ", string.Empty).Length > 0)
                    {
                        string[] split = input.ToLower().Split();
                        string fixedWord = string.Empty;
                        for (int i = 0; i < split.Length; i++)
                        {
                            fixedWord += split[i];
                            fixedWord = fixedWord.Trim();

                            if (i != split.Length - 1)
                            { fixedWord += " "; }
                        }

                        fwWords.Add(fixedWord);

                        // Asks for one word per pass until there are eight words, the number the
                        // stanzas at step 147 use. Step 143 waits for the spreadsheet, so the next
                        // word is asked by step 144 itself.
                        if (fwWords.Count == 8)
                        {
                            currentLine += 1;
                        }
                        else
                        {
                            currentLine = 144;
                        }

                        canChangeLine = true;
                    }
                    else
                    {
                        currentLine -= 1;
                        printLine("Word cannot be empty.", 0.0f, 0.015f, true);
                    }
                    break;

                //Are you done reading?
                case 149:
                    if (input.ToLower().Contains("done"))
                    {
                        currentLine++;
                        canChangeLine = true;
                    }
                    else
                    {
                        printLine("'" + input + "' is not a recognized response.", 0.0f, 0.02f, true);
                        currentLine--;
                    }
                    break;

                //Start 2 ending responses
                //Do you trust me
                case 158:
                    // Yes and no both reach step 159: yes moves straight there, no prints "Oh..."
                    // first; each also adjusts Buddy_Points and saves Player_Trust.
                    if (inputContains(input, yesResponses))
                    {
                        ZPlayerPrefs.SetInt("Buddy_Points", ZPlayerPrefs.GetInt("Buddy_Points") + 1);
                        ZPlayerPrefs.SetInt("Player_Trust", 1);
                        currentLine += 1;
                        canChangeLine = true;
                        trustsPlayer = true;
                    }
                    else if (inputContains(input, noResponses))
                    {
                        ZPlayerPrefs.SetInt("Buddy_Points", ZPlayerPrefs.GetInt("Buddy_Points") - 1);
                        ZPlayerPrefs.SetInt("Player_Trust", 0);
                        printLine("Oh...", 1f, 0.02f, true, true);
                        trustsPlayer = false;
                    }
                    else
                    {
                        printLine("I’m not sure what that means.", 0.05f, 0.02f, true, true);
                        currentLine--;
                    }

                    break;
                //Type in system access
                case 167:
                    // Spaces are removed and case ignored, so for a buddy named Rex, "REX .
                    // system_access = true" matches "rex.system_access=true".
                    if (input.Replace(" ", string.Empty).ToLower().Equals(ZPlayerPrefs.GetString("Buddy_Name").ToLower() + ".system_access=true".ToLower()))
                    {
                        printLine("[system access granted (ID: \""+ ZPlayerPrefs.GetString("Buddy_Name").ToUpper() + "\") ]", 0.5f, 0.015f, true);
                        // Game section 1 makes the OS offer the adventure ROM on the next boot.
                        ZPlayerPrefs.SetInt("GameSection", 1);
                    }
                    else if (input.Replace(" ", string.Empty).ToLower().Equals(ZPlayerPrefs.GetString("Buddy_Name").ToLower() + ".system_access=false".ToLower()))
                    {
                        printLine("[system access denied (ID: \"" + ZPlayerPrefs.GetString("Buddy_Name").ToUpper() + "\") ]", 0.25f, 0.015f, false);
                        printLine("Oh, I think you meant to say true! haha", 0.5f, 0.02f, true, true);
                        currentLine--;
                    }
                    else
                    {
                        printLine("Command '" + input + "' is not recognized.", 0f, 0.015f, true);
                        currentLine--;
                    }
                    break;

                //Waiting for the player to quit
                case 174:
                    printLine("Command '" + input + "' is not recognized. Type QUIT to leave the game.", 0f, 0.015f, true);
                    currentLine--;
                    break;

                //Waiting for the player to quit
                case 178:
                    printLine("Command '" + input + "' is not recognized. Type QUIT to leave the game.", 0f, 0.015f, true);
                    currentLine--;
                    break;
                #endregion

                //Ending responses (2.5D ending)
                //HELP
                case -4:
                    // OS commands at the boot prompt; every branch except Reset, a successful Run
                    // and a successful Play sets -4 again with the gate open so the prompt
                    // returns.
                    if (input.ToLower().Equals("help"))
                    {
                        printLine(string.Empty, 0f, 0.015f);
                        printLine("COMMANDS", 0f, 0.015f);
                        printLine("--------", 0f, 0.015f);
                        printLine("[View ROMS] - Enter 'View ROMS' to view installed roms", 0f, 0.015f);
                        printLine("[Run] - Enter 'Run' followed by the title of the ROM you want to launch.", 0f, 0.015f);
                        printLine("[View Songs] - Enter 'View Songs' to view music files.", 0f, 0.015f);
                        printLine("[Play] - Enter 'Play' followed by the title of the song you want to play.", 0f, 0.015f);
                        printLine("[Reset] - Enter 'Reset' to clear all system memory.", 0f, 0.015f);
                        printLine("[Quit] - Enter 'Quit' at any time to quit Anekom OS.", 0f, 0.015f);
                        printLine("Use UP and DOWN arrows or MOUSE WHEEL to scroll. ", 0f, 0.015f);
                        printLine(string.Empty, 0f, 0.015f);
                        canChangeLine = true;
                        currentLine = -4;
                    }
                    else if (input.Trim().ToLower().Equals("view roms"))
                    {
                        printLine(string.Empty, 0f, 0.015f);
                        printLine("INSTALLED ROMS", 0f, 0.015f);
                        printLine("--------------", 0f, 0.015f);
                        printLine("1 ROM found", 0f, 0.015f);
                        // The single listed ROM depends on GameSection: 0 the original program, 1
                        // or 2 the adventure, 4 the credits.
                        if (ZPlayerPrefs.GetInt("GameSection") == 0)
                        { printLine("[Buddy Simulator 1984]", 0f, 0.015f); }
                        else if (ZPlayerPrefs.GetInt("GameSection") == 1 || ZPlayerPrefs.GetInt("GameSection") == 2)
                        { printLine("[The Adventure of " + FirstCharToUpper(ZPlayerPrefs.GetString("Player_Name")) + "]", 0f, 0.015f); }
                        else if (ZPlayerPrefs.GetInt("GameSection") == 4)
                        { printLine("[Credits]", 0f, 0.015f); }
                        printLine(string.Empty, 0f, 0.015f);
                        canChangeLine = true;
                        currentLine = -4;
                    }
                    else if (input.Trim().ToLower().Equals("view songs"))
                    {
                        if (SongPlayer.player.GetUnlockedSongNames().Count == 0)
                        {
                            printLine("No songs have been found.", 0f, 0.015f);
                        }
                        else
                        {
                            printLine(SongPlayer.player.GetUnlockedSongNames().Count + " Songs Found", 0f, 0.015f);
                            printLine("--------------", 0f, 0.015f);
                            foreach (string song in SongPlayer.player.GetUnlockedSongNames())
                            {
                                printLine(song, 0f, 0.015f);
                            }
                        }

                        printLine(string.Empty, 0f, 0.015f);
                        canChangeLine = true;
                        currentLine = -4;
                    }
                    else if (input.Trim().ToLower().Equals("reset"))
                    {
                        // Next step is the confirmation input at -45.
                        currentLine = -46;
                        printLine("You are about to reset all system memory. Continue?", 0f, 0.015f);
                        printLine("WARNING: This cannot be un-done.", 0.05f, 0.02f, true);
                    }
                    else if (ZPlayerPrefs.GetInt("GameSection") == 0 && input.ToLower().Replace(']', '\b').Replace('[', '\b').Equals("run buddy simulator 1984"))
                    {
                        printLine(string.Empty, 0f, 0.015f);
                        printLine("Reminder: Enter 'Quit' at any time to quit the ROM.", 0f, 0.015f);
                        printLine(string.Empty, 0f, 0.015f);
                        printLine("[Loading BUDDY SIMULATOR 1984]", 0f, 0.015f, true);
                    }
                    else if (ZPlayerPrefs.GetInt("GameSection") == 1 && input.ToLower().Replace(']', '\b').Replace('[', '\b').Equals("run the adventure of " + ZPlayerPrefs.GetString("Player_Name").ToLower())
                        || ZPlayerPrefs.GetInt("GameSection") == 2 && input.ToLower().Replace(']', '\b').Replace('[', '\b').Equals("run the adventure of " + ZPlayerPrefs.GetString("Player_Name").ToLower()))
                    {
                        printLine(string.Empty, 0f, 0.015f);
                        printLine("Reminder: Enter 'Quit' at any time to quit the ROM.", 0f, 0.015f);
                        printLine(string.Empty, 0f, 0.015f);
                        printLine("[Loading THE ADVENTURE OF " + ZPlayerPrefs.GetString("Player_Name").ToUpper() + "]", 0f, 0.015f, true);
                        // Step 0 reads this after the loading line to start the adventure instead
                        // of the buddy program.
                        loadingTextAdventure = true;

                        if(ZPlayerPrefs.HasKey("SceneID"))
                        {
                            mouseIcon.SetActive(false);
                        }
                    }
                    else if (ZPlayerPrefs.GetInt("GameSection") == 4 && input.ToLower().Replace(']', '\b').Replace('[', '\b').Equals("run credits"))
                    {
                        clearScreen();
                        credits.gameObject.SetActive(true);
                        performingCredits = true;
                    }
                    else if (input.Length >= 3 && input.ToLower().Substring(0, 3).Equals("run"))
                    {
                        if (input.Length > 4)
                        { printLine("ROM [" + input.Substring(4).Replace('[', '\b').Replace(']', '\b') + "] not found.", 0f, 0.015f); }
                        else
                        { printLine("'Run' by itself is not valid. Please use 'Run' followed by the title of a ROM you want to launch.", 0f, 0.015f); }

                        currentLine = -4;
                        canChangeLine = true;
                    }
                    else if (input.Length >= 4 && input.ToLower().Substring(0, 4).Equals("play"))
                    {
                        if (input.Length > 5)
                        {
                            // The title is everything after "play "; an unlocked title starts
                            // playback handled at the top of runTerminal.
                            string title = input.Substring(5);

                            if(SongPlayer.player.UnlockedSong(title))
                            {
                                clearScreen();

                                songStartDelay = 2.75f;
                                songEndDelay = 2.75f;
                                playingSong = true;
                                currentSong = SongPlayer.player.GetSongName(title);
                                // Returns without reopening the prompt; song playback resumes the
                                // script at -6 when it ends.
                                return;
                            }

                            printLine("Song [" + title.Replace('[', '\b').Replace(']', '\b') + "] not found.", 0f, 0.015f);
                        }
                        else
                        { printLine("'Play' by itself is not valid. Please use 'Play' followed by the title of a song you want to play.", 0f, 0.015f); }
                        currentLine = -4;
                        canChangeLine = true;
                    }
                    else
                    {
                        printLine("'" + input + "' is not a recognized command.", 0f, 0.015f);
                        currentLine = -4;
                        canChangeLine = true;
                    }
                    break;

                //Reset?
                case -45:
                    // "continue" is accepted as a separate word besides the yes list.
                    if (inputContains(input, yesResponses) || input.ToLower().Split().Contains("continue"))
                    {
                        currentLine += 1;
                    }
                    else if (inputContains(input, noResponses))
                    {
                        currentLine = -4;
                    }
                    else
                    {
                        printLine("'" + input + "' is not a recognized response.", 0.0f, 0.015f);
                        currentLine = -45;
                    }
                    canChangeLine = true;
                    break;

                //Game 1 -- Guess the Number start.
                case 58:
                    // A number picks a game directly; text is matched by name, and
                    // rock-paper-scissors needs all three words.
                    int game;
                    if (int.TryParse(input, out game))
                    {
                        if (game == 1)
                        {
                            if (!ZPlayerPrefs.HasKey("hasPlayedGuess") || ZPlayerPrefs.GetInt("hasPlayedGuess") == 0)
                            {
                                currentLine = 59;
                                canChangeLine = true;
                            }
                            else
                            {
                                printLine("We already played Guess the Number. We should play a different one!", 0f, 0.02f, true, true);
                                currentLine--;
                            }
                        }
                        else if (game == 2)
                        {
                            if (!ZPlayerPrefs.HasKey("hasPlayedHang") || ZPlayerPrefs.GetInt("hasPlayedHang") == 0)
                            {
                                currentLine = 76;
                                canChangeLine = true;
                            }
                            else
                            {
                                printLine("We already played Hangman. We should play a different one!", 0f, 0.02f, true, true);
                                currentLine--;
                            }
                        }
                        else if (game == 3)
                        {
                            if (!ZPlayerPrefs.HasKey("hasPlayedRock") || ZPlayerPrefs.GetInt("hasPlayedRock") == 0)
                            {
                                currentLine = 89;
                                canChangeLine = true;
                            }
                            else
                            {
                                printLine("We already played Rock, Paper, Scissors. We should play a different one!", 0f, 0.02f, true, true);
                                currentLine--;
                            }
                        }
                        else if (game == 4 && ZPlayerPrefs.GetInt("GamesPlayedCount") == 3)
                        {
                            currentLine = 137;
                            canChangeLine = true;
                        }
                        else
                        {
                            printLine("Game [" + game.ToString() + "] does not exist.", 0f, 0.02f, true);
                            currentLine--;
                        }
                    }
                    else if (input.ToLower().Contains("guess the number"))
                    {
                        if (!ZPlayerPrefs.HasKey("hasPlayedGuess") || ZPlayerPrefs.GetInt("hasPlayedGuess") == 0)
                        {
                            currentLine = 59;
                            canChangeLine = true;
                        }
                        else
                        {
                            printLine("We already played Guess the Number. We should play a different one!", 0f, 0.02f, true, true);
                            currentLine--;
                        }
                    }
                    else if (input.ToLower().Contains("hangman"))
                    {
                        if (!ZPlayerPrefs.HasKey("hasPlayedHang") || ZPlayerPrefs.GetInt("hasPlayedHang") == 0)
                        {
                            currentLine = 76;
                            canChangeLine = true;
                        }
                        else
                        {
                            printLine("We already played Hangman. We should play a different one!", 0f, 0.02f, true, true);
                            currentLine--;
                        }
                    }
                    else if (input.ToLower().Contains("rock") && input.ToLower().Contains("paper") && input.ToLower().Contains("scissors"))
                    {
                        if (!ZPlayerPrefs.HasKey("hasPlayedRock") || ZPlayerPrefs.GetInt("hasPlayedRock") == 0)
                        {
                            currentLine = 89;
                            canChangeLine = true;
                        }
                        else
                        {
                            printLine("We already played Rock, Paper, Scissors. We should play a different one!", 0f, 0.02f, true, true);
                            currentLine--;
                        }
                    }
                    else if (input.ToLower().Contains("fun with words") && ZPlayerPrefs.GetInt("GamesPlayedCount") == 3)
                    {
                        currentLine = 137;
                        canChangeLine = true;
                    }
                    else
                    {
                        printLine("I don't think that's an option.", 0.25f, 0.02f, true, true);
                        currentLine--;
                    }
                    break;
                #region Guess the Number
                //Game 1 -- Guess the Number
                case 63:
                    if (input.ToLower().Contains("start"))
                    {
                        currentLine++;
                        canChangeLine = true;
                    }
                    else
                    {
                        printLine("Command '" + input + "' is not recognized.", 0f, 0.015f, true);
                        currentLine--;
                    }
                    break;

                //Game 1 -- Number Guesser
                case 66:
                    int guess;
                    if (int.TryParse(input, out guess))
                    {
                        numberOfGuesses++;

                        if (guess == numberToGuess)
                        {
                            printLine("You got it!", 0.25f, 0.02f, true, true);
                        }
                        else if (guess > numberToGuess)
                        {
                            // The first two misses get a random vague reply; from the third guess
                            // on, the reply says high or low.
                            if (numberOfGuesses > 2)
                            {
                                printLine("Nope, too high!", 0f, 0.02f, true, true);
                            }
                            else
                            {
                                printLine(randomPhrase(new string[] { "Sorry that's not it.",
                        "No, try again!", "Sorry! Guess again.", "Sorry that's not it.",
                        "No, try again!", "Sorry! Guess again."}), 0f, 0.02f, true, true);
                            }
                            currentLine -= 1;
                        }
                        else
                        {
                            if (numberOfGuesses > 2)
                            {
                                printLine("Nope, too low!", 0f, 0.02f, true, true);
                            }
                            else
                            {
                                printLine(randomPhrase(new string[] { "Sorry that's not it.",
                        "No, try again!", "Sorry! Guess again.", "Sorry that's not it.",
                        "No, try again!", "Sorry! Guess again."}), 0f, 0.02f, true, true);
                            }
                            currentLine -= 1;
                        }
                    }
                    else
                    {
                        printLine("I don't think that's a number.", 0f, 0.02f, true, true);
                        currentLine -= 1;
                    }

                    break;
                //Game 1 -- Number Guesser 2
                case 68:
                    if (int.TryParse(input, out guess))
                    {
                        numberOfGuesses++;

                        if (guess == numberToGuess)
                        {
                            printLine("Yes! You're really good at this.", 0.25f, 0.02f, true, true);
                        }
                        else if (guess > numberToGuess)
                        {
                            if (numberOfGuesses > 2)
                            {
                                printLine("Nope, too high!", 0f, 0.02f, true, true);
                            }
                            else
                            {
                                printLine(randomPhrase(new string[] { "Sorry that's not it.",
                        "No, try again!", "Sorry! Guess again.", "Sorry that's not it.",
                        "No, try again!", "Sorry! Guess again."}), 0f, 0.02f, true, true);
                            }
                            currentLine -= 1;
                        }
                        else
                        {
                            if (numberOfGuesses > 2)
                            {
                                printLine("Nope, too low!", 0f, 0.02f, true, true);
                            }
                            else
                            {
                                printLine(randomPhrase(new string[] { "Sorry that's not it.",
                        "No, try again!", "Sorry! Guess again.", "Sorry that's not it.",
                        "No, try again!", "Sorry! Guess again."}), 0f, 0.02f, true, true);
                            }

                            currentLine -= 1;
                        }
                    }
                    else
                    {
                        printLine("I don't think that's a number.", 0f, 0.02f, true, true);
                        currentLine -= 1;
                    }

                    break;

                //Game 1 -- Number guesser 3
                case 70:
                    if (int.TryParse(input, out guess))
                    {
                        numberOfGuesses++;

                        // Either digit order of the birthday counts, and the one matched is saved
                        // as the birthday format.
                        if (guess == numberToGuess || guess == numberToGuessDayFirst)
                        {
                            if (guess == numberToGuess)
                            { ZPlayerPrefs.SetString("Birthday_Format", "mm/dd"); }
                            else
                            { ZPlayerPrefs.SetString("Birthday_Format", "dd/mm"); }
                            currentLine += 1;
                            canChangeLine = true;
                        }
                        else if (guess > numberToGuess)
                        {
                            // Only the third guess gets the birthday hint; every other miss gets a
                            // random reply.
                            if (numberOfGuesses == 3)
                            {
                                printLine("Here's a hint. It's your birthday.", 0f, 0.02f, true, true);
                                currentLine -= 1;
                            }
                            else
                            {
                                printLine(randomPhrase(new string[] {"Sorry that's not it.",
                        "No, try again!"}), 0f, 0.02f, true, true);
                                currentLine -= 1;
                            }
                        }
                        else
                        {
                            if (numberOfGuesses == 3)
                            {
                                printLine("Here's a hint. It's your birthday.", 0f, 0.02f, true, true);
                                currentLine -= 1;
                            }
                            else
                            {
                                printLine(randomPhrase(new string[] {"Sorry that's not it.",
                        "No, try again!"}), 0f, 0.02f, true, true);
                                currentLine -= 1;
                            }
                        }
                    }
                    else
                    {
                        printLine("I don't think that's a number.", 0f, 0.02f, true, true);
                        currentLine -= 1;
                    }

                    break;
                #endregion

                //Wishlist on steam?
                #region WISHLIST
                case 1011:
                    // A "no" goes to the memory restart at 1003.
                    if (inputContains(input, yesResponses))
                    { currentLine = 5000; }
                    else if (inputContains(input, noResponses))
                    { canChangeLine = true; currentLine = 1003; }
                    else
                    {
                        printLine("Command '" + input + "' is an unrecognized response.", 0.25f, 0.015f, true);
                        currentLine--;
                    }
                    break;
                #endregion
            }
        }
    }

    /// <summary>
    /// Random.Range with int arguments excludes the upper bound, so every index from 0 to Length -
    /// 1 can be picked.
    /// </summary>
    string randomPhrase(string[] phrases)
    {
        return phrases[UnityEngine.Random.Range(0, phrases.Length)];
    }

    /// <summary>
    /// Checks a day against the saved month, allowing 29 for February in any year; an unknown month
    /// allows no day at all.
    /// </summary>
    bool BirthdayWorks(int day)
    {
        int monthDays = 0;

        //Convert months into number.
        switch (ZPlayerPrefs.GetString("Player_Month").ToLower())
        {
            case "january":
                monthDays = 31;
                break;
            case "february":
                monthDays = 29;
                break;
            case "march":
                monthDays = 31;
                break;
            case "april":
                monthDays = 30;
                break;
            case "may":
                monthDays = 31;
                break;
            case "june":
                monthDays = 30;
                break;
            case "july":
                monthDays = 31;
                break;
            case "august":
                monthDays = 31;
                break;
            case "september":
                monthDays = 30;
                break;
            case "october":
                monthDays = 31;
                break;
            case "november":
                monthDays = 30;
                break;
            case "december":
                monthDays = 31;
                break;
        }

        // Valid days are 1 to the month's count: 31 passes for January, 31 fails for April.
        if (day <= monthDays && day >= 1)
        { return true; }

        return false;
    }
    /// <summary>
    /// Splits on whitespace and, word by word, tests each keyword against the word alone or the
    /// word joined with the next one, ignoring case; the first match sets keyword and returns true.
    /// </summary>
    bool inputContains(string input, string[] keyWords)
    {
        string[] split = input.Split();
        for (int i = 0; i < split.Length; i++)
        {
            for (int j = 0; j < keyWords.Length; j++)
            {
                if (split[i].ToLower().Equals(keyWords[j].ToLower()))
                {
                    // A single-word match keeps the player's casing; callers lowercase it when
                    // they store it.
                    keyword = split[i];
                    return true;
                }
                else if (split.Length > 1 && i < split.Length - 1 && (split[i].ToLower() + " " + split[i + 1].ToLower()).Equals(keyWords[j].ToLower()))
                {
                    print("FOUND");
                    keyword = split[i].ToLower() + " " + split[i + 1].ToLower();
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Wipes every saved key but restores the song notice flag, the four song unlocks and the
    /// twenty-one memory unlocks, and only those that were 1.
    /// </summary>
    public static void ResetData()
    {
        bool foundSong = false;
        if (ZPlayerPrefs.GetInt("SongFound") == 1)
        {
            foundSong = true;
        }

        List<int> songUnlocks = new List<int>();
        //Unlocked songs are kept through a reset
        for (int i = 0; i < 4; i++)
        {
            // Values are read before DeleteAll because nothing can be read afterwards.
            songUnlocks.Add(ZPlayerPrefs.GetInt("UnlockedSong_" + i.ToString()));
        }

        List<int> memoryUnlocks = new List<int>();
        for (int i = 0; i < 21; i++)
        {
            memoryUnlocks.Add(ZPlayerPrefs.GetInt("Unlocked_" + i.ToString()));
        }

        ZPlayerPrefs.DeleteAll();

        if (foundSong)
        {
            ZPlayerPrefs.SetInt("SongFound", 1);
        }

        for (int i = 0; i < 4;i++)
        {
            if (songUnlocks[i] == 1)
            {
                ZPlayerPrefs.SetInt("UnlockedSong_" + i.ToString(), songUnlocks[i]);
            }
        }

        for (int i = 0; i < 21; i++)
        {
            if (memoryUnlocks[i] == 1)
            {
                ZPlayerPrefs.SetInt("Unlocked_" + i.ToString(), memoryUnlocks[i]);
            }
        }
    }
    /// <summary>
    /// Closes the gate and adds an input field under the last line; the field is linked back to
    /// this terminal so the typed text can reach checkInput.
    /// </summary>
    void getInput()
    {
        canChangeLine = false;
        GameObject input = Instantiate(inputField, out_parent);
        input.name = "Input_" + currentLine;

        // childCount - 2 is the line before the new field, so at least one line must already be
        // under out_parent.
        input.transform.localPosition = new Vector2(out_parent.GetChild(out_parent.childCount - 2).transform.localPosition.x, out_parent.GetChild(out_parent.childCount - 2).transform.localPosition.y + lineSpacing);

        input.GetComponent<InputController>().m_terminal = this.gameObject.GetComponent<Terminal>();
        scroller.GetComponent<ScrollRectFixed>().JumpToEnd();
    }

    /// <summary>
    /// Same as getInput, except the field types the run command for the adventure by itself.
    /// </summary>
    void InitiateBuddyInput()
    {
        canChangeLine = false;
        GameObject input = Instantiate(inputField, out_parent);
        input.name = "Input_" + currentLine;

        input.transform.localPosition = new Vector2(out_parent.GetChild(out_parent.childCount - 2).transform.localPosition.x, out_parent.GetChild(out_parent.childCount - 2).transform.localPosition.y + lineSpacing);

        input.GetComponent<InputController>().m_terminal = this.gameObject.GetComponent<Terminal>();
        
        input.GetComponent<InputController>().AutoType("Run [The Adventure of " + ZPlayerPrefs.GetString("Player_Name") + "]", 0.75f);

        scroller.GetComponent<ScrollRectFixed>().JumpToEnd();
    }

    /// <summary>
    /// Adds one output line, buddy-styled or plain, placed one lineSpacing from the previous line;
    /// the printer types it after the given delay and speed.
    /// </summary>
    void printLine(string output, float delay = 0f, float typeSpeed = 0.015f, bool lastLine = false, bool isBuddy = false)
    {
        // Output is capped near fifty lines by removing the oldest.
        if (out_parent.childCount > 50)
        {
            Destroy(out_parent.GetChild(0).gameObject);
        }

        // Every print closes the gate; the lastLine argument passed to the printer marks the print
        // that ends a step.
        canChangeLine = false;
        GameObject newOutputField;
        if (isBuddy)
        {
            newOutputField = Instantiate(buddyOutputField, out_parent);
        }
        else
        {
            newOutputField = Instantiate(outputField, out_parent);
        }
        newOutputField.name = "Output_" + currentLine;

        // The first line of an empty output starts at the origin; every later one is offset from
        // the line before it.
        if (out_parent.childCount > 1)
        {
            newOutputField.transform.localPosition = new Vector2(out_parent.GetChild(out_parent.childCount - 2).transform.localPosition.x, out_parent.GetChild(out_parent.childCount - 2).transform.localPosition.y + lineSpacing);
        }
        else
        {
            newOutputField.transform.localPosition = Vector2.zero;
        }

        newOutputField.GetComponent<TextPrinter>().m_terminal = this.gameObject.GetComponent<Terminal>();
        newOutputField.GetComponent<TextPrinter>().Print(output, delay, typeSpeed, lastLine);
        scroller.GetComponent<ScrollRectFixed>().JumpToEnd();
    }

    /// <summary>
    /// Capitalises the first character and lowercases the rest: "aLEX" becomes "Alex"; null or
    /// empty gives an empty string.
    /// </summary>
    string FirstCharToUpper(string s)
    {
        // Check for empty string.
        if (string.IsNullOrEmpty(s))
        {
            return String.Empty;
        }
        // Return char and concat substring.
        return char.ToUpper(s[0]) + s.Substring(1).ToLower();
    }

    /// <summary>
    /// Clears all output, removes a rock-paper-scissors controller that allows it, resets the
    /// scroll, then advances one step and reopens the gate so the next step runs at once.
    /// </summary>
    void clearScreen()
    {
        canChangeLine = false;

        foreach (Transform child in out_parent)
        {
            Destroy(child.gameObject);
        }
        // The controller is destroyed only when it reports it can continue.
        if (RPS_UpdateHands.m_rpsController != null)
        {
            if (RPS_UpdateHands.m_rpsController.canContinue)
            { Destroy(RPS_UpdateHands.m_rpsController.gameObject); }
        }
        scroller.GetComponent<ScrollRectFixed>().ResetScroll();
        scroller.GetComponent<ScrollRectFixed>().JumpToEnd();
        currentLine++;
        canChangeLine = true;
    }

    #region IsQuitting
    /// <summary>
    /// Set by a quit request from the application or by typing quit; Update prints the farewell and
    /// clears it.
    /// </summary>
    public static bool isQuitting = false;

    /// <summary>
    /// First quit attempt: flags the quit and, while canQuit is false, returns false so the
    /// application keeps running until the farewell has printed.
    /// </summary>
    static bool WantsToQuit()
    {
        isQuitting = true;

        return canQuit;
    }

    static void Quit()
    {
        Debug.Log("Quitting the Player");
    }

    /// <summary>
    /// Registered once at startup, so the quit handlers apply to every scene.
    /// </summary>
    [RuntimeInitializeOnLoadMethod]
    static void RunOnStart()
    {
        Application.wantsToQuit += WantsToQuit;
        Application.quitting += Quit;
    }
    #endregion
}
