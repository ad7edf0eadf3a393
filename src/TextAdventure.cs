using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Several fields are static, so they are shared by every instance and can be read or set as
/// TextAdventure.currentLine and so on without a reference to this component.
/// </summary>
public class TextAdventure : MonoBehaviour
{
    //VARIABLES
    public static int currentLine = 0; //lines start at 0;
    /// <summary>
    /// Gate for runTerminal: while false the switch is skipped. printLine, getInput and
    /// clearScreen's first statement set it false; delay, the end of clearScreen and every jump
    /// that does not print set it true so the new step runs on the next frame.
    /// </summary>
    public static bool canChangeLine = false;
    public List<string> inputList = new List<string>();
    /// <summary>
    /// Set true by printLine. checkInput treats an input as handled while it is true, so any
    /// handler that prints a reply also keeps the invalid-command reply and its step back from
    /// running.
    /// </summary>
    public static bool isPrinting = false;
    /// <summary>
    /// Verb category chosen by checkAction: move, grab, use or observe, or empty when no action
    /// word matched. It is reset at the start of every parse.
    /// </summary>
    private static string actionType = string.Empty;
    /// <summary>
    /// Item names in the order they were gained, with repeats allowed (several key entries can be
    /// held at once). SaveInventory writes it after each change, step -402 reads it back on resume,
    /// and transferItemsTo2D hands it to the 2D inventory at the end.
    /// </summary>
    public List<string> inventory = new List<string>();
    /// <summary>
    /// Copied into currentLine by Start, so the scene can begin at any step.
    /// </summary>
    public int startLine = 0;
    private bool hasName = false;
    /// <summary>
    /// Remaining seconds for the running delay step; loaded only on the first call of a delay.
    /// </summary>
    private float delayTime = 0.0f;
    /// <summary>
    /// True while a delay step is counting down, so later calls from the same step do not reload
    /// delayTime.
    /// </summary>
    private bool isDelaying = false;
    public GameObject debugText;
    public AudioClip glitchSound;
    /// <summary>
    /// Set by checkInput when the input is quit; Update prints the farewell on the next frame and
    /// clears it.
    /// </summary>
    public static bool isQuitting = false;
    /// <summary>
    /// Kept only in memory, so a resumed game starts with the lantern off. Step 83 clears it each
    /// time the player stands outside the shed, and step 39 when it goes out in the tunnel.
    /// </summary>
    private bool lanternOn = false;
    /// <summary>
    /// Also kept only in memory; set by steps 63 and 67 and read by the handler for step 58.
    /// </summary>
    private bool skullDoorUnlocked = false;
    /// <summary>
    /// Where the player stands among the lawn scenes; the handlers for 76, 80, 84 and 101 set it,
    /// 538 picks its walking text from it, and "none" makes "where am i" answer that the player
    /// doesn't know.
    /// </summary>
    private string currentLocation = "none";
    /// <summary>
    /// Target scene for a walk; set by the location handlers and read by 539 and 622 to choose the
    /// next step.
    /// </summary>
    private string destination = "none";
    public GameObject mouseIcon;
    public static bool canQuit = false;
    //Hidden variables
    private string[] objectsInScene = new string[] { };
    /// <summary>
    /// Places offered by the locations command; set by the step that describes a scene and
    /// replaced, not merged, each time.
    /// </summary>
    private string[] placesInScene = new string[] { };
    /// <summary>
    /// Inputs in a row whose first word was not an action; the third such input adds the HELP
    /// reminder and resets the count.
    /// </summary>
    private int failedAttempts = 0;
    /// <summary>
    /// The single word that followed the matched action in checkAction, or empty when the action
    /// was the last word.
    /// </summary>
    private string subject = string.Empty;
    private string action = string.Empty;
    /// <summary>
    /// currentLocation at the moment the player travels to the hidden place, so step 1073 can name
    /// where they come back to.
    /// </summary>
    private string prevLocation = string.Empty;
    [SerializeField] GameObject playerObject;
    [SerializeField] GameObject outputField;
    [SerializeField] GameObject buddyField;
    [SerializeField] GameObject inputField;
    /// <summary>
    /// Holds the ScrollRectFixed that scrolls the output; each new line calls JumpToEnd on it.
    /// </summary>
    [SerializeField] GameObject scroller;
    /// <summary>
    /// Parent of every printed and input line. Its child order is the on-screen order, and
    /// printLine and getInput place each new line one lineSpacing from the child just before it.
    /// </summary>
    [SerializeField] Transform out_parent;
    /// <summary>
    /// Added to the previous line's local y for each new output or input line, so its sign sets the
    /// direction lines stack in.
    /// </summary>
    [SerializeField] float lineSpacing;
    [SerializeField] AudioClip playerSpawnSound;
    /// <summary>
    /// Ambient loop for the left tunnel. Steps 22 to 39 raise its volume by 0.01 per step along
    /// with the camera glitch; steps 17 and 40 mute and disable it.
    /// </summary>
    [SerializeField] AudioSource tunnelSource;
    /// <summary>
    /// Seconds spent in this chapter, loaded from Chapter2_Time in Start and grown by Update.
    /// </summary>
    private float currentChapterTime = 0.0f;
    /// <summary>
    /// Turned on at step 0 and off at step 635, so time only counts from the title until the 2D
    /// section.
    /// </summary>
    private bool isTrackingTime = false;
    [SerializeField] GameObject musicController;
    /// <summary>
    /// Enabled by Spawn2D when the player enters the 2D section.
    /// </summary>
    [SerializeField] GameObject theVoid;

    /// <summary>
    /// Set by inputContains to the single word or two-word phrase that matched.
    /// </summary>
    private string keyword = string.Empty;
    // keywords
    private static string[] yesResponses = new string[]{"y","yes", "yeah", "yup", "yep", "ja", "ye", "sure", "ok", "okay",
                                                         "alright", "fine", "yea", "duh", "obviously", "alrighty", "i guess", "kinda", "kind of",
                                                         "totally", "fo sho", "roger", "yiss", "probably", "of course", "ya", "yas", "you bet",
                                                         "okey", "uh huh", "aye", "absolutely", "aye", "poggers"};

    /// <summary>
    /// inputContains checks this list and the yes list against single words and adjacent word
    /// pairs, so "not really" matches as a phrase inside a longer sentence; step 111 instead needs
    /// the whole input to equal one entry.
    /// </summary>
    private static string[] noResponses = new string[] { "n", "no", "meh", "nope", "nein", "nah", "not really", "naw", "negative", "uh uh", "na" };

    /// <summary>
    /// checkAction compares two-word entries such as "go to" with adjacent word pairs and one-word
    /// entries with single words; in both cases only the word right after the match becomes the
    /// subject.
    /// </summary>
    private static string[] moveActions = new string[] { "go", "go to", "walk to", "walk", "move", "move to" };
    /// <summary>
    /// Only a one-word form, so a use action is found by the word scan of checkAction, never the
    /// pair scan.
    /// </summary>
    private static string[] useActions = new string[] { "use" };
    /// <summary>
    /// Two-word entries let "grab the lantern" match the pair "grab the" and give lantern as the
    /// subject; "pick up" matches as a pair and takes the following word.
    /// </summary>
    private static string[] grabActions = new string[] { "pick up", "pick up the", "grab", "grab the", "take", "take the", "obtain", "obtain the", "acquire", "acquire the" };
    /// <summary>
    /// "look at pond" matches the pair "look at" and gives pond; "look pond" matches "look" in the
    /// word scan and gives the same subject.
    /// </summary>
    private static string[] observeActions = new string[] { "look at", "look", "examine", "observe", "check" };

    /// <summary>
    /// While true and the camera jitter is above zero, runTerminal fades the jitter back to zero
    /// and then clears this flag.
    /// </summary>
    private bool wellDiscovery = false;

    /// <summary>
    /// Stripped from input in checkInput before parsing, except while currentLine is 102. Removing
    /// the apostrophe also joins words, so "don't" becomes "dont".
    /// </summary>
    private static string[] punctuations = new string[] { "!", "@", "#", "$", "%", "^", "&", "*", "(", ")", "-", "_", "=", "+", ";", ":", "'", ",", "<", ">", ".", "?", "/", "[", "]", "\\", "\"", "{", "}", "|", "`", "~"};

    /// <summary>
    /// Default per-character type speed passed to printLine for narration; slower scenes pass their
    /// own values instead.
    /// </summary>
    private static float READ_SPEED = 0.015f;

    /// <summary>
    /// Loop started when the drawing freezes the player at 5603 and stopped at -5590 once the
    /// riddle is answered.
    /// </summary>
    [SerializeField]
    private AudioSource bassLoopSrc;
    /// <summary>
    /// Wrong riddle answers in this session; step -5588 picks the hint from it. It is not reset, so
    /// after the fourth wrong answer only the plain prompt returns.
    /// </summary>
    private int riddleGuessCount = 0;

    /// <summary>
    /// Step the player was on when the well was first named; step 702 returns there.
    /// </summary>
    private int lastLine = 0;

    /// <summary>
    /// Prepares the run: resets the script position and scroller link, then creates the persistent
    /// values the script later reads.
    /// </summary>
    private void Start()
    {
        // Starts outside the lawn area, so "where am i" reports an unknown location until a
        // location handler sets it.
        currentLocation = "none";
        currentLine = startLine;
        canChangeLine = true;
        // The scroller needs the same parent the lines are created under to scroll and reset them.
        scroller.GetComponent<ScrollRectFixed>().outputParent = out_parent;
        inputList = new List<string>();
        
        // The int overload of Random.Range excludes its maximum, so each digit is 1 to 8 and the
        // code never contains 0 or 9.
        int digit1 = UnityEngine.Random.Range(1, 9);
        int digit2 = UnityEngine.Random.Range(1, 9);
        int digit3 = UnityEngine.Random.Range(1, 9);
        // Created only once per save, so the numbers carved into the arm at 554, shown when
        // observing the arm, and checked at the keypad at 108 stay the same across sessions; e.g.
        // digits 4, 7 and 2 give "472".
        if (!ZPlayerPrefs.HasKey("keyCode"))
        {
            string code = digit1.ToString();
            code += digit2.ToString();
            code += digit3.ToString();
            ZPlayerPrefs.SetString("keyCode", code);
        }

        // handTurns counts the handled inputs left before the lost hand returns; 6 is the
        // allowance when it is first lost.
        if (!ZPlayerPrefs.HasKey("handTurns"))
            ZPlayerPrefs.SetInt("handTurns", 6);

        // Resumes the chapter timer from the stored value; without the key the count starts at
        // zero.
        if (ZPlayerPrefs.HasKey("Chapter2_Time"))
            currentChapterTime = ZPlayerPrefs.GetFloat("Chapter2_Time");
        else
            currentChapterTime = 0.0f;

        // The 2D follow camera stays off through the whole text section until Spawn2D enables it.
        Camera.main.GetComponent<Camera2D>().enabled = false;

    }

    /// <summary>
    /// Every frame: run at most one script step, show the current step in the debug text, handle a
    /// pending quit, and add to the chapter time.
    /// </summary>
    private void Update()
    {
        runTerminal();

        // Debug readout of the step number, updated every frame after the script has run.
        debugText.GetComponent<Text>().text = "Line: " + currentLine.ToString();

        // Quit handling runs after runTerminal, so a quit typed this frame is answered at once.
        if(isQuitting)
        {
            // Range(0, 2) yields 0 or 1, choosing one of the two farewells.
            int index = UnityEngine.Random.Range(0, 2);
            if (index == 0)
                printLine("Ok bye " + ZPlayerPrefs.GetString("Player_Name") + "!", 0.5f, 0.015f, true, true);
            else if (index == 1)
                printLine("Come back soon! :)", 0.5f, 0.015f, true, true);
            // Set while the farewell prints, so the step that follows is -665, which calls
            // QuitGame; -666 itself does nothing.
            currentLine = -666;
            isQuitting = false;
            // Terminal.canQuit is set before the quit itself, which happens at -665 once the
            // farewell is done.
            Terminal.canQuit = true;
        }

        // Time.deltaTime is added only while tracking, which starts at step 0 and stops at step
        // 635.
        if (isTrackingTime)
            currentChapterTime += Time.deltaTime;
    }

    /// <summary>
    /// Runs the step for currentLine only while canChangeLine is set, then fades the well glitch if
    /// it is active.
    /// </summary>
    private void runTerminal()
    {
        // A paused script (printing or waiting for input) skips the whole switch but still runs
        // the glitch fade below.
        if (canChangeLine)
        {
            // Example of the offset rule: step 42 prints and sets 17, so once its text ends step
            // 18 runs and re-offers the tunnels, without repeating the checkpoint and reset at 17.
            switch (currentLine)
            {
                case 0:
                    // Adventure_Checkpoint is written at each major scene, so its presence means a
                    // run was started before.
                    if (!ZPlayerPrefs.HasKey("Adventure_Checkpoint"))
                        printLine("WELCOME TO...", 1.5f, 0.015f, true);
                    else
                        printLine("WELCOME BACK TO...", 1.5f, 0.015f, true);
                    // The chapter timer starts with the first title line.
                    isTrackingTime = true;
                    break;
                case 1:
                    // The player's name is uppercased to match the title.
                    printLine("THE ADVENTURE OF " + ZPlayerPrefs.GetString("Player_Name").ToUpper(), 0.0f, 0.075f, true);
                    break;
                case 2:
                    // Read from the clock so the credit shows the day the game is played.
                    int day = DateTime.Now.Day;
                    int month = DateTime.Now.Month;
                    int year = DateTime.Now.Year;
                    // Month, day and year % 100 (the year's last two digits) are joined with dots.
                    // The credit passes false as its last-line flag and the divider that follows
                    // passes true, the pattern every step uses for its closing print.
                    printLine("Written and Developed by " + ZPlayerPrefs.GetString("Buddy_Name") + " [" + month + "." + day + "." + (year % 100) + "]", 0.0f, 0.05f, false);
                    printLine("-----------------------------------------", 1.5f, 0.05f, true);
                    break;
                case 3:
                    // A saved run sets -403 while "Now loading" prints, so the next step is -402,
                    // which reloads the inventory and leads to the resume jump at -399; a new run
                    // goes on to 4.
                    if (ZPlayerPrefs.HasKey("Adventure_Checkpoint"))
                        currentLine = -403;
                    printLine("Now loading......", 0.25f, 0.25f, true);
                    break;
                case 4:
                    // clearScreen moves on to step 5 by itself.
                    clearScreen();
                    break;
                case 5:
                    // delay moves on to step 6 once 0.75 seconds have passed.
                    delay(0.75f);
                    break;
                case 6:
                    // The first checkpoint, so a resume from here replays the road from step 6.
                    ZPlayerPrefs.SetInt("Adventure_Checkpoint", currentLine);
                    printLine(string.Empty, 0.0f, 0.015f, false);
                    // Player_Season is compared lowercased, so "Spring" and "SPRING" both pick the
                    // rain variant of the sky.
                    if (ZPlayerPrefs.GetString("Player_Season").ToLower().Equals("spring"))
                        printLine("You’re walking along a road. It’s dark, trees almost entirely blocking out the sky. ", 1.5f, READ_SPEED, true);
                    else
                        printLine("You’re walking along a road. It’s dark, trees almost entirely blocking out the stars. ", 1.5f, READ_SPEED, true);
                    break;
                case 7:
                    // The season is lowercased, and autumn and fall share one text; steps 7 and 8
                    // use the same mapping.
                    switch (ZPlayerPrefs.GetString("Player_Season").ToLower())
                    {
                        case "autumn":
                        case "fall":
                            printLine("The oranges and browns of the leaves tremble as a wind blows through.", 1.5f, READ_SPEED, true);
                            break;
                        case "winter":
                            printLine("Snow crunches beneath your feet. Your breath freezes your eyelashes.", 1.5f, READ_SPEED, true);
                            break;
                        case "spring":
                            printLine("There’s a heavy rain. The world looks like static.", 1.5f, READ_SPEED, true);
                            break;
                        case "summer":
                            printLine("It’s dry. The only water you’ve seen has been your own sweat.", 1.5f, READ_SPEED, true);
                            break;
                    }
                    break;
                case 8:
                    switch (ZPlayerPrefs.GetString("Player_Season").ToLower())
                    {
                        case "autumn":
                        case "fall":
                            printLine("Some of them remind you of hands, waving.", 1.5f, READ_SPEED, true);
                            break;
                        case "winter":
                            printLine("When you’re not moving it’s very quiet.", 1.5f, READ_SPEED, true);
                            break;
                        case "spring":
                            printLine("Everything looks like it is moving.", 1.5f, READ_SPEED, true);
                            break;
                        case "summer":
                            printLine("Bugs sing for each other, but not for you.", 1.5f, READ_SPEED, true);
                            break;
                    }
                    break;
                case 9:
                    // Blank prints frame the line between them; only the middle print passes true
                    // as its last-line flag.
                    printLine(string.Empty, 0.0f, 0.1f, false);
                    printLine("You are alone.", 2.5f, 0.05f, true);
                    printLine(string.Empty, 0.0f, 0.1f, false);
                    break;
                case 10:
                    // The fork where checkInput's handler for 11 reads the choice.
                    printLine("After walking for a long time, the road splits into two. Will you GO LEFT or GO RIGHT?", 0.05f, READ_SPEED, true);
                    printLine("REMINDER: Type HELP at any time for a list of commands.", 0.05f, READ_SPEED, false);
                    // Both the places list and the object list are set here, so locations and look
                    // at road have answers at the fork.
                    placesInScene = new string[] { "left", "right" };
                    objectsInScene = new string[] { "road" };
                    break;
                case 11:
                    // Opens the input field; the handler for 11 takes the reply.
                    getInput();
                    break;
                case 12:
                    // choseLeftPath records the branch for later use by other code; the checkpoint
                    // lets a resume replay the left road from here.
                    ZPlayerPrefs.SetInt("Adventure_Checkpoint", currentLine);
                    ZPlayerPrefs.SetInt("choseLeftPath", 1);
                    // The narration steps 13 to 15 follow on their own, each print leading to the
                    // next.
                    printLine("Pondering deeply on your choice, you start down the left road.", 0.75f, READ_SPEED, true);
                    break;
                case 13:
                    printLine("It starts going downhill, you try to step carefully.", 0.5f, READ_SPEED, true);
                    break;
                case 14:
                    printLine("You see ahead is a small speck of light.", 0.5f, READ_SPEED, true);
                    break;
                case 15:
                    printLine("As you get closer you realize it’s a LANTERN, hung on a tree.", 0.05f, READ_SPEED, true);
                    // The empty places list makes locations answer that there is nowhere to go
                    // while the lantern is offered.
                    objectsInScene = new string[] { "lantern", "tree" };
                    placesInScene = new string[0];
                    break;
                case 16:
                    getInput();
                    break;
                case 17:
                    // The tunnel wall checkpoint; 40 and 42 also route back here or just after.
                    ZPlayerPrefs.SetInt("Adventure_Checkpoint", currentLine);
                    // Clears the glitch and sound the left tunnel may have left on, so returning
                    // here always starts calm.
                    Camera.main.GetComponent<Kino.AnalogGlitch>().scanLineJitter = 0.0f;
                    tunnelSource.volume = 0.0f;
                    tunnelSource.enabled = false;
                    // The AnalogGlitch effect and the tunnel source are reset here because steps
                    // 22 to 39 raise them.
                    printLine("Moving onward, you eventually come to a wall. There are two tunnels cut into it, one LEFT and one RIGHT.", 0.15f, READ_SPEED, true);
                    break;
                case 18:
                    // Offering both tunnels also replaces the places list; the handler for 19 sets
                    // the tunnel object itself.
                    printLine("You can see some light coming from the RIGHT tunnel. You see none on the LEFT.", 0.05f, READ_SPEED, true);
                    placesInScene = new string[] { "left tunnel", "right tunnel" };
                    break;
                case 19:
                    getInput();
                    break;
                case 20:
                    printLine("You start going left. ", 0.5f, READ_SPEED, true);
                    break;
                case 21:
                    printLine("You realize this was a bad idea. You can’t see anything, it’s too dark.", 0.75f, READ_SPEED, true);
                    break;
                case 22:
                    printLine("You start shivering.", 0.5f, READ_SPEED, true);
                    // The first of five jitter and volume steps (0.01, 0.02, 0.05, 0.1, 0.15 with
                    // volume 0.01 to 0.05) that grow as the player goes deeper.
                    Camera.main.GetComponent<Kino.AnalogGlitch>().scanLineJitter = 0.01f;
                    tunnelSource.enabled = true;
                    tunnelSource.volume = 0.01f;
                    break;
                case 23:
                    // The handler for 24 reads a yes as going back and a no as going on, matching
                    // this question.
                    printLine("Will you go back?", 0.0f, 0.05f, true);
                    placesInScene = new string[] { "forward", "back" };
                    break;
                case 24:
                    getInput();
                    break;
                case 25:
                    // Reached only with the lantern lit; the handler for 24 sends an unlit player
                    // to 508 instead.
                    printLine("You continue onward. ", 1.0f, READ_SPEED, true);
                    Camera.main.GetComponent<Kino.AnalogGlitch>().scanLineJitter = 0.02f;
                    tunnelSource.volume = 0.02f;
                    break;
                case 26:
                    printLine("You still see no light and the entrance is disappearing behind you.", 1.75f, READ_SPEED, true);
                    break;
                case 27:
                    printLine("It’s very very cold.", 0.75f, READ_SPEED, true);
                    break;
                case 28:
                    // Same question as 23 typed slower (0.085 per character); step 33 slows it
                    // again to 0.125.
                    printLine("Will you go back?", 0.05f, 0.085f, true);
                    break;
                case 29:
                    getInput();
                    break;
                case 30:
                    printLine("It’s now completely dark behind you.", 1.0f, READ_SPEED, true);
                    Camera.main.GetComponent<Kino.AnalogGlitch>().scanLineJitter = 0.05f;
                    tunnelSource.volume = 0.03f;
                    break;
                case 31:
                    printLine("The LANTERN is flickering.", 1.25f, READ_SPEED, true);
                    break;
                case 32:
                    printLine("You don’t want to go any farther.", 0.75f, READ_SPEED, true);
                    break;
                case 33:
                    // The third and slowest asking of the question; the handler for 34 reads the
                    // answer.
                    printLine("Will you go back?", 0.05f, 0.125f, true);
                    break;
                case 34:
                    getInput();
                    break;
                case 35:
                    printLine("You continue forward. ", 1.75f, READ_SPEED, true);
                    Camera.main.GetComponent<Kino.AnalogGlitch>().scanLineJitter = 0.1f;
                    tunnelSource.volume = 0.04f;
                    break;
                case 36:
                    printLine("This goes on for some time until you hear something strange and stop.", 1.5f, READ_SPEED, true);
                    break;
                case 37:
                    printLine("You realize you aren’t hearing only one pair of footsteps. ", 2.0f, READ_SPEED, true);
                    break;
                case 38:
                    printLine("There’s something coming ahead of you, echoing off the walls.", 2.0f, READ_SPEED, true);
                    break;
                case 39:
                    // Typed at 0.025 per character, slower than READ_SPEED, for the lantern going
                    // out.
                    printLine("Your LANTERN goes out.", 1.5f, 0.025f, true);
                    Camera.main.GetComponent<Kino.AnalogGlitch>().scanLineJitter = 0.15f;
                    tunnelSource.volume = 0.05f;
                    // lanternOn is cleared, so a later look at the lantern reports it unlit and
                    // the tunnel gate at 24 would refuse again.
                    lanternOn = false;
                    break;
                case 40:
                    printLine("You go back.", 0.75f, READ_SPEED, true);
                    Camera.main.GetComponent<Kino.AnalogGlitch>().scanLineJitter = 0.0f;
                    tunnelSource.volume = 0.0f;
                    tunnelSource.enabled = false;
                    // hasEnteredTunnel makes the handler for 19 refuse the left tunnel from now
                    // on.
                    ZPlayerPrefs.SetInt("hasEnteredTunnel", 1);
                    break;
                case 41:
                    printLine("You leave the left tunnel and feel relieved.", 0.5f, READ_SPEED, true);
                    break;
                case 42:
                    printLine("You are now at the tunnel entrances.", 0.75f, READ_SPEED, true);
                    // Set during the print, so step 18 follows and the tunnels are offered again
                    // without rerunning 17.
                    currentLine = 17;
                    break;
                case 43:
                    // Checkpoint for the right-tunnel route; 44 and 45 then describe the lawn.
                    ZPlayerPrefs.SetInt("Adventure_Checkpoint", currentLine);
                    printLine("After going through the right tunnel, you emerge onto the front lawn of a HOUSE.", 0.75f, READ_SPEED, true);
                    break;
                case 44:
                    printLine("You can see lights in the windows. It looks very nice and inviting.", 0.75f, READ_SPEED, true);
                    break;
                case 45:
                    ZPlayerPrefs.SetInt("Adventure_Checkpoint", currentLine);
                    // Marks the player as on the lawn, which "where am i" and the walk text at 538
                    // use.
                    currentLocation = "front lawn";
                    // hasVisitedLawn switches to the shorter return text on later visits; step 70
                    // uses the same key.
                    if (!ZPlayerPrefs.HasKey("hasVisitedLawn"))
                    {
                        printLine("You can see a SHED, a PLAYGROUND, and a POND in the forest surrounding it.", 0.75f, READ_SPEED, true);
                        ZPlayerPrefs.SetInt("hasVisitedLawn", 1);
                    }
                    else
                    {
                        printLine("Back in the lawn, you can see a HOUSE, a SHED, a PLAYGROUND, and a POND in the forest.", 0.75f, READ_SPEED, true);
                    }
                    placesInScene = new string[] { "house", "shed", "playground", "pond" };
                    // Setting 70 during the print leads to 71, the lawn input, skipping the same
                    // description at 70.
                    currentLine = 70;
                    break;
                case 46:
                    ZPlayerPrefs.SetInt("Adventure_Checkpoint", currentLine);
                    // choseRightPath records the branch; the checkpoint lets a resume replay the
                    // right road.
                    ZPlayerPrefs.SetInt("choseRightPath", 1);
                    printLine("You collect yourself and start down the right path.", 1.0f, READ_SPEED, true);
                    break;
                case 47:
                    printLine("It’s slightly uphill. You walk for a while and start to get tired.", 1.25f, READ_SPEED, true);
                    break;
                case 48:
                    printLine("You almost don’t stop in time to notice a THING sticking out of the road in front of you.", 0.05f, READ_SPEED, true);
                    // Detours through -4800, which says the THING is too far and sets 48, so the
                    // input at 49 comes next.
                    currentLine = -4801;
                    break;
                case 49:
                    // The handler for 49 accepts moving to the thing, so it is listed as a place.
                    placesInScene = new string[] { "thing" };
                    getInput();
                    break;
                case 50:
                    printLine("You nervously approach the THING in the dark.", 1.0f, READ_SPEED, true);
                    break;
                case 51:
                    printLine("Once you’re close enough, you realize...", 1.75f, READ_SPEED, true);
                    break;
                case 52:
                    printLine("it's a SHOVEL.", 0.05f, READ_SPEED, true);
                    // Both names stay in the list so observe and grab fallbacks recognise either
                    // word.
                    objectsInScene = new string[] { "shovel", "thing" };
                    break;
                case 53:
                    getInput();
                    break;
                case 54:
                    // Clearing the skull flags means a resume from this checkpoint starts the
                    // skull puzzle fresh; skullDoorUnlocked, held only in memory, is already false
                    // then.
                    ZPlayerPrefs.SetInt("Adventure_Checkpoint", currentLine);
                    ZPlayerPrefs.DeleteKey("usedTeeth");
                    ZPlayerPrefs.DeleteKey("usedEyes");
                    printLine("You trudge your way farther down the road and are stopped by a large wall.", 1.0f, READ_SPEED, true);
                    break;
                case 55:
                    printLine("There’s a DOOR, and on either side, there are two stone skulls.", 1.0f, READ_SPEED, true);
                    break;
                case 56:
                    printLine("One’s toothless mouth is open in a large smile, and the other's empty sockets look into you.", 1.0f, READ_SPEED, true);
                    break;
                case 57:
                    printLine("Will you USE your TEETH or your EYES?", 0.25f, READ_SPEED, true);
                    // Replaced by the handler for 58 on every input there with door and skull.
                    objectsInScene = new string[] { "left", "right", "door" };
                    break;
                case 58:
                    // No places at the skulls, so locations reports nowhere to go.
                    placesInScene = new string[0];
                    getInput();
                    break;
                case 59:
                    printLine("One by one, you pull out your teeth and put them in the skulls mouth.", 1.0f, READ_SPEED, true);
                    // usedTeeth changes later texts: the left skull looks happy and the bulb dust
                    // lands in a toothless mouth.
                    ZPlayerPrefs.SetInt("usedTeeth", 1);
                    break;
                case 60:
                    printLine("It feels nice to give.", 0.75f, READ_SPEED, true);
                    break;
                case 61:
                    printLine("When you’re done, the skull looks very happy.", 1.0f, READ_SPEED, true);
                    break;
                case 62:
                    printLine("You can’t help but smile.", 1.0f, READ_SPEED, true);
                    break;
                case 63:
                    printLine("The DOOR opens.", 1.0f, READ_SPEED, true);
                    // Unlocks the door for the handler at 58, which then lets forward and continue
                    // pass.
                    skullDoorUnlocked = true;
                    // Set during the print, so step 68 follows and the door text at 67 is not
                    // printed twice.
                    currentLine = 67;
                    break;
                case 64:
                    printLine("You look at the left skull and see how sad it looks.", 1.0f, READ_SPEED, true);
                    // usedEyes changes later texts (eye sockets, the doll line at 561) and the
                    // right skull's mood.
                    ZPlayerPrefs.SetInt("usedEyes", 1);
                    break;
                case 65:
                    printLine("You pull out your eyes and give them to the skull.", 1.0f, READ_SPEED, true);
                    break;
                case 66:
                    printLine("You can see yourself from them. You like what you see.", 1.0f, READ_SPEED, true);
                    break;
                case 67:
                    printLine("The DOOR opens.", 1.0f, READ_SPEED, true);
                    skullDoorUnlocked = true;
                    // Setting 67 again keeps the step after this print at 68, the same as coming
                    // from 63.
                    currentLine = 67;
                    break;
                case 68:
                    // Checkpoint for the skull-door route; it joins the right-tunnel route at the
                    // lawn.
                    ZPlayerPrefs.SetInt("Adventure_Checkpoint", currentLine);
                    printLine("After going through the door, you emerge onto the front lawn of a HOUSE.", 1.0f, READ_SPEED, true);
                    break;
                case 69:
                    printLine("You can see lights in the windows. It looks very nice and inviting.", 1.0f, READ_SPEED, true);
                    break;
                case 70:
                    // Lawn checkpoint; resuming here replays the lawn description and its input.
                    ZPlayerPrefs.SetInt("Adventure_Checkpoint", currentLine);
                    if (!ZPlayerPrefs.HasKey("hasVisitedLawn"))
                    {
                        printLine("You can see a SHED, a PLAYGROUND, and a POND in the forest surrounding it.", 0.75f, READ_SPEED, true);
                        ZPlayerPrefs.SetInt("hasVisitedLawn", 1);
                    }
                    else
                    {
                        printLine("Back in the lawn, you can see a HOUSE, a SHED, a PLAYGROUND, and a POND in the forest.", 0.75f, READ_SPEED, true);
                    }
                    // The lawn offers all four places; each location scene later sets its own
                    // list.
                    placesInScene = new string[] { "house", "shed", "playground", "pond" };
                    break;
                case 71:
                    // Clears objects left from earlier scenes so observe fallbacks at the lawn say
                    // there is no such thing.
                    objectsInScene = new string[0];
                    getInput();
                    break;
                case 72:
                    ZPlayerPrefs.SetInt("Adventure_Checkpoint", currentLine);
                    // hasVisitedHouse is only set at 73, so this step sees the first visit before
                    // it is recorded.
                    if (!ZPlayerPrefs.HasKey("hasVisitedHouse"))
                        printLine("Stepping onto the porch, you feel a comforting calm wash over you.", 1.0f, READ_SPEED, true);
                    else
                        printLine("You are back at the house, you feel a familiar yet comforting calm wash over you.", 1.0f, READ_SPEED, true);
                    break;
                case 73:
                    // A first visit shows the sign and goes on to 74; a return visit sets 75, so
                    // the porch input at 76 follows directly.
                    if (!ZPlayerPrefs.HasKey("hasVisitedHouse"))
                    {
                        printLine("Above the DOOR there’s a sign that reads, \"A HOME IS A HOUSE WITH A HEART\".", 1.0f, READ_SPEED, true);
                        ZPlayerPrefs.SetInt("hasVisitedHouse", 1);
                    }
                    else
                    {
                        printLine("A DOOR sits in front of you.", 1.0f, READ_SPEED, true);
                        // Set during the print, so the next step is 76 and step 74 is skipped on
                        // return visits.
                        currentLine = 75;
                    }
                    break;
                case 74:
                    printLine("If you were inside, everything would finally be okay.", 0.05f, READ_SPEED, true);
                    // Incremented while the print runs, so after it the step is 76 and the empty
                    // step 75 never runs from here.
                    currentLine++;
                    break;
                // Empty step used only as a landing value: jumps that end in a print set 75 so
                // that the porch input at 76 follows.
                case 75:
                    break;
                case 76:
                    // The porch keeps the other places listed so locations shows where the player
                    // can walk from here.
                    objectsInScene = new string[] { "door", "house", "sign", "window" };
                    placesInScene = new string[] { "shed", "playground", "pond" };
                    getInput();
                    break;
                case 77:
                    // Pond checkpoint; the dock objects and the other three places are listed
                    // here.
                    ZPlayerPrefs.SetInt("Adventure_Checkpoint", currentLine);
                    // The objects list lets the observe fallback recognise water, dock and planks.
                    objectsInScene = new string[] { "water", "dock", "planks" };
                    placesInScene = new string[] { "house", "shed", "playground" };
                    printLine("Planks creak as you step onto the dock.", 1.0f, READ_SPEED, true);
                    break;
                case 78:
                    printLine("The WATER is dirty and hard to see through. Probably too filthy to drink.", 1.0f, READ_SPEED, true);
                    break;
                case 79:
                    printLine("You wonder if there’s anything beneath.", 0.05f, READ_SPEED, true);
                    break;
                case 80:
                    getInput();
                    break;
                case 81:
                    ZPlayerPrefs.SetInt("Adventure_Checkpoint", currentLine);
                    // The shed seals once all three flags are set: hasShedKey (set with
                    // trapdoorKey at 5596), grabbedPole and tookChest.
                    if (ZPlayerPrefs.HasKey("hasShedKey") && ZPlayerPrefs.HasKey("grabbedPole") && ZPlayerPrefs.HasKey("tookChest"))
                    {
                        // Set during the print, so 84 follows and the open-door lines at 82 and 83
                        // are skipped.
                        currentLine = 83;
                        printLine("Standing in front of the SHED, you see that the DOOR is sealed shut.", 1.0f, READ_SPEED, true);
                        placesInScene = new string[] { "house", "playground", "pond" };
                    }
                    else
                    {
                        // "inside" is listed only while the shed is still open.
                        printLine("Approaching the SHED, you see that the DOOR is slightly open already.", 1.0f, READ_SPEED, true);
                        placesInScene = new string[] { "inside", "house", "playground", "pond" };
                    }
                    objectsInScene = new string[] { "door", "shed" };
                    break;
                case 82:
                    printLine("The lock and chain that were around the handles are on the ground.", 1.0f, READ_SPEED, true);
                    break;
                case 83:
                    objectsInScene = new string[] { "door", "shed" };
                    // Standing outside resets the lantern, so the dark shed needs "use lantern"
                    // again on the next entry.
                    lanternOn = false;
                    // shedLightOn is set by the seesaw at 590 and picks between the dark and
                    // flickering descriptions.
                    if (!ZPlayerPrefs.HasKey("shedLightOn"))
                        printLine("You are now standing in front of the SHED. You can tell it's dark inside.", 0.0f, READ_SPEED, true);
                    else
                        printLine("You are now standing in front of the SHED. You can see a light flickering inside.", 0.0f, READ_SPEED, true);
                    break;
                case 84:
                    getInput();
                    break;
                case 85:
                    printLine("There are no windows. It's hard to see.", 1.0f, READ_SPEED, true);
                    break;
                case 86:
                    // Branches on surpriseGone and grabbedPole. When both are set there is nothing
                    // left to find, so it jumps to the dark input at 88 without printing and sets
                    // canChangeLine itself.
                    if (!ZPlayerPrefs.HasKey("surpriseGone") && !ZPlayerPrefs.HasKey("grabbedPole"))
                    {
                        printLine("You feel around and find a THING and...", 1.5f, READ_SPEED, true);
                    }
                    else if (!ZPlayerPrefs.HasKey("surpriseGone") && ZPlayerPrefs.HasKey("grabbedPole"))
                    {
                        printLine("You feel around and find...", 1.5f, READ_SPEED, true);
                    }
                    else if (ZPlayerPrefs.HasKey("surpriseGone") && !ZPlayerPrefs.HasKey("grabbedPole"))
                    {
                        printLine("You feel around and find a THING.", 1.5f, READ_SPEED, true);
                        // With the surprise gone only the THING is found; setting 87 makes the
                        // input at 88 follow, skipping "a SURPRISE."
                        currentLine = 87;
                    }
                    else
                    {
                        // No print here, so canChangeLine must be set for 88 to run on the next
                        // frame.
                        currentLine = 88;
                        canChangeLine = true;
                    }
                    break;
                case 87:
                    printLine("a SURPRISE.", 0.05f, READ_SPEED, true);
                    break;
                case 88:
                    placesInScene = new string[] { "back" };
                    getInput();
                    break;
                case 89:
                    printLine("Light fills the tiny room.", 1.0f, READ_SPEED, true);
                    break;
                case 90:
                    // Describes the lit room by what has been taken. The first branch ends
                    // mid-sentence and step 91 completes it with the trapdoor; the next two print
                    // a full sentence and set 91 so the input at 92 follows.
                    placesInScene = new string[] { "back" };
                    if (!ZPlayerPrefs.HasKey("grabbedPole") && !ZPlayerPrefs.HasKey("tookChest"))
                    {
                        printLine("You can see a FISHING POLE leaning against the wall, a small CHEST in the far corner, ", 0.15f, READ_SPEED, true);
                        objectsInScene = new string[] { "fishing pole", "pole", "chest", "trapdoor" };
                    }
                    else if (!ZPlayerPrefs.HasKey("grabbedPole") && ZPlayerPrefs.HasKey("tookChest"))
                    {
                        printLine("You can see a FISHING POLE leaning against the wall, and a TRAPDOOR in the floor.", 0.15f, READ_SPEED, true);
                        objectsInScene = new string[] { "fishing pole", "pole", "trapdoor" };
                        // Set during the print so the step after it is 92, skipping 91's closing
                        // text.
                        currentLine = 91;
                    }
                    else if (ZPlayerPrefs.HasKey("grabbedPole") && ZPlayerPrefs.HasKey("tookChest"))
                    {
                        printLine("You can see a TRAPDOOR in the floor.", 0.15f, READ_SPEED, true);
                        objectsInScene = new string[] { "trapdoor" };
                        currentLine = 91;
                    }
                    else
                    {
                        // Only the pole is taken and the chest remains: nothing is printed here,
                        // so 91 runs next frame and prints the chest-and-trapdoor sentence.
                        currentLine++;
                        canChangeLine = true;
                    }
                    break;
                case 91:
                    // Without the pole taken, this completes 90's opening sentence; with it taken,
                    // 90 skipped straight here and this prints the whole sentence.
                    if (!ZPlayerPrefs.HasKey("grabbedPole"))
                    {
                        printLine("and a TRAPDOOR in the floor.", 0.15f, READ_SPEED, true);
                    }
                    else
                    {
                        printLine("You can see a small CHEST in the far corner, and a TRAPDOOR in the floor.", 0.05f, READ_SPEED, true);
                        objectsInScene = new string[] { "chest", "trapdoor" };
                    }
                    break;
                case 92:
                    getInput();
                    break;
                case 93:
                    placesInScene = new string[] { "back" };
                    objectsInScene = new string[] { "chain", "ladder" };
                    printLine("It swings open noisily, and the LADDER creaks as you descend.", 1.0f, READ_SPEED, true);
                    break;
                case 94:
                    // The chain, bulb and ladder list applies once the bulb is used.
                    if (ZPlayerPrefs.HasKey("usedBulb"))
                        objectsInScene = new string[] { "chain", "bulb", "ladder" };
                    // Checked after the bulb line, so with the room open this longer list replaces
                    // it.
                    if (ZPlayerPrefs.HasKey("trapRoomOpen"))
                        objectsInScene = new string[] { "chain", "bulb", "ladder", "cabinet", "drawing,", "bones", "case", "ring", "key" };
                    if (!ZPlayerPrefs.HasKey("trapRoomOpen"))
                        printLine("The subterranean room is dimly lit, but still too dark to see anything.", 0.75f, READ_SPEED, true);
                    else
                        printLine("The subterranean room is lit.", 0.75f, READ_SPEED, true);
                    break;
                case 95:
                    // A lit lantern without a bulb in place flickers first; 959 is set during that
                    // print so 960 follows. Otherwise 960 is set directly with canChangeLine.
                    if (lanternOn && !ZPlayerPrefs.HasKey("usedBulb"))
                    {
                        printLine("Your lantern begins to flicker here.", 1.0f, READ_SPEED, true);
                        // Set so that a no-print jump can reach 960 on the next frame.
                        currentLine = 959;
                    }
                    else
                    {
                        // No print, so canChangeLine is set here; compare the print branch above,
                        // which sets 959.
                        currentLine = 960;
                        canChangeLine = true;
                    }
                    break;
                case 96:
                    getInput();
                    break;
                case 97:
                    ZPlayerPrefs.SetInt("Adventure_Checkpoint", currentLine);
                    // After the doll is placed, "dolls" becomes a valid object for the playground
                    // handlers.
                    if (!ZPlayerPrefs.HasKey("usedDoll"))
                        objectsInScene = new string[] { "seesaw", "swings", "swing", "sandbox", "doll" };
                    else
                        objectsInScene = new string[] { "seesaw", "swings", "swing", "sandbox", "doll", "dolls" };
                    placesInScene = new string[] { "house", "shed", "pond" };
                    printLine("Woodchips crunch under your feet as you step onto the playground.", 1.0f, READ_SPEED, true);
                    break;
                case 98:
                    printLine("There’s a SEESAW, a set of SWINGS, and a dirty SANDBOX.", 1.0f, READ_SPEED, true);
                    break;
                case 99:
                    // -112 is set during the print, so -111 follows: it repeats the HELP reminder
                    // and sets 100, which leads to the playground input at 101.
                    if (ZPlayerPrefs.HasKey("usedDoll"))
                    {
                        printLine("There is now a DOLL on each swing. One of them is ripped open.", 1.0f, READ_SPEED, true);
                        // Skips the lonely-doll line at 100 once both dolls sit on the swings.
                        currentLine = -112;
                    }
                    else
                    {
                        printLine("Sitting on one of the swings is a small DOLL.", 0.75f, READ_SPEED, true);
                    }
                    break;
                case 100:
                    printLine("It looks lonely.", 0.05f, READ_SPEED, true);
                    // Same route as 99's first branch: -111 follows, then the input at 101.
                    currentLine = -112;
                    break;
                case 101:
                    getInput();
                    break;
                case 102:
                    // The hidden place offers only the keypad and box and a way back.
                    objectsInScene = new string[] { "keypad", "box" };
                    placesInScene = new string[] { "back" };
                    printLine("You begin sinking into the floor and land into a seemingly endless abyss.", 1.5f, READ_SPEED, true);
                    break;
                case 103:
                    printLine("Eerie, white figures float around in the distance.", 1.25f, READ_SPEED, true);
                    break;
                case 104:
                    printLine("A small BOX with a KEYPAD sits in front of you.", 1.25f, READ_SPEED, true);
                    break;
                case 105:
                    // Step 106 reads LEAVE and move back, both returning through 1073.
                    printLine("REMINDER: Type LEAVE to return to reality.", 0.75f, READ_SPEED, true);
                    break;
                case 106:
                    getInput();
                    break;
                case 107:
                    printLine("You are now using the KEYPAD. Reminder: Type LEAVE at any time to exit the keypad.", 0.05f, READ_SPEED, true);
                    break;
                case 108:
                    getInput();
                    break;
                case 109:
                    printLine("Nothing happens.", 0.05f, READ_SPEED, true);
                    break;
                case 110:
                    printLine("You are still using the KEYPAD.", 0.05f, READ_SPEED, true);
                    // Set during the print, so the keypad input at 108 comes back without
                    // repeating the notice at 107.
                    currentLine = 107;
                    break;
                case 111:
                    getInput();
                    break;
                case 112:
                    printLine("You hear a satisfying beep.", 0.5f, READ_SPEED, true);
                    break;
                case 113:
                    printLine("Then a click.", 0.05f, READ_SPEED, true);
                    // hiddenBoxUnlocked changes the box text at 1066 and makes touching the box at
                    // 1068 lead to the blackout.
                    ZPlayerPrefs.SetInt("hiddenBoxUnlocked", 1);
                    // 105 leads to 106, the hidden place input, after "Then a click." prints.
                    currentLine = 105;
                    break;
                case 114:
                    printLine("After stepping into the chamber, a light suddenly flickers on.", 1.0f, READ_SPEED, true);
                    break;
                case 115:
                    printLine("Four mysterious figures stand in front of you.", 1.5f, READ_SPEED, true);
                    break;
                case 116:
                    printLine("They stare at you.", 1.5f, READ_SPEED, true);
                    break;
                case 117:
                    printLine("You feel awkward standing here.", 0.75f, READ_SPEED, true);
                    break;
                case 118:
                    printLine("You should probably leave.", 1.5f, READ_SPEED, true);
                    break;
                case 119:
                    printLine("Hi there! We're the developers of Buddy Simulator 1984.", 1.5f, READ_SPEED, true);
                    break;
                case 120:
                    printLine("We hope you're enjoying the demo so far.", 1.5f, READ_SPEED, true);
                    break;
                case 121:
                    printLine("This room will be used for something important later.", 0.5f, READ_SPEED, true);
                    break;
                case 122:
                    printLine("But for now, we're just using it to say hi!", 2.75f, READ_SPEED, true);
                    break;
                case 123:
                    // FirstCharToUpper formats the stored name so it reads as a proper noun
                    // whatever case it was typed in.
                    printLine("Whelp, we should get going before " + FirstCharToUpper(ZPlayerPrefs.GetString("Buddy_Name")) + "...", 0.15f, READ_SPEED, true);
                    break;
                case 124:
                    printLine("The figures suddenly dissolve into dust.", 1.5f, READ_SPEED, true);
                    break;
                case 125:
                    printLine("You think to yourself how strange that was.", 0.5f, READ_SPEED, true);
                    break;
                case 126:
                    // foundChamberEasterEgg is set as this scene ends.
                    ZPlayerPrefs.SetInt("foundChamberEasterEgg", 1);
                    printLine("You appear back in the front lawn.", 1.0f, READ_SPEED, true);
                    ZPlayerPrefs.DeleteKey("lookedAtMap");
                    inventory.Remove("map");
                    SaveInventory();
                    // The map and lookedAtMap are removed, so Hidden Place leaves the locations
                    // list; 69 leads to the lawn description at 70.
                    currentLine = 69;
                    break;
                case 500:
                    printLine("You take the lantern in your hand. You have light.", 0.75f, READ_SPEED, true);
                    break;
                case 501:
                    printLine("(LANTERN added to inventory)", 0.0f, READ_SPEED, true);
                    // Set during the print, so the tunnel wall at 17 follows as soon as the
                    // lantern is taken.
                    currentLine = 16;
                    break;
                case 502:
                    printLine("It is hung by a hook nailed into the tree.", 0.75f, READ_SPEED, true);
                    break;
                case 503:
                    printLine("Who knows who put this here for you? :)", 0.0f, READ_SPEED, true, true);
                    // 15 during the print leads back to the lantern input at 16.
                    currentLine = 15;
                    break;
                case 504:
                    printLine("It is pitch black in this tunnel. You can feel coldness coming from it.", 0.25f, READ_SPEED, true);
                    break;
                case 505:
                    printLine("You hate this tunnel.", 0.1f, 0.075f, true);
                    // Both tunnel descriptions set 18, which leads back to the tunnel input at 19.
                    currentLine = 18;
                    break;
                case 506:
                    printLine("The tunnel is short, and opens into a field. You can see a house in the clearing.", 0.25f, READ_SPEED, true);
                    break;
                case 507:
                    printLine("That must be where the light is coming from.", 0.1f, READ_SPEED, true);
                    currentLine = 18;
                    break;
                case 508:
                    printLine("You would continue, but it’s too dark and cold.", 0.75f, READ_SPEED, true);
                    break;
                case 509:
                    printLine("To go any farther like this would be a bad idea.", 0.1f, READ_SPEED, true);
                    // 22 leads to 23, which asks again whether to go back.
                    currentLine = 22;
                    break;
                case 510:
                    printLine("You light the lantern and can now see.", 1.0f, READ_SPEED, true);
                    break;
                case 511:
                    printLine("The tunnel is still very dark ahead.", 0.5f, READ_SPEED, true);
                    break;
                case 512:
                    printLine("The walls look wet.", 1.0f, READ_SPEED, true);
                    currentLine = 22;
                    break;
                case 513:
                    printLine("It’s tall and thin and looks like it’s been shoved into the ground, so that you couldn’t miss it.", 1.0f, READ_SPEED, true);
                    break;
                case 514:
                    printLine("It’s too dark to tell what it is from here, though.", 0.0f, READ_SPEED, true);
                    // 48 here leads to 49, the input, without repeating the THING description at
                    // 48.
                    currentLine = 48;
                    break;
                case 515:
                    printLine("It takes a second to pull it out, but you eventually get it.", 1.0f, READ_SPEED, true);
                    break;
                case 516:
                    printLine("(SHOVEL added to your inventory)", 0.0f, READ_SPEED, true);
                    // Set during the print, so taking the shovel goes straight on to the wall at
                    // 54.
                    currentLine = 53;
                    break;
                case 517:
                    printLine("The shovel clangs loudly against the door, but it’s made of metal.", 1.0f, READ_SPEED, true);
                    break;
                case 518:
                    printLine("Your ears hurt.", 0.0f, READ_SPEED, true);
                    // 57 leads back to the skull input at 58.
                    currentLine = 57;
                    break;
                case 519:
                    printLine("The house looks brand new and much warmer than out here.", 1.0f, READ_SPEED, true);
                    break;
                case 520:
                    printLine("You swear for a second there was something in the window, looking back at you.", 0.0f, READ_SPEED, true);
                    // The observing handler stored its own input line as previousLine, so
                    // subtracting one makes the step after this print that input again; e.g. from
                    // the lawn input 71, 70 is set and 71 follows.
                    currentLine = ZPlayerPrefs.GetInt("previousLine") - 1;
                    break;
                case 521:
                    printLine("Dirt and silt cloud the water as you start to dig.", 1.0f, READ_SPEED, true);
                    break;
                case 522:
                    printLine("You find nothing.", 1.25f, READ_SPEED, true);
                    // Each pond scene ends at 79, so the dock input at 80 follows.
                    currentLine = 79;
                    break;
                case 523:
                    printLine("You search for it in the muck and discover it’s a key.", 0.1f, READ_SPEED, true);
                    break;
                case 524:
                    printLine("(KEY added to your inventory)", 0.0f, READ_SPEED, true);
                    currentLine = 79;
                    // Records the pond key's place in the key-order slots; hasPondKey then turns
                    // the next fishing cast into the hand scene.
                    addKeyLocationAnalytic("Muck");
                    ZPlayerPrefs.SetInt("hasPondKey", 1);
                    break;
                case 525:
                    // SteamAchievementUnlock is called before the drinking text prints.
                    SteamAchievementUnlock.UnlockAchievement(SteamAchievementUnlock.Achievement.HOW_DOES_IT_TASTE);
                    printLine("You scoop up the water and take a sip.", 1.25f, READ_SPEED, true);
                    break;
                case 526:
                    printLine("It tastes like mud.", 0.75f, READ_SPEED, true);
                    break;
                case 527:
                    printLine("You bet there’s clean water in the house.", 0.0f, READ_SPEED, true);
                    currentLine = 79;
                    break;
                case 528:
                    printLine("The moment your line hits the water, you feel a tremendous force pull it. ", 0.75f, READ_SPEED, true);
                    break;
                case 529:
                    printLine("Your FISHING POLE is ripped from your hands and into the water.", 0.75f, READ_SPEED, true);
                    break;
                case 530:
                    printLine("Something flies out of the water and lands in your hands...", 2.0f, READ_SPEED, true);
                    break;
                case 531:
                    printLine("It’s a severed hand. One of the fingers twitches.", 0.5f, READ_SPEED, true);
                    break;
                case 532:
                    SteamAchievementUnlock.UnlockAchievement(SteamAchievementUnlock.Achievement.NEED_A_HAND);
                    ZPlayerPrefs.SetInt("foundHand", 1);
                    printLine("(HAND added to you inventory)", 0.1f, READ_SPEED, true);
                    // foundHand marks that the hand was caught; 79 returns to the dock input.
                    currentLine = 79;
                    break;
                case 533:
                    printLine("You cast the line and wait. It’s quiet for a very long time.", 2.0f, READ_SPEED, true);
                    break;
                case 534:
                    printLine("Suddenly there’s a very hard tug on the line.", 0.75f, READ_SPEED, true);
                    break;
                case 535:
                    printLine("You quickly reel it in and find a key tied to the end.", 0.75f, READ_SPEED, true);
                    break;
                case 536:
                    printLine("You wonder what pulled so hard. :)", 0.25f, READ_SPEED, true, true);
                    break;
                case 537:
                    printLine("(KEY added to your inventory)", 0.0f, READ_SPEED, true);
                    // The fishing handler already added the key and set hasPondKey before this
                    // scene began.
                    ZPlayerPrefs.SetInt("hasPondKey", 1);
                    addKeyLocationAnalytic("Pond");
                    currentLine = 79;
                    break;
                case 538:
                    // The walking text depends on where the player is leaving from; the hidden
                    // place uses chamberDoorUnlocked to choose between two wordings.
                    if(currentLocation.Equals("pond"))
                    {
                        printLine("You take another look at the murky water then head to the " + destination + ".", 1.5f, READ_SPEED, true);
                    }
                    else if(currentLocation.Equals("shed"))
                    {
                        printLine("You make note of the shed and head over to the " + destination + ".", 1.5f, READ_SPEED, true);
                    }
                    else if(currentLocation.Equals("playground"))
                    {
                        printLine("After stepping on a few more woodchips, you head over to the " + destination + ".", 1.5f, READ_SPEED, true);
                    }
                    else if (currentLocation.Equals("house"))
                    {
                        printLine("You step off the porch, make note, then head to the " + destination + ".", 1.5f, READ_SPEED, true);
                    }
                    else if(currentLocation.Equals("hidden place"))
                    {
                        // chamberDoorUnlocked is read here and at the keypad description, choosing
                        // which wording applies.
                        if(ZPlayerPrefs.HasKey("chamberDoorUnlocked"))
                            printLine("You leave the back of the house, then head over to the " + destination + ".", 1.5f, READ_SPEED, true);
                        else
                            printLine("You make note of the keypad, then head to the " + destination + ".", 1.5f, READ_SPEED, true);
                    }
                    break;
                // Maps destination to a scene step. There is no print here, so the exact step is
                // set and the next frame runs it; e.g. destination "pond" gives 77, the pond
                // arrival.
                case 539:
                    //player walks there
                    if (destination.Equals("front lawn"))
                        currentLine = 45;
                    else if (destination.Equals("pond"))
                        currentLine = 77;
                    else if (destination.Equals("shed"))
                        currentLine = 81;
                    else if (destination.Equals("playground"))
                        currentLine = 97;
                    else if (destination.Equals("house"))
                        currentLine = 72;
                    else if (destination.Equals("hidden"))
                        currentLine = 102;
                    // Set so the chosen scene runs on the next frame instead of waiting for a
                    // print to end.
                    canChangeLine = true;
                    break;
                case 540:
                    printLine("Dropping it to the ground, the hand scurries away.", 0.75f, READ_SPEED, true);
                    break;
                case 541:
                    printLine("You don’t see where it goes.", 0.0f, READ_SPEED, true);
                    // The hand is removed and saved, so inventory no longer lists it and "use
                    // hand" stops matching.
                    inventory.Remove("hand");
                    SaveInventory();
                    // The hand handler stored the input line minus one, so restoring it unchanged
                    // makes the step after this print that input line again.
                    currentLine = ZPlayerPrefs.GetInt("previousLine");
                    // handIsGone starts the countdown: each handled input in checkInput lowers
                    // handTurns until getInput brings the hand back at 542.
                    ZPlayerPrefs.SetInt("handIsGone", 1);
                    break;
                case 542:
                    printLine("A familiar HAND suddenly leaps into your inventory.", 1.0f, READ_SPEED, true);
                    break;
                case 543:
                    printLine("It was carrying something...", 1.0f, READ_SPEED, true);
                    break;
                case 544:
                    printLine("a map!", 0.5f, READ_SPEED, true);
                    break;
                case 545:
                    // lookedAtMap 1 unlocks the hidden place in the locations list and in the move
                    // handlers.
                    ZPlayerPrefs.SetInt("lookedAtMap", 1);
                    printLine("It shows you how to get to a HIDDEN PLACE.", 0.0f, READ_SPEED, true);
                    // The hand is added only if missing, so it is not listed twice.
                    if(!inventory.Contains("hand"))
                    {
                        inventory.Add("hand");
                        SaveInventory();
                    }
                    // previousLine here is the input line itself (getInput stored it unchanged),
                    // so minus one brings the script back to that input after the print.
                    currentLine = ZPlayerPrefs.GetInt("previousLine") - 1;
                    break;
                case 549:
                    printLine("You get it in your hands and realize it’s a fishing pole.", 0.15f, READ_SPEED, true);
                    break;
                case 550:
                    printLine("(FISHING POLE added to your inventory)", 0.15f, READ_SPEED, true);
                    // The pole is added only once even if this scene runs again.
                    if (!inventory.Contains("fishing pole"))
                    {
                        inventory.Add("fishing pole");
                        SaveInventory();
                    }
                    // grabbedPole removes the pole from the shed descriptions and counts toward
                    // the shed seal.
                    ZPlayerPrefs.SetInt("grabbedPole", 1);
                    // Returns to the lit input (91 leads to 92) or the dark one (87 leads to 88),
                    // depending on whether the room is lit.
                    if (lanternOn || ZPlayerPrefs.HasKey("shedLightOn"))
                        currentLine = 91;
                    else
                        currentLine = 87;
                    break;
                case 551:
                    printLine("You put your hand out in the dark and feel around.", 1.0f, READ_SPEED, true);
                    break;
                case 552:
                    printLine("Suddenly a sharp pain rips through your skin.", 0.75f, READ_SPEED, true);
                    break;
                case 553:
                    printLine("You pull it back and look to see what happened.", 1.0f, READ_SPEED, true);
                    break;
                case 554:
                    // Shows the stored keyCode, the same value the keypad at 108 accepts.
                    printLine("It looks like the numbers " + ZPlayerPrefs.GetString("keyCode") + " were carved into your ARM.", 0.15f, READ_SPEED, true);
                    // 87 leads to the dark input at 88; wasCarved lets observing the arm show the
                    // code again, and surpriseGone stops the surprise being offered.
                    currentLine = 87;
                    ZPlayerPrefs.SetInt("wasCarved", 1);
                    ZPlayerPrefs.SetInt("surpriseGone", 1);
                    break;
                case 555:
                    printLine("Taking it in your hands, the chest feels oddly light.", 0.75f, READ_SPEED, true);
                    break;
                case 556:
                    printLine("You can feel something moving around inside.", 0.15f, READ_SPEED, true);
                    break;
                case 557:
                    printLine("(CHEST added to your inventory)", 0.15f, READ_SPEED, true);
                    // tookChest is also set by the grab handler before this scene; setting it
                    // again keeps the flag present either way.
                    ZPlayerPrefs.SetInt("tookChest", 1);
                    currentLine = 91;
                    if (!inventory.Contains("chest"))
                    {
                        inventory.Add("chest");
                        SaveInventory();
                    }
                    break;
                case 558:
                    printLine("The lid creaks as you open it. It seems very old.", 1.0f, READ_SPEED, true);
                    break;
                case 559:
                    printLine("Inside is a small cloth DOLL, in a blue outfit.", 0.75f, READ_SPEED, true);
                    break;
                case 560:
                    printLine("It’s missing an eye.", 1.0f, READ_SPEED, true);
                    break;
                case 561:
                    // Without usedEyes there is no extra line, so 562 runs on the next frame with
                    // canChangeLine set.
                    if(ZPlayerPrefs.HasKey("usedEyes"))
                    {
                        printLine("If only you had more to give.", 0.25f, READ_SPEED, true);
                    }
                    else
                    {
                        canChangeLine = true;
                        currentLine++;
                    }
                    break;
                case 562:
                    printLine("(DOLL added to your inventory)", 0.015f, READ_SPEED, true);
                    // previousLine here is the input line itself (stored without the -1), so
                    // subtracting one returns the script to it; e.g. 92 stored, 91 set, 92
                    // follows.
                    currentLine = ZPlayerPrefs.GetInt("previousLine") - 1;
                    if (!inventory.Contains("doll"))
                        inventory.Add("doll");
                    // The chest is replaced by the doll in one save.
                    inventory.Remove("chest");
                    SaveInventory();
                    break;
                case 563:
                    if(ZPlayerPrefs.HasKey("usedBulb"))
                    {
                        printLine("You follow the chain to the ceiling. A bulb now sits in the socket.", 1.0f, READ_SPEED, true);
                    }
                    else
                    {
                        printLine("You follow the chain to the ceiling and see there’s no light bulb in the socket.", 1.0f, READ_SPEED, true);
                    }
                    // An open secret room leads to the reminder at 5588 and the room input at
                    // 5589; otherwise 95 leads to 96.
                    if(ZPlayerPrefs.GetInt("trapRoomOpen") == 1)
                    {
                        currentLine = 5588;
                    }
                    else
                    {
                        currentLine = 95;
                    }
                    break;
                case 564:
                    // No print, so the step runs on the next frame; 95 then picks the lantern
                    // flicker or the room description.
                    currentLine = 95;
                    break;
                case 565:
                    printLine("As you take the key into your hand and pull, it comes free.", 1.0f, READ_SPEED, true);
                    break;
                case 566:
                    printLine("(KEY has been added to your inventory)", 1.5f, READ_SPEED, true);
                    // Adds the key on this step; the text at 1067 and this add are separate from
                    // the key flags used elsewhere.
                    inventory.Add("key");
                    SaveInventory();
                    break;
                case 567:
                    printLine("A click sounds as the chain is pulled. The trapdoor swings shut.", 1.0f, READ_SPEED, true);
                    break;
                case 568:
                    // The trapdoor has shut, so the room goes dark whether or not the lantern was
                    // lit.
                    if(lanternOn)
                    {
                        printLine("Your lantern flickers off. It is now totally dark in the room.", 1.5f, READ_SPEED, true);
                    }
                    else
                    {
                        printLine("It is now totally dark in the room.", 1.5f, READ_SPEED, true);
                    }
                    break;
                case 569:
                    printLine("A soft noise fills the space from somewhere near the walls...", 1.5f, READ_SPEED, true);
                    break;
                case 570:
                    printLine("It sounds like nails tapping.", 2.0f, READ_SPEED, true);
                    break;
                case 571:
                    printLine("You suddenly feel hands all over you, rifling around. You try to push them away, but they’re strong.", 2.0f, READ_SPEED, true);
                    break;
                case 572:
                    printLine("The door swings back open, and the room is lit again.", 1.0f, READ_SPEED, true);
                    break;
                case 573:
                    printLine("There is nothing.", 1.0f, READ_SPEED, true);
                    break;
                case 574:
                    printLine("You check your pockets.", 1.0f, READ_SPEED, true);
                    break;
                case 575:
                    // beginsWithVowel picks "an" or "a" from the first letter of the stored animal
                    // name.
                    if (beginsWithVowel(ZPlayerPrefs.GetString("Player_Animal")))
                    {
                        printLine("You discover a hand drawn picture of an " + ZPlayerPrefs.GetString("Player_Animal") + ".", 1.0f, READ_SPEED, true);
                    }
                    else
                    {
                        printLine("You discover a hand drawn picture of a " + ZPlayerPrefs.GetString("Player_Animal") + ".", 1.0f, READ_SPEED, true);
                    }
                    break;
                case 576:
                    printLine("You like it.", 0.5f, READ_SPEED, true);
                    break;
                case 577:
                    printLine("(PICTURE added to inventory)", 0.15f, READ_SPEED, true);
                    // The picture in the inventory blocks this scene from running again when the
                    // chain is pulled.
                    inventory.Add("picture");
                    // 95 leads to 96, the cellar input.
                    currentLine = 95;
                    SaveInventory();
                    break;
                case 578:
                    printLine("The bulb squeaks as you screw it into the socket the CHAIN is attached to.", 1.0f, READ_SPEED, true);
                    break;
                case 579:
                    if (ZPlayerPrefs.GetInt("usedTeeth") == 1)
                    {
                        printLine("Some dust flakes off of it and gets into your toothless mouth.", 0.15f, READ_SPEED, true);
                    }
                    else
                    {
                        printLine("Some dust flakes off of it and gets into your mouth.", 0.15f, READ_SPEED, true);
                    }
                    break;
                case 580:
                    printLine("(BULB removed from your inventory)", 1.0f, READ_SPEED, true);
                    // The handler removed the bulb and set usedBulb before this scene began; 95
                    // leads to 96.
                    currentLine = 95;
                    break;
                case 581:
                    printLine("A click sounds as the chain is pulled. Light fills the room.", 1.25f, READ_SPEED, true);
                    break;
                case 582:
                    printLine("There are many faint scratches on the wall. They look like tallies.", 1.75f, READ_SPEED, true);
                    break;
                case 583:
                    // No print in this step, so the reveal at 5583 is set with canChangeLine and
                    // starts on the next frame.
                    currentLine = 5583;
                    canChangeLine = true;
                    break;
                case 584:
                    printLine("Approaching the seesaw, it doesn’t look like anyone’s used it for years.", 1.0f, READ_SPEED, true);
                    break;
                case 585:
                    printLine("You imagine a ghostly child sitting on the other side,", 0.25f, READ_SPEED, true);
                    break;
                case 586:
                    printLine("waiting countless days for someone to come play with them.", 1.25f, READ_SPEED, true);
                    break;
                case 587:
                    if(!ZPlayerPrefs.HasKey("usedEyes"))
                    {
                        printLine("You feel tears in the corners of your eyes.", 2.0f, READ_SPEED, true);
                    }
                    else
                    {
                        printLine("You feel tears in the corners of your eye sockets.", 2.0f, READ_SPEED, true);
                    }
                    break;
                case 588:
                    printLine("You take a seat on the seesaw.", 1.0f, READ_SPEED, true);
                    break;
                case 589:
                    // Once the shed is sealed the seesaw no longer moves; otherwise the click
                    // turns the shed light on.
                    if (ZPlayerPrefs.HasKey("hasShedKey") && ZPlayerPrefs.HasKey("grabbedPole") && ZPlayerPrefs.HasKey("tookChest"))
                    {
                        printLine("You try to push it down with all of your weight, but it's stuck in place.", 1.0f, READ_SPEED, true);
                    }
                    else
                    {
                        printLine("As it goes down with your weight, you hear a distant click.", 1.0f, READ_SPEED, true);
                    }
                    break;
                case 590:
                    if (ZPlayerPrefs.HasKey("hasShedKey") && ZPlayerPrefs.HasKey("grabbedPole") && ZPlayerPrefs.HasKey("tookChest"))
                        printLine("You get off the seesaw.", 1.0f, READ_SPEED, true);
                    else
                        printLine("A light illuminates from the shed.", 0.25f, READ_SPEED, true);
                    // shedLightOn is set in both branches, so the seesaw only plays this scene
                    // once.
                    ZPlayerPrefs.SetInt("shedLightOn", 1);
                    // 100 leads to the lonely-doll line and then the playground input; every
                    // playground scene ends here.
                    currentLine = 100;
                    break;
                case 591:
                    // With the doll placed both seats are taken, so 100 is set during the print
                    // and the swing ride is skipped.
                    if(!ZPlayerPrefs.HasKey("usedDoll"))
                        printLine("One seat is taken. You take the other one.", 1.0f, READ_SPEED, true);
                    else
                    {
                        printLine("You would, but both seats are taken.", 1.0f, READ_SPEED, true);
                        currentLine = 100;
                    }
                    break;
                case 592:
                    printLine("Chains screech as you begin swinging.", 1.25f, READ_SPEED, true);
                    break;
                case 593:
                    printLine("Just as you begin to get high you look to the doll and stop.", 1.5f, READ_SPEED, true);
                    break;
                case 594:
                    printLine("Its head is now turned towards you.", 2.0f, READ_SPEED, true);
                    break;
                case 595:
                    printLine("You get off the swing. It’s not fun anymore.", 0.15f, READ_SPEED, true);
                    currentLine = 100;
                    break;
                case 596:
                    printLine("You begin moving around the muck of the sandbox and try to make a castle.", 2.0f, READ_SPEED, true);
                    break;
                case 597:
                    printLine("You just get sad that it’s not as good as the house.", 1.5f, READ_SPEED, true);
                    // With a bulb already found the sandbox gives nothing more, and 100 leads back
                    // to the playground input.
                    if(ZPlayerPrefs.HasKey("tookBulb"))
                    {
                        currentLine = 100;
                    }
                    break;
                case 598:
                    printLine("As you dig, you feel something.", 1.0f, READ_SPEED, true);
                    break;
                case 599:
                    printLine("You pull it out and shake off the muck.", 1.0f, READ_SPEED, true);
                    break;
                case 600:
                    printLine("It’s a BULB. Who would play with this?", 0.25f, READ_SPEED, true);
                    break;
                case 601:
                    printLine("(BULB added to your inventory)", 0.0f, READ_SPEED, true);
                    currentLine = 100;
                    inventory.Add("bulb");
                    SaveInventory();
                    ZPlayerPrefs.SetInt("tookBulb", 1);
                    break;
                case 602:
                    printLine("You try, but as you tug, you realize the doll's hands are somehow stuck to the chains.", 1.5f, READ_SPEED, true);
                    break;
                case 603:
                    printLine("You leave it alone.", 0.0f, READ_SPEED, true);
                    currentLine = 100;
                    break;
                case 604:
                    printLine("Digging deep into the contents of the sandbox, you begin shoveling. ", 1.5f, READ_SPEED, true);
                    break;
                case 605:
                    if (!ZPlayerPrefs.HasKey("usedEyes"))
                    {
                        printLine("Eventually, something shiny catches your eye.", 1.5f, READ_SPEED, true);
                    }
                    else
                    {
                        printLine("Eventually, something shiny catches your eye sockets.", 1.5f, READ_SPEED, true);
                    }
                    break;
                case 606:
                    printLine("It’s a bulb!", 0.5f, READ_SPEED, true);
                    // The bulb is added on this step and tookBulb on the next; both steps always
                    // run in turn.
                    inventory.Add("bulb");
                    SaveInventory();
                    break;
                case 607:
                    printLine("(BULB added to inventory)", 0.0f, READ_SPEED, true);
                    ZPlayerPrefs.SetInt("tookBulb", 1);
                    currentLine = 100;
                    break;
                case 608:
                    printLine("You dig and dig and dig until the contents of the sandbox are almost empty.", 1.5f, READ_SPEED, true);
                    break;
                case 609:
                    printLine("After a while you get tired, and realize it's starting to feel like a grave.", 1.0f, READ_SPEED, true);
                    break;
                case 610:
                    printLine("You get out.", 0.15f, READ_SPEED, true);
                    currentLine = 100;
                    break;
                case 611:
                    printLine("You place your doll on the swing next to the other.", 1.0f, READ_SPEED, true);
                    inventory.Remove("doll");
                    SaveInventory();
                    break;
                case 612:
                    printLine("For a moment, nothing happens.", 2.0f, READ_SPEED, true);
                    break;
                case 613:
                    printLine("Then nothing happens.", 0.0f, READ_SPEED, true);
                    // usedDoll makes the next departure from the playground play the key scene at
                    // 614.
                    ZPlayerPrefs.SetInt("usedDoll", 1);
                    currentLine = 100;
                    break;
                case 614:
                    printLine("You begin to, but once your back is to the dolls", 0.5f, READ_SPEED, true);
                    break;
                case 615:
                    printLine("you feel something hit the back of your head.", 1.5f, READ_SPEED, true);
                    break;
                case 616:
                    printLine("You turn and see the doll’s chest has been ripped open, stuffing exposed.", 1.5f, READ_SPEED, true);
                    break;
                case 617:
                    printLine("On the ground behind you is a key.", 1.0f, READ_SPEED, true);
                    break;
                case 618:
                    printLine("Must be a thank you.", 0.5f, READ_SPEED, true);
                    break;
                case 619:
                    printLine("(KEY added to your inventory)", 0.15f, READ_SPEED, true);
                    inventory.Add("key");
                    SaveInventory();
                    ZPlayerPrefs.SetInt("hasPlaygroundKey", 1);
                    addKeyLocationAnalytic("Playground");
                    break;
                case 620:
                    printLine("As you leave the playground,", 0.25f, READ_SPEED, true);
                    break;
                case 621:
                    printLine("you hear the sound of swings creaking and children laughing behind you.", 2.0f, READ_SPEED, true);
                    break;
                case 622:
                    printLine("You smile.", 1.0f, READ_SPEED, true);
                    // Each target is one below the scene that 539 uses for the same destination
                    // (e.g. 76 here against 77 there), because "You smile." prints first and the
                    // step after it is one higher.
                    if (destination.Equals("front lawn"))
                        currentLine = 43;
                    else if (destination.Equals("pond"))
                        currentLine = 76;
                    else if (destination.Equals("shed"))
                        currentLine = 80;
                    else if (destination.Equals("playground"))
                        currentLine = 96;
                    else if (destination.Equals("house"))
                        currentLine = 71;
                    else if (destination.Equals("hidden"))
                        currentLine = 102;
                    break;
                case 623:
                    printLine("t\b h\b a\b t\b w\b a\b s\b f\b a\b s\b t\b\b\b\b\b\b\b\b\b\b\bFeeling so silly you didn’t see it before, you notice there’s a second lock!",
                        1.25f, 0.015f, true, true);
                    // First-lock path: 624 is set during the print, so 625 follows and 624 is
                    // skipped.
                    currentLine = 624;
                    break;
                case 624:
                    printLine("For sure.", 1.0f, READ_SPEED, true, true);
                    // Reached from 628 on the second-lock path; 628 is set so 629 follows. That
                    // path runs 627, 628, 624, 629.
                    currentLine = 628;
                    break;
                case 625:
                    printLine("Guess it’ll take just a little longer to get inside.", 0.75f, READ_SPEED, true, true);
                    break;
                case 626:
                    printLine("hehe.", 0.05f, READ_SPEED, true, true);
                    // lock1 is set and one key removed; the next key use moves on to the second
                    // lock.
                    ZPlayerPrefs.SetInt("lock1", 1);
                    inventory.Remove("key");
                    SaveInventory();
                    // 75 leads to 76, the porch input.
                    currentLine = 75;
                    break;
                case 627:
                    printLine("Whoops! haha! You didn’t see the chain that wraps around the door, which has a lock too.", 1.25f, READ_SPEED, true, true);
                    break;
                case 628:
                    printLine("You feel like this should be the last one.", 1.25f, READ_SPEED, true, true);
                    // Sends the second-lock path to 624 next, printing "For sure." before
                    // "Probably."
                    currentLine = 623;
                    break;
                case 629:
                    printLine("Probably.", 0.0f, READ_SPEED, true, true);
                    // lock2 is set and a second key removed.
                    ZPlayerPrefs.SetInt("lock2", 1);
                    inventory.Remove("key");
                    SaveInventory();
                    currentLine = 75;
                    break;
                case 630:
                    printLine("The door clicks.", 1.5f, READ_SPEED, true);
                    break;
                case 631:
                    printLine("It's unlocked.", 0.25f, READ_SPEED, true);
                    // lock3 lets the porch handlers open the door, which leads into the ending at
                    // 632.
                    ZPlayerPrefs.SetInt("lock3", 1);
                    currentLine = 75;
                    inventory.Remove("key");
                    SaveInventory();
                    break;
                case 632:
                    // Entering the house clears the terminal; clearScreen moves on to 633 by
                    // itself.
                    clearScreen();
                    mouseIcon.SetActive(false);
                    break;
                case 633:
                    // delay(3) moves on to 634 after three seconds.
                    delay(3);
                    break;
                case 634:
                    printLine("Everything is dark...", 2.5f, 0.1f, true);
                    break;
                case 635:
                    // Items are passed to the 2D inventory before it is locked and pause is
                    // locked.
                    transferItemsTo2D();
                    mouseIcon.SetActive(false);
                    ZPlayerPrefs.SetInt("Adventure_Checkpoint", currentLine);
                    isTrackingTime = false;
                    clearScreen();
                    // The 2D inventory and pause are locked here.
                    Player2DInventory.Inventory.locked = true;
                    PauseController_2D.LockPause();
                    break;
                case 636:
                    delay(6);
                    break;
                case 637:
                    // canChangeLine stays false after Spawn2D, so the script halts at this step
                    // until something sets it true again.
                    canChangeLine = false;
                    Spawn2D();
                    break;
                case 638:
                    printLine("Please come back " + ZPlayerPrefs.GetString("Player_Name") + ".", 2.5f, 0.1f, true, true);
                    break;
                case 639:
                    printLine("Promise you'll come b", 0.01f, 0.03f, true, true);
                    break;
                case 640:
                    // GameSection 2 is stored before the application quits.
                    ZPlayerPrefs.SetInt("GameSection", 2);
                    Terminal.canQuit = true;
                    Application.Quit();
                    break;
                case 700:
                    printLine("WAIT. How did you?", 1.5f, READ_SPEED, true, true);
                    break;
                case 701:
                    // Clears the jitter InitiateWellDiscovery set to 0.5.
                    Camera.main.GetComponent<Kino.AnalogGlitch>().scanLineJitter = 0.0f;
                    printLine("Actually nevermind! Haha I don't want to spoil anything.", 1.25f, READ_SPEED, true, true);
                    break;
                case 702:
                    printLine("Just pretend I didn't say anything.", 1.25f, READ_SPEED, true, true);
                    // lastLine was saved by checkInput before the jump to 700, so minus one makes
                    // the step after this print the input where the well was named.
                    currentLine = lastLine - 1;
                    break;
                case 960:
                    // The chain text follows the bulb state: no bulb, lit room, or bulb in place
                    // but room still closed.
                    if (!ZPlayerPrefs.HasKey("usedBulb"))
                        printLine("A pull CHAIN in the center of the room leads to an empty light socket.", 1.0f, READ_SPEED, true);
                    else if (ZPlayerPrefs.HasKey("trapRoomOpen"))
                        printLine("A pull CHAIN in the center of the room leads to a happily lit bulb.", 1.0f, READ_SPEED, true);
                    else
                        printLine("A pull CHAIN in the center of the room leads to a turned-off bulb.", 1.0f, READ_SPEED, true);
                    break;
                case 961:
                    // With the room closed the reminder prints and 962 follows; with it open 5585
                    // is set directly to describe the hidden room.
                    if (!ZPlayerPrefs.HasKey("trapRoomOpen"))
                    {
                        printLine("Reminder: Type LEAVE at any time to ascend back up the LADDER.", 0.5f, READ_SPEED, true);
                    }
                    else
                    {
                        currentLine = 5585;
                        canChangeLine = true;
                    }
                    break;
                case 962:
                    // No print, so the step is exact: 96 runs on the next frame and opens the
                    // cellar input.
                    currentLine = 96;
                    break;
                case 1066:
                    // The box text follows hiddenBoxUnlocked; 105 leads back to the input at 106.
                    if (!ZPlayerPrefs.HasKey("hiddenBoxUnlocked"))
                    {
                        printLine("The box is shaking.", 0.75f, READ_SPEED, true);
                    }
                    else
                    {
                        printLine("The box is no longer shaking.", 1.0f, READ_SPEED, true);
                    }
                    // Set during the print, so 106 follows and the reminder at 105 is not
                    // repeated.
                    currentLine = 105;
                    break;
                case 1067:
                    printLine("You try to take the small box with you, but it won't budge.", 1.25f, READ_SPEED, true);
                    currentLine = 105;
                    break;
                case 1068:
                    // A locked box only blocks; an unlocked one starts the blackout at 1069 to
                    // 1071.
                    if(!ZPlayerPrefs.HasKey("hiddenBoxUnlocked"))
                    {
                        printLine("You try prying it open, but there isn't a clear spot on it to begin prying from.", 1.75f, READ_SPEED, true);
                        currentLine = 105;
                    }
                    else
                    {
                        printLine("As soon as your hand touches the box you feel an overwhelming sense of pain.", 1.75f, READ_SPEED, true);
                    }
                    break;
                case 1069:
                    printLine("Everything goes black.", 1.5f, READ_SPEED, true);
                    break;
                case 1070:
                    // lookedAtMap becomes 2, which no longer equals 1, so Hidden Place drops out
                    // of the locations list and the move checks.
                    ZPlayerPrefs.SetInt("lookedAtMap", 2);
                    clearScreen();
                    // Unlocks collectable 17 through CollectableManager.
                    CollectableManager.manager.Unlock(17);
                    delay(2.75f);
                    break;
                case 1071:
                    // The player wakes on the lawn; 69 leads to the lawn description at 70.
                    printLine("You wake up back in the front lawn with no memory of what happened.", 1.75f, READ_SPEED, true);
                    // 69 leads to 70, the lawn description and then the lawn input.
                    currentLine = 69;
                    break;
                case 1072:
                    printLine("The KEYPAD is attached to the small box. Nothing special about it.", 1.75f, READ_SPEED, true);
                    currentLine = 69;
                    break;
                case 1073:
                    // Names the place stored in prevLocation when the trip began.
                    printLine("You float upwards and emerge back into the " + prevLocation + ".", 1.75f, READ_SPEED, true);
                    // Adventure_Checkpoint holds the last scene entered; minus one replays its
                    // arrival after this print, e.g. checkpoint 77 gives 76 and then the pond
                    // description at 77.
                    currentLine = ZPlayerPrefs.GetInt("Adventure_Checkpoint") - 1;
                    break;
                case 5486:
                    // Before the key is taken the case shows its contents and slots; afterwards it
                    // is described as empty and the slot line is skipped.
                    if(!ZPlayerPrefs.HasKey("trapdoorKey"))
                    {
                        if(ZPlayerPrefs.GetInt("usedEyes") == 1)
                        {
                            printLine("Something shiny catches your eye socket in the glass CASE.", 1.5f, READ_SPEED, true);
                        }
                        else
                        {
                            printLine("Something shiny catches your eye in the glass CASE.", 1.5f, READ_SPEED, true);
                        }
                    }
                    else
                    {
                        printLine("The glass CASE is now empty.", 1.5f, READ_SPEED, true);
                        // Set during the print, so 5587 follows and jumps to the reminder.
                        currentLine = 5586;
                    }
                    break;
                case 5487:
                    printLine("Two small, circular slots are engraved on the front of it.", 1.5f, READ_SPEED, true);
                    // 5586 leads to 5587, which jumps to 5588 for the reminder and then the room
                    // input at 5589.
                    currentLine = 5586;
                    break;
                case 5583:
                    // Player_Color sets the colour of the liquid and of the drawing.
                    printLine("A wall covered in a " + ZPlayerPrefs.GetString("Player_Color") + " liquid suddenly begins to slide open.", 1.75f, READ_SPEED, true);
                    break;
                case 5584:
                    printLine("After a few moments, a secret room reveals itself.", 1.0f, READ_SPEED, true);
                    break;
                case 5585:
                    printLine("You can clearly make out an old CABINET and a large pile of BONES.", 1.5f, READ_SPEED, true);
                    break;
                case 5586:
                    printLine("There also sits a strange DRAWING on a wall and a glass CASE.", 1.5f, READ_SPEED, true);
                    // Set during the print so the step after it is 5486, the glass case
                    // description.
                    currentLine = 5485;
                    break;
                case 5587:
                    // No print, so canChangeLine is set for 5588 to run on the next frame.
                    currentLine = 5588;
                    canChangeLine = true;
                    break;
                case 5588:
                    printLine("Reminder: Type LEAVE at any time to ascend back up the LADDER.", 0.5f, READ_SPEED, true);
                    break;
                case 5589:
                    objectsInScene = new string[] { "chain", "bulb", "ladder", "cabinet", "drawing,", "bones", "case", "ring", "key" };
                    getInput();
                    break;
                case 5590:
                    // Observing the case shows the slots before the key is taken, or reports it
                    // empty once two rings are in.
                    if (!ZPlayerPrefs.HasKey("trapdoorKey"))
                    {
                        printLine("Upon further investigation, you notice two ring-shaped slots on the front of it.", 1.5f, READ_SPEED, true);
                    }
                    else if (ZPlayerPrefs.GetInt("UsedRingCount") >= 2)
                    {
                        printLine("The case is now empty.", 1.0f, READ_SPEED, true);
                        currentLine = 5588;
                    }
                    break;
                case 5591:
                    if (!ZPlayerPrefs.HasKey("trapdoorKey"))
                        printLine("You also get a glimpse of a shiny KEY behind the glass.", 1.5f, READ_SPEED, true);
                    else
                        canChangeLine = true;
                    // 5588 is set in both cases; the no-print branch relies on canChangeLine to
                    // continue.
                    currentLine = 5588;
                    break;
                case 5592:
                    // Fewer than two rings leaves the glass shut; with two it is already open.
                    if (ZPlayerPrefs.GetInt("UsedRingCount") < 2)
                    {
                        printLine("You try breaking the glass with your fist, but this doesn't accomplish anything.", 1.5f, READ_SPEED, true);
                        currentLine = 5588;
                    }
                    else
                    {
                        // No print on this branch, so canChangeLine is set for 5593 to run next
                        // frame.
                        currentLine = 5593;
                        canChangeLine = true;
                    }
                    break;
                case 5593:
                    printLine("The glass CASE is already opened.", 1.5f, READ_SPEED, true);
                    currentLine = 5588;
                    break;
                case 5594:
                    // Taking the key needs two rings placed and the key not yet taken; the middle
                    // branch leads on to 5595 and 5596.
                    if (ZPlayerPrefs.GetInt("UsedRingCount") < 2)
                    {
                        printLine("You cannot get to the KEY. The glass CASE is still sealed shut.", 1.5f, READ_SPEED, true);
                        currentLine = 5588;
                    }
                    else if (!ZPlayerPrefs.HasKey("trapdoorKey"))
                    {
                        printLine("You take the KEY from the case.", 1.25f, READ_SPEED, true);
                    }
                    else
                    {
                        printLine("You already took the KEY.", 1.25f, READ_SPEED, true);
                        currentLine = 5588;
                    }
                    break;
                case 5595:
                    printLine("(KEY added to your inventory)", 1.25f, READ_SPEED, true);
                    break;
                case 5596:
                    // hasShedKey is one of the three flags that seal the shed; trapdoorKey marks
                    // the case key as taken.
                    ZPlayerPrefs.SetInt("hasShedKey", 1);
                    ZPlayerPrefs.SetInt("trapdoorKey", 1);
                    inventory.Add("key");
                    SaveInventory();
                    // No print in this step, so 5589 is set directly with canChangeLine.
                    currentLine = 5589;
                    canChangeLine = true;
                    break;
                case 5597:
                    printLine("After walking closer, you can now see that the DRAWING is painted on the wall in " + ZPlayerPrefs.GetString("Player_Color") + " goo.", 1.75f, READ_SPEED, true);
                    break;
                case 5598:
                    printLine("It looks like a depiction of a long, serpent-like creature bearing innumerable spikes.", 1.25f, READ_SPEED, true);
                    currentLine = 5588;
                    break;
                case 5599:
                    printLine("The DRAWING is painted on the wall.", 1.25f, READ_SPEED, true);
                    break;
                case 5600:
                    printLine("You cannot take it.", 1.0f, READ_SPEED, true);
                    currentLine = 5588;
                    break;
                case 5601:
                    printLine("You press your hand on the drawing in hopes of something to happen.", 1.5f, READ_SPEED, true);
                    break;
                case 5602:
                    // With the cabinet unlocked the riddle does not start again; otherwise 5603
                    // begins it.
                    if (ZPlayerPrefs.HasKey("CabinetUnlocked"))
                    {
                        printLine("The only thing this accomplishes is " + ZPlayerPrefs.GetString("Player_Color") + "-stained hands.", 1.5f, READ_SPEED, true);
                        currentLine = 5588;
                    }
                    else
                    {
                        printLine("After stepping back, you realize how pointless of an idea that was.", 1.5f, READ_SPEED, true);
                    }
                    break;
                case 5603:
                    // The bass loop runs for the whole riddle until -5590 stops it.
                    bassLoopSrc.Play();
                    printLine("Suddenly, your entire body is frozen.", 1.5f, READ_SPEED, true);
                    // -5604 is set during the print, so the riddle runs from -5603 upward to the
                    // prompt at -5596.
                    currentLine = -5604;
                    break;
                case 5605:
                    printLine("The bones are so old and brittle.", 1.0f, READ_SPEED, true);
                    break;
                case 5606:
                    printLine("Whoever this was must have died long ago. The cause of death was probably not fun at all.", 1.5f, READ_SPEED, true);
                    // Without the hand ring yet, -5607 is set so -5606 follows and points to
                    // something shiny.
                    if (ZPlayerPrefs.GetInt("TookHandRing") == 1)
                        currentLine = 5588;
                    else
                        currentLine = -5607;
                    break;
                case 5607:
                    printLine("You try and take some of the bones with you when a skeletal hand drops down on your fleshy hand.", 1.75f, READ_SPEED, true);
                    break;
                case 5608:
                    printLine("You don’t think it wants you to take its bones.", 1.0f, READ_SPEED, true);
                    break;
                case 5609:
                    // Without the hand ring, -5610 is set so -5609 and -5608 give it; with it,
                    // 5588 is set directly.
                    if (!ZPlayerPrefs.HasKey("TookHandRing"))
                    {
                        printLine("You notice an interesting looking RING on one of its fingers.", 1.5f, READ_SPEED, true);
                        // -5610 during the print leads to -5609 ("You take it.") and then -5608,
                        // which adds the ring.
                        currentLine = -5610;
                    }
                    else
                    {
                        currentLine = 5588;
                    }
                    break;
                case 5610:
                    printLine("You politely move aside a femur, skull, and pelvis in order to find a skeletal hand.", 1.5f, READ_SPEED, true);
                    break;
                case 5611:
                    // The handshake text changes once the ring is taken, and 5612 then ends the
                    // scene.
                    if (!ZPlayerPrefs.HasKey("TookHandRing"))
                        printLine("It shakes your hand like a familiar friend.", 1.5f, READ_SPEED, true);
                    else
                        printLine("It just sits there.", 1.5f, READ_SPEED, true);
                    break;
                case 5612:
                    if (!ZPlayerPrefs.HasKey("TookHandRing"))
                    {
                        printLine("You notice an interesting looking RING on one of its fingers.", 1.5f, READ_SPEED, true);
                    }
                    else
                    {
                        printLine("It must be mad at you.", 1.5f, READ_SPEED, true);
                        currentLine = 5588;
                    }
                    break;
                case 5613:
                    if (!ZPlayerPrefs.HasKey("TookHandRing"))
                    {
                        printLine("You take the RING off the skeletal hand.", 1.25f, READ_SPEED, true);
                    }
                    else
                    {
                        printLine("The skeletal hand has no more rings to take.", 1.25f, READ_SPEED, true);
                        currentLine = 5588;
                    }
                    break;
                case 5614:
                    printLine("(RING added to inventory)", 1.25f, READ_SPEED, true);
                    break;
                case 5615:
                    inventory.Add("ring");
                    SaveInventory();
                    ZPlayerPrefs.SetInt("TookHandRing", 1);
                    // No print in this step, so 5589 is set directly with canChangeLine.
                    currentLine = 5589;
                    canChangeLine = true;
                    break;
                case 5616:
                    printLine("You cannot take the old CABINET because you aren’t strong enough.", 1.55f, READ_SPEED, true);
                    break;
                case 5617:
                    printLine("Plus, where would you put it?.", 1.0f, READ_SPEED, true);
                    currentLine = 5588;
                    break;
                case 5618:
                    printLine("There are three drawers, two of which are completely broken and twisted.", 1.5f, READ_SPEED, true);
                    break;
                case 5619:
                    // The text follows CabinetUnlocked, which the riddle sets at -5590.
                    if (!ZPlayerPrefs.HasKey("CabinetUnlocked"))
                        printLine("The last one seems to be locked.", 1.25f, READ_SPEED, true);
                    else
                        printLine("The last one seems to be unlocked.", 1.25f, READ_SPEED, true);
                    currentLine = 5588;
                    break;
                case 5620:
                    // A locked cabinet blocks; an unlocked one gives its ring once, tracked by
                    // TookCabinetRing.
                    if (!ZPlayerPrefs.HasKey("CabinetUnlocked"))
                    {
                        printLine("You try opening all of the cabinet drawers, but they all seem to be damaged or locked.", 1.5f, READ_SPEED, true);
                        currentLine = 5588;
                    }
                    else if (!ZPlayerPrefs.HasKey("TookCabinetRing"))
                    {
                        printLine("You open the last functional drawer only to find a singular RING.", 1.0f, READ_SPEED, true);
                    }
                    else
                    {
                        printLine("You open the last functional drawer only to find nothing.", 1.0f, READ_SPEED, true);
                        currentLine = 5588;
                    }
                    break;
                case 5621:
                    printLine("You take it.", 0.75f, READ_SPEED, true);
                    break;
                case 5622:
                    inventory.Add("ring");
                    SaveInventory();
                    ZPlayerPrefs.SetInt("TookCabinetRing", 1);
                    printLine("(RING added to inventory)", 0.75f, READ_SPEED, true);
                    currentLine = 5588;
                    break;
                case 5623:
                    // UsedRingCount goes 0 to 1 to 2; GetInt returns 0 when the key is absent, so
                    // the first ring fills the first slot.
                    if (ZPlayerPrefs.GetInt("UsedRingCount") == 0)
                    {
                        ZPlayerPrefs.SetInt("UsedRingCount", 1);
                        printLine("You walk over to the glass CASE and place the RING into the first slot.", 0.75f, READ_SPEED, true);
                    }
                    else if (ZPlayerPrefs.GetInt("UsedRingCount") == 1)
                    {
                        ZPlayerPrefs.SetInt("UsedRingCount", 2);
                        printLine("You place the RING into the second slot.", 0.75f, READ_SPEED, true);
                    }
                    break;
                case 5624:
                    inventory.Remove("ring");
                    SaveInventory();
                    printLine("(RING removed from your inventory)", 0.75f, READ_SPEED, true);
                    // With fewer than two rings the room input returns; with two the step after
                    // this print is 5625, which opens the case.
                    if (ZPlayerPrefs.GetInt("UsedRingCount") < 2)
                        currentLine = 5588;
                    break;
                case 5625:
                    printLine("The ceiling of the glass CASE pops open, revealing the KEY inside.", 1.25f, READ_SPEED, true);
                    currentLine = 5588;
                    break;
                case -402:
                    // Resume path: reloads the saved inventory before clearing the screen.
                    if (ZPlayerPrefs.HasKey("Inventory"))
                    {
                        // RemoveEmptyEntries means an empty saved string loads no items; each name
                        // is appended to whatever the list already holds.
                        string[] savedItems = ZPlayerPrefs.GetString("Inventory").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                        foreach (string item in savedItems)
                        {
                            print("Added " + item);
                            inventory.Add(item);
                        }
                    }
                    clearScreen();
                    break;
                case -401:
                    delay(1.0f);
                    break;
                case -400:
                    printLine("Welcome back, " + ZPlayerPrefs.GetString("Player_Name") + "!", 1.0f, 0.02f, true, true);
                    break;
                case -399:
                    printLine("Ok, so here's where we left off...", 1.5f, 0.02f, true, true);
                    // Checkpoint minus one replays that scene's arrival after this print; e.g. a
                    // checkpoint of 45 gives 44, and the lawn step 45 follows.
                    currentLine = ZPlayerPrefs.GetInt("Adventure_Checkpoint") - 1;
                    break;
                case -4800:
                    printLine("You're a bit too far away to see what it could be.", 0.75f, READ_SPEED, true);
                    // 48 leads to 49, the input at the THING.
                    currentLine = 48;
                    break;
                case -111:
                    printLine("REMINDER: Type HELP at any time for a list of commands.", 0.5f, READ_SPEED, true);
                    // 100 leads to the playground input at 101 after the lonely-doll line.
                    currentLine = 100;
                    break;
                case -5603:
                    // The riddle runs from here through -5597 one line per print, then waits at
                    // -5596.
                    printLine("You are paralyzed with fear as the drawing seems to come to life and speak to you.", 2.5f, READ_SPEED, true);
                    break;
                case -5602:
                    printLine("\"If you want to leave with your life, answer my riddle.\"", 1.5f, READ_SPEED, true);
                    break;
                case -5601:
                    printLine("\"You can have me, but cannot hold me.", 1.25f, READ_SPEED, true);
                    break;
                case -5600:
                    printLine("Gain me and quickly lose me.", 1.25f, READ_SPEED, true);
                    break;
                case -5599:
                    printLine("If treated with care I can be great,", 1.25f, READ_SPEED, true);
                    break;
                case -5598:
                    printLine("And if betrayed, I will break.", 1.25f, READ_SPEED, true);
                    break;
                case -5597:
                    printLine("What am I?\"", 1.25f, 0.025f, true);
                    break;
                case -5596:
                    // The answer is read at the top of checkInput, before any other parsing.
                    getInput();
                    break;
                case -5595:
                    printLine("I'll give you a hint!", 1.25f, 0.02f, true, true);
                    break;
                case -5594:
                    printLine("It's something I hope we can always have during our friendship!", 1.25f, 0.02f, true, true);
                    // Hints set -5597 during the print, so the step after it is -5596 and the
                    // riddle waits for input again.
                    currentLine = -5597;
                    break;
                case -5593:
                    printLine("It starts with a 't' and has 'us' in it!", 1.25f, 0.02f, true, true);
                    currentLine = -5597;
                    break;
                case -5592:
                    printLine("Still having trouble?", 1.25f, 0.02f, true, true);
                    break;
                case -5591:
                    printLine("All you have to do is TRUST me haha!", 1.25f, 0.02f, true, true);
                    currentLine = -5597;
                    break;
                case -5590:
                    // The bass loop started at 5603 stops once the riddle is solved.
                    bassLoopSrc.Stop();
                    printLine("An audible click is heard on the old CABINET.", 1.25f, 0.025f, true);
                    // CabinetUnlocked opens the third drawer and stops the drawing from starting
                    // the riddle again.
                    ZPlayerPrefs.SetInt("CabinetUnlocked", 1);
                    break;
                case -5589:
                    printLine("You are no longer frozen.", 1.25f, 0.025f, true);
                    // 5588 leads to the room input at 5589.
                    currentLine = 5588;
                    break;
                case -5588:
                    printLine("\"Incorrect. Guess again.\"", 0.5f, READ_SPEED, true);
                    // The count picks the next step: 2 sets -5596 so -5595 and -5594 give the
                    // first hint; 3 sets -5594 so -5593 gives the second; 4 sets -5593 so -5592
                    // and -5591 give the third; other counts set -5597 so the prompt returns.
                    riddleGuessCount++;
                    if (riddleGuessCount == 2)
                        currentLine = -5596;
                    else if (riddleGuessCount == 3)
                        currentLine = -5594;
                    else if (riddleGuessCount == 4)
                        currentLine = -5593;
                    else
                        currentLine = -5597;
                    break;
                case -5606:
                    printLine("You notice something shiny in the pile of BONES.", 1.0f, READ_SPEED, true);
                    currentLine = 5588;
                    break;
                case -5609:
                    printLine("You take it.", 1.25f, READ_SPEED, true);
                    break;
                case -5608:
                    inventory.Add("ring");
                    SaveInventory();
                    ZPlayerPrefs.SetInt("TookHandRing", 1);
                    printLine("(RING added to inventory)", 0.75f, READ_SPEED, true);
                    currentLine = 5588;
                    break;
                case -665:
                    // Reached after a farewell print from Update, since Update sets -666 while it
                    // prints.
                    QuitGame();
                    break;
                // Idle step: Update sets it during the farewell so that -665 follows.
                case -666:
                    break;
                default:
                
                    break;
            }
        }

        // Fades the jitter by 4.25 per second: from 0.5 it reaches zero in about 0.12 seconds,
        // then it is clamped to exactly zero and the flag cleared.
        if (wellDiscovery && Camera.main.GetComponent<Kino.AnalogGlitch>().scanLineJitter > 0.0f)
        {
            Camera.main.GetComponent<Kino.AnalogGlitch>().scanLineJitter -= Time.deltaTime * 4.25f;
            if (Camera.main.GetComponent<Kino.AnalogGlitch>().scanLineJitter <= 0.0f)
            {
                wellDiscovery = false;
                Camera.main.GetComponent<Kino.AnalogGlitch>().scanLineJitter = 0.0f;
            }
        }
    }

    /// <summary>
    /// Fills the first of three slots not yet set, so the order in which keys were found is kept; a
    /// fourth call records nothing.
    /// </summary>
    private void addKeyLocationAnalytic(string location)
    {
        if (!ZPlayerPrefs.HasKey("firstKeyLocation"))
            ZPlayerPrefs.SetString("firstKeyLocation", location);
        else if (!ZPlayerPrefs.HasKey("secondKeyLocation"))
            ZPlayerPrefs.SetString("secondKeyLocation", location);
        else if (!ZPlayerPrefs.HasKey("thirdKeyLocation"))
            ZPlayerPrefs.SetString("thirdKeyLocation", location);
    }

    /// <summary>
    /// Joins the inventory with commas, e.g. lantern and shovel become "lantern,shovel"; an empty
    /// inventory saves an empty string, which loads back as no items.
    /// </summary>
    private void SaveInventory()
    {
        string savedItems = string.Empty;
        for (int i = 0; i < inventory.Count; i++)
        {
            savedItems += inventory[i];
            // No comma after the last item, so reloading with RemoveEmptyEntries gives exactly the
            // saved names.
            if (i != inventory.Count - 1)
                savedItems += ",";
        }

        // Item names must not contain commas, since the load at -402 splits on them.
        ZPlayerPrefs.SetString("Inventory", savedItems);
    }

    /// <summary>
    /// Saves the inventory before quitting so the resume at -402 finds it.
    /// </summary>
    public void QuitGame()
    {
        SaveInventory();
        Terminal.canQuit = true;
        Application.Quit();
    }

    /// <summary>
    /// Switches to the 2D section: enables the void, places the player at a fixed local position,
    /// centres the camera on it and plays the spawn sound.
    /// </summary>
    private void Spawn2D()
    {
        theVoid.SetActive(true);
        // A local position, so the spot is relative to the player's parent.
        playerObject.transform.localPosition = new Vector3(2.39f, -11.7f, 15);
        playerObject.SetActive(true);
        // Keeps the camera's own z so only x and y move to the player.
        Camera.main.transform.position = new Vector3(playerObject.transform.position.x, playerObject.transform.position.y, Camera.main.transform.position.z);
        Camera.main.GetComponent<Camera2D>().enabled = true;
        // The 2D camera starts with x locked and follow off.
        Camera.main.GetComponent<Camera2D>().xLocked = true;
        Camera.main.GetComponent<Camera2D>().activateFollow = false;
        GetComponent<AudioSource>().PlayOneShot(playerSpawnSound);
    }

    /// <summary>
    /// Called every frame from a delay step: the first call loads time, later calls count it down
    /// by Time.deltaTime, and once it drops below zero the step advances and the flag clears for
    /// the next delay; e.g. 0.75 seconds at 60 fps takes about 46 frames.
    /// </summary>
    private void delay(float time)
    {
        canChangeLine = true;
        // Only the first call of a delay sets the duration; repeated calls keep counting down the
        // same value.
        if (!isDelaying)
        {
            delayTime = time;
        }
        isDelaying = true;

        // The test is >= 0, so the step advances only on the call after the countdown goes
        // negative.
        if (delayTime >= 0.0f)
        {
            delayTime -= Time.deltaTime;
        }
        else
        {
            // canChangeLine stays true, so the following step runs on the next frame.
            currentLine++;
            isDelaying = false;
        }

    }

    /// <summary>
    /// Starts the well scene: jitter 0.5, DiscoveredWell so it happens once per save, and step 700
    /// with canChangeLine so it runs on the next frame.
    /// </summary>
    private void InitiateWellDiscovery()
    {
        // The AnalogGlitch effect starts at 0.5; step 701 later clears it.
        Camera.main.GetComponent<Kino.AnalogGlitch>().scanLineJitter = 0.5f;
        // DiscoveredWell stops checkInput from starting this scene again.
        ZPlayerPrefs.SetInt("DiscoveredWell", 1);
        // No print, so the exact step 700 is set.
        currentLine = 700;

        canChangeLine = true;
    }

    /// <summary>
    /// Handles one submitted line: quit flag, riddle answer, cleanup and parsing, commands for held
    /// items, general commands, the handler for the current step, the fallback reply, and last the
    /// hand countdown.
    /// </summary>
    public void checkInput(string input)
    {
        // Checked on the raw text so quit works on any step; Update prints the farewell.
        if (input.ToLower().Trim().Equals("quit"))
            isQuitting = true;

        // The riddle bypasses parsing: the answer is correct if any whitespace-split word of the
        // lowercased text is "trust". Returning early also skips the hand countdown.
        if(currentLine == -5596)
        {
            if(input.ToLower().Split().Contains("trust"))
            {
                currentLine = -5590;
                canChangeLine = true;
            }
            else
            {
                currentLine = -5588;
                canChangeLine = true;
            }
            // Return keeps the riddle answer away from every other handler.
            return;
        }

        // Everything below compares lowercase text.
        input = input.ToLower();

        // Punctuation is removed on every step but 102, so "look at the box!" parses as "look at
        // the box".
        if (currentLine != 102)
        {
            foreach (string p in punctuations)
                input = input.Replace(p, string.Empty);            
        }

        // Fills action, actionType and subject for every check below.
        checkAction(input);

        // "well" as a subject starts its scene only the first time; InitiateWellDiscovery sets
        // DiscoveredWell, so later mentions fall through.
        if (subject.ToLower() == "well" && !ZPlayerPrefs.HasKey("DiscoveredWell"))
        {
            // lastLine stores the input step so 702 can return there.
            lastLine = currentLine;
            InitiateWellDiscovery();
            return;
        }

        // Needs at least two words so Split()[1] exists; only works while the hand is held.
        if((inventory.Contains("hand") && input.Split().Length > 1 && input.Split()[0].ToLower() == "eat" && input.Split()[1].ToLower() == "hand"))
        {
            printLine("No. You cannot eat the hand.", 0.0f, READ_SPEED, true);
            // Stepping back after the print returns the same prompt.
            currentLine--;
        }

        // Use commands for held items are checked before the current step's handler, so they work
        // anywhere.
        if (actionType.Equals("use"))
        {
            // Using the hand gives it away while turns remain; once handTurns is 0 or less it
            // refuses.
            if(inventory.Contains("hand") && subject.Equals("hand"))
            {
                // handTurns is 6 from Start the first time; afterwards it holds whatever the
                // countdown left.
                if (ZPlayerPrefs.GetInt("handTurns") > 0)
                {
                    // Stored as currentLine - 1 because 541 restores it unchanged and the step
                    // after its print lands back on this input.
                    ZPlayerPrefs.SetInt("previousLine", currentLine - 1);
                    currentLine = 540;
                    canChangeLine = true;
                }
                else
                {
                    // The hand stays in the inventory, and the step back returns the same prompt.
                    printLine("It won't let go of you.", 0.0f, READ_SPEED, true);
                    currentLine--;
                }
            }
            // Both use and observe on the map jump to 546 and set lookedAtMap.
            if (inventory.Contains("map") && subject.Equals("map"))
            {
                // Stored minus one, the same offset as the hand.
                ZPlayerPrefs.SetInt("previousLine", currentLine - 1);
                currentLine = 546;
                ZPlayerPrefs.SetInt("lookedAtMap", 1);
                canChangeLine = true;
            }
        }
        // && binds tighter than ||, so this means "open" and "chest" both typed with a chest held,
        // or a use action on a held chest. previousLine is stored unchanged because 562 subtracts
        // one.
        if (input.Contains("open") && inventory.Contains("chest") && input.Contains("chest") || (actionType.Equals("use") && inventory.Contains("chest") && subject.Equals("chest")))
        {
            // The input line itself is stored, not minus one, since 562 does the subtraction.
            ZPlayerPrefs.SetInt("previousLine", currentLine);
            currentLine = 558;
            canChangeLine = true;
        }

        else if (actionType.Equals("observe")) //observing
        {
            // Observing a held item prints a description and steps back to the same prompt; these
            // checks apply on every step.
            if (inventory.Contains("map") && subject.Equals("map"))
            {
                ZPlayerPrefs.SetInt("previousLine", currentLine - 1);
                currentLine = 546;
                ZPlayerPrefs.SetInt("lookedAtMap", 1);
                canChangeLine = true;
            }
            else if (inventory.Contains("lantern") && subject.Equals("lantern"))
            {
                // Reports the in-memory lantern state, which is off after a resume or after
                // leaving the shed.
                if (lanternOn)
                    printLine("It is lit.", 0.0f, READ_SPEED, true);
                else
                    printLine("It is not lit.", 0.0f, READ_SPEED, true);
                currentLine--;
            }
            else if(inventory.Contains("shovel") && subject.Equals("shovel"))
            {
                if (!ZPlayerPrefs.HasKey("usedShovel"))
                    printLine("It’s in good condition.", 0.0f, READ_SPEED, true);
                else
                    printLine("It smells like mud.", 0.0f, READ_SPEED, true);
                currentLine--;
            }
            else if(inventory.Contains("hand") && subject.Equals("hand"))
            {
                if(ZPlayerPrefs.GetInt("handTurns") > 0)
                {
                    printLine("It is eagerly twitching.", 0.0f, READ_SPEED, true);
                }
                else
                {
                    printLine("It calmly holds onto you.", 0.0f, READ_SPEED, true);
                }
                currentLine--;
            }
            else if((inventory.Contains("fishing pole") && subject.Equals("fishing")) || (inventory.Contains("fishing pole") && subject.Equals("pole")))
            {
                printLine("It's an old fishing pole.", 0.0f, READ_SPEED, true);
                currentLine--;
            }
            else if(inventory.Contains("doll") && subject.Equals("doll"))
            {
                printLine("It's wearing a pretty blue dress.", 0.0f, READ_SPEED, true);
                currentLine--;
            }
            else if(inventory.Contains("key") && subject.Equals("key"))
            {
                printLine("It's a simple key.", 0.0f, READ_SPEED, true);
                currentLine--;
            }
            else if((inventory.Contains("bulb") && subject.Equals("bulb")) || (inventory.Contains("bulb") && subject.Equals("light")))
            {
                printLine("It's got some sand on it, but it should still work.", 0.0f, READ_SPEED, true);
                currentLine--;
            }
            else if(inventory.Contains("chest") && subject.Equals("chest"))
            {
                printLine("There doesn’t seem to be a lock. It’s not very big either.", 0.0f, READ_SPEED, true);
                currentLine--;
            }
            else if(inventory.Contains("picture") && subject.Equals("picture"))
            {
                // beginsWithVowel chooses the article for the animal name.
                if (beginsWithVowel(ZPlayerPrefs.GetString("Player_Animal")))
                {
                    printLine("It's a picture of an " + ZPlayerPrefs.GetString("Player_Animal") + ". You happily notice the name " + FirstCharToUpper(ZPlayerPrefs.GetString("Animal_Name")) + " scribbled on the back.", 0.0f, READ_SPEED, true);
                }
                else
                {
                    printLine("It's a picture of a " + ZPlayerPrefs.GetString("Player_Animal") + ". You happily notice the name " + FirstCharToUpper(ZPlayerPrefs.GetString("Animal_Name")) + " scribbled on the back.", 0.0f, READ_SPEED, true);
                }
                currentLine--;
            }
            else if(subject.Equals("arm"))
            {
                if(ZPlayerPrefs.HasKey("wasCarved"))
                {
                    printLine("You can still make out the numbers " + ZPlayerPrefs.GetString("keyCode") + " etched into your skin.", 0.0f, READ_SPEED, true);
                }
                else
                {
                    printLine("There is nothing to look at.", 0.0f, READ_SPEED, true);
                }
                currentLine--;
            }
        }
        else if(actionType.Equals("move") && subject.ToLower() == "hidden")
        {
            // Only lookedAtMap equal to 1 allows the trip, and 2 after the blackout no longer
            // does. prevLocation records where 1073 will say the player returns to, and 102 is set
            // with canChangeLine since nothing prints.
            if (ZPlayerPrefs.GetInt("lookedAtMap") == 1)
            {
                // The location at this moment is what 1073 later names.
                prevLocation = currentLocation;
                currentLine = 102;
                canChangeLine = true;
                // Returning skips the rest, including the hand countdown.
                return;
            }
                
        }

        // Runs only if nothing above printed or jumped; the general commands are tried first, then
        // the handler for the current step.
        if (!canChangeLine && !isPrinting)
        {
            // The earlier quit check already set the flag; this branch keeps quit from reaching
            // the step handlers.
            if (input.ToLower().Trim().Equals("quit"))
            {
                isQuitting = true;
            }
            else if (input.ToLower().Contains("help"))
            {
                // Prints the command list and steps back so the same prompt returns.
                printLine("BASIC COMMANDS", 0.0f, READ_SPEED, false);
                printLine("[Inventory] - Enter 'inventory' to view all of your current items.", 0.0f, READ_SPEED, false);
                printLine("[Go] - Enter actions similar to 'go' followed by a location to move somewhere.", 0.0f, READ_SPEED, false);
                printLine("[Use] - Enter 'use' followed by a subject to use it.", 0.0f, READ_SPEED, false);
                printLine("[Take] - Enter actions similar to 'take' followed by an item to take something.", 0.0f, READ_SPEED, false);
                printLine("[Look] - Enter actions similar to 'look at' followed by a subject to examine something.", 0.0f, READ_SPEED, true);
                printLine("[Locations] Enter 'locations' to print out a list of locations you can go.", 0.0f, READ_SPEED, false);
                printLine("Note: Hold SPACE to read faster.", 0.0f, READ_SPEED, false);
                currentLine--;
            }
            else if (input.ToLower().Contains("locations"))
            {
                // Lists placesInScene, first letter capitalised, plus Hidden Place while
                // lookedAtMap is 1.
                if(placesInScene.Length == 0)
                {
                    printLine("You can't see anywhere to go.", 0.0f, READ_SPEED, true);
                }
                else
                {
                    printLine("You can see...", 0.0f, READ_SPEED, true);
                    List<string> locationsToPrint = new List<string>();
                    foreach (string s in placesInScene)
                        locationsToPrint.Add(s);

                    // lookedAtMap 2 (after the blackout) hides it again.
                    if (ZPlayerPrefs.GetInt("lookedAtMap") == 1)
                        locationsToPrint.Add("Hidden Place");

                    foreach (string s in locationsToPrint)
                    {
                        printLine(FirstCharToUpper(s), 0.0f, READ_SPEED);
                    }
                }
                currentLine--;
            }
            else if(input.ToLower().Contains("where am i"))
            {
                // currentLocation stays "none" until a lawn-area handler sets it.
                if (currentLocation.Equals("none"))
                    printLine("You don't know where you are.", 0.0f, READ_SPEED, true);
                else
                    printLine("You are at the " + currentLocation + ".", 0.0f, READ_SPEED, true);
                currentLine--;
            }
            else if (input.Contains("inventory"))
            {
                // Lists items in inventory order; only the last print passes true as its last-line
                // flag.
                if (inventory.Count > 0)
                {
                    printLine("In your inventory you have...", 0.0f, READ_SPEED, false);
                    for (int i = 0; i < inventory.Count; i++)
                    {
                        if (i == inventory.Count - 1)
                            printLine(inventory.ElementAt(i), 0.0f, READ_SPEED, true);
                        else
                            printLine(inventory.ElementAt(i), 0.0f, READ_SPEED, false);
                    }
                }
                else
                    printLine("You have nothing in your inventory.", 0.0f, READ_SPEED, true);

                currentLine--;
            }
            //LINE 4
            else if (currentLine == 4)
            {
                // Step 4 takes only the exact word start to move on.
                if (input.Equals("start"))
                    currentLine++;
            }

            //LINE 11
            else if (currentLine == 11)
            {
                // Fork: left goes to 12, right to 46, and both set canChangeLine since nothing
                // prints.
                if (actionType.Equals("move"))
                {
                    if (subject.Equals("back"))
                    {
                        // Setting 10 during the print leads back to 11, the same fork input.
                        printLine("y o u c a n t", 0.0f, 0.05f, true);
                        currentLine = 10;
                    }
                    else if (subject.Equals("left"))
                    {
                        currentLine++;
                        canChangeLine = true;
                    }
                    else if (subject.Equals("right"))
                    {
                        currentLine = 46;
                        canChangeLine = true;
                    }
                }
                else if (actionType.Equals("observe"))
                {
                    // Looking down either road only prints and returns to the fork.
                    if (subject.Equals("left") || subject.Equals("right"))
                    {
                        printLine("It's too dark to see anything.", 0.0f, 0.05f, true);
                        currentLine = 10;
                    }
                }

            }

            //LINE 16
            else if (currentLine == 16)
            {
                // Taking the lantern adds it at once, then 500 and 501 narrate and move on to the
                // tunnel wall.
                if (actionType.Equals("grab"))
                {
                    if (subject.Equals("lantern") && !inventory.Contains("lantern"))
                    {
                        currentLine = 500;
                        canChangeLine = true;
                        // Added and saved before the narration runs.
                        inventory.Add("lantern");
                        SaveInventory();
                        // The object list is emptied, so later look or take at the lantern here
                        // hit the fallback replies.
                        objectsInScene = new string[0];
                    }
                }
                else if (actionType.Equals("observe"))
                {
                    // Before the lantern is taken, looking at it runs 502 and 503, which return to
                    // this input.
                    if (subject.Equals("lantern") && !inventory.Contains("lantern"))
                    {
                        currentLine = 502;
                        canChangeLine = true;
                    }
                    else if (subject.Equals("tree"))
                    {
                        printLine("It's just a tree.", 0.0f, READ_SPEED, true);
                        currentLine--;
                    }
                }
            }

            //LINE 19
            else if (currentLine == 19)
            {
                // Replaces the object list on every input at this step.
                objectsInScene = new string[] { "tunnel" };

                if (actionType.Equals("observe"))
                {
                    if (subject.Equals("left"))
                    {
                        currentLine = 504;
                        canChangeLine = true;
                    }
                    else if (subject.Equals("right"))
                    {
                        currentLine = 506;
                        canChangeLine = true;
                    }
                }
                else if (actionType.Equals("move"))
                {
                    if (subject.Equals("left"))
                    {
                        // After one trip into the left tunnel, hasEnteredTunnel makes it refuse.
                        if (!ZPlayerPrefs.HasKey("hasEnteredTunnel"))
                        {
                            currentLine++;
                            canChangeLine = true;
                        }
                        else
                        {
                            printLine("You don't want to go back down that tunnel.", 0.0f, READ_SPEED, true);
                            currentLine--;
                        }
                    }
                    else if (subject.Equals("right"))
                    {
                        // The right tunnel goes straight to the house lawn at 43, no lantern
                        // needed.
                        currentLine = 43;
                        canChangeLine = true;
                    }
                }
            }

            //LINE 24
            else if (currentLine == 24)
            {
                // Choices are read in this order: leave, move, no or continue, yes, use, observe.
                // Since the prompt asks whether to go back, a yes goes back and a no goes on.
                if (input.ToLower().Contains("leave"))
                {
                    printLine("You leave the left tunnel and feel relieved.", 0.5f, READ_SPEED, true);
                    // 16 leads to 17, the tunnel wall checkpoint, which also mutes the tunnel
                    // sound and clears the glitch.
                    currentLine = 16;
                }
                else if (actionType.Equals("move"))
                {
                    if (subject.Equals("straight") || subject.Equals("forward"))
                    {
                        // Without a lit lantern, 508 and 509 refuse and return to the question
                        // through 22.
                        if (!lanternOn)
                        {
                            currentLine = 508;
                            canChangeLine = true;
                        }
                        else
                        {
                            canChangeLine = true;
                            currentLine++;
                        }
                    }
                    else if (subject.Equals("back"))
                    {
                        printLine("You leave the left tunnel and feel relieved.", 0.5f, READ_SPEED, true);
                        currentLine = 16;
                    }
                }
                else if (inputContains(input, noResponses) || input.Contains("continue"))
                {
                    // A no or "continue" means going on, with the same lantern gate as moving
                    // forward.
                    if (!lanternOn)
                    {
                        currentLine = 508;
                        canChangeLine = true;
                    }
                    else
                    {
                        canChangeLine = true;
                        currentLine++;
                    }
                }
                else if (inputContains(input, yesResponses))
                {
                    printLine("You leave the left tunnel and feel relieved.", 0.5f, READ_SPEED, true);
                    currentLine = 16;
                }
                else if (actionType.Equals("use"))
                {
                    // Lighting the lantern is only possible here, on the first question.
                    if (subject.Equals("lantern") && inventory.Contains("lantern"))
                    {
                        if (!lanternOn)
                        {
                            currentLine = 510;
                            canChangeLine = true;
                            // lanternOn is set before the scene at 510 prints, so the gate lets
                            // the player go on afterwards.
                            lanternOn = true;
                        }
                        else
                        {
                            printLine("It's best you leave it on.", 0.0f, READ_SPEED, true);
                            currentLine--;
                        }
                    }
                }
                else if(actionType.Equals("observe"))
                {
                    if(subject.Equals("wall") || subject.Equals("walls"))
                    {
                        if (lanternOn)
                            printLine("The walls still look wet.", 0.0f, READ_SPEED, true);
                        currentLine--;
                    }
                }
            }

            //LINE 29
            else if (currentLine == 29)
            {
                // Same choices as at 24 but with no lantern gate; going on leads to 30.
                if (input.ToLower().Contains("leave"))
                {
                    printLine("You leave the left tunnel and feel relieved.", 0.5f, READ_SPEED, true);
                    currentLine = 16;
                }
                else if (actionType.Equals("move"))
                {
                    if (subject.Equals("straight") || subject.Equals("forward"))
                    {
                        canChangeLine = true;
                        currentLine++;
                    }
                    else if (subject.Equals("back"))
                    {
                        printLine("You leave the left tunnel and feel relieved.", 0.5f, READ_SPEED, true);
                        currentLine = 16;
                    }
                }
                else if (inputContains(input, noResponses) || input.Contains("continue"))
                {
                    canChangeLine = true;
                    currentLine++;
                }
                else if (inputContains(input, yesResponses))
                {
                    printLine("You leave the left tunnel and feel relieved.", 0.5f, READ_SPEED, true);
                    currentLine = 16;
                }
                else if (actionType.Equals("use"))
                {
                    if (subject.Equals("lantern") && inventory.Contains("lantern"))
                    {
                        printLine("It's best you leave it on.", 0.0f, READ_SPEED, true);
                        currentLine--;
                    }
                }
                else if (actionType.Equals("observe"))
                {
                    if (subject.Equals("wall") || subject.Equals("walls"))
                    {
                        if (lanternOn)
                            printLine("The walls still look wet.", 0.0f, READ_SPEED, true);
                        currentLine--;
                    }
                    else if(subject.Equals("lantern") && inventory.Contains("lantern"))
                    {
                        if (lanternOn)
                            printLine("It is lit.", 0.0f, READ_SPEED, true);
                        else
                            printLine("It is not lit.", 0.0f, READ_SPEED, true);
                        currentLine--;
                    }
                }
            }

            //LINE 34
            else if (currentLine == 34)
            {
                // Same choices as at 29; going on leads to 35 and the lantern going out.
                if (input.ToLower().Contains("leave"))
                {
                    printLine("You leave the left tunnel and feel relieved.", 0.5f, READ_SPEED, true);
                    currentLine = 16;
                }
                else if (actionType.Equals("move"))
                {
                    if (subject.Equals("straight") || subject.Equals("forward"))
                    {
                        canChangeLine = true;
                        currentLine++;
                    }
                    else if (subject.Equals("back"))
                    {
                        printLine("You leave the left tunnel and feel relieved.", 0.5f, READ_SPEED, true);
                        currentLine = 16;
                    }
                }
                else if (inputContains(input, noResponses) || input.Contains("continue"))
                {
                    canChangeLine = true;
                    currentLine++;
                }
                else if (inputContains(input, yesResponses))
                {
                    printLine("You leave the left tunnel and feel relieved.", 0.5f, READ_SPEED, true);
                    currentLine = 16;
                }
                else if (actionType.Equals("use"))
                {
                    if (subject.Equals("lantern") && inventory.Contains("lantern"))
                    {
                        printLine("It's best you leave it on.", 0.0f, READ_SPEED, true);
                        currentLine--;
                    }
                }
                else if (actionType.Equals("observe"))
                {
                    if (subject.Equals("wall") || subject.Equals("walls"))
                    {
                        if (lanternOn)
                            printLine("The walls still look wet.", 0.0f, READ_SPEED, true);
                        currentLine--;
                    }
                    else if (subject.Equals("lantern") && inventory.Contains("lantern"))
                    {
                        if (lanternOn)
                            printLine("It is lit.", 0.0f, READ_SPEED, true);
                        else
                            printLine("It is not lit.", 0.0f, READ_SPEED, true);
                        currentLine--;
                    }
                }
            }

            //LINE 49
            else if (currentLine == 49)
            {
                // Moving forward, straight, closer or to the thing all lead to 50, the shovel
                // reveal.
                if (actionType.Equals("move"))
                {
                    if (subject.Equals("forward") || subject.Equals("straight") || subject.Equals("thing") || subject.Equals("closer"))
                    {
                        currentLine++;
                        canChangeLine = true;
                    }
                }
                else if (actionType.Equals("grab"))
                {
                    if (subject.Equals("thing"))
                    {
                        printLine("You are too far from it. Try moving closer.", 0.0f, READ_SPEED, true);
                        currentLine--;
                    }
                }
                else if (actionType.Equals("observe"))
                {
                    if (subject.Equals("thing"))
                    {
                        currentLine = 513;
                        canChangeLine = true;
                    }
                }
                
            }

            //LINE 53
            else if (currentLine == 53)
            {
                // Moving forward skips the shovel; taking it also moves on via 516.
                if (actionType.Equals("move"))
                {
                    if (subject.Equals("forward") || subject.Equals("straight"))
                    {
                        currentLine++;
                        canChangeLine = true;
                    }
                }
                else if (actionType.Equals("grab"))
                {
                    if (subject.Equals("shovel") && !inventory.Contains("shovel"))
                    {
                        currentLine = 515;
                        canChangeLine = true;
                        inventory.Add("shovel");
                        // Added and saved before 515 and 516 narrate the pull.
                        SaveInventory();
                    }
                }
                else if (actionType.Equals("observe"))
                {
                    if (subject.Equals("shovel"))
                    {
                        printLine("It’s in good condition.", 0.0f, READ_SPEED, true);
                        currentLine--;
                    }
                }
            }

            //LINE 58
            else if (currentLine == 58)
            {
                // The object list is reset on every input at the skulls.
                objectsInScene = new string[] { "door", "skull" };

                if (actionType.Equals("move"))
                {
                    if (subject.Equals("forward") || subject.Equals("straight"))
                    {
                        // The door opens only after teeth or eyes were given in this session,
                        // since skullDoorUnlocked is held in memory.
                        if (skullDoorUnlocked)
                        {
                            currentLine = 68;
                            canChangeLine = true;
                        }
                        else
                        {
                            printLine("You can't. The door is locked.", 0.75f, READ_SPEED, true);
                            currentLine--;
                        }
                    }
                }
                else if (input.Contains("continue"))
                {
                    if (skullDoorUnlocked)
                    {
                        currentLine = 68;
                        canChangeLine = true;
                    }
                    else
                    {
                        printLine("You can't. The door is locked.", 0.75f, READ_SPEED, true);
                        currentLine--;
                    }
                }
                else if (input.Contains("open") && input.Contains("door"))
                {
                    if (!skullDoorUnlocked)
                            printLine("It is locked.", 0.75f, READ_SPEED, true);                   
                    else
                        printLine("Nothing happens. The door is stuck open.", 0.75f, READ_SPEED, true);
                    currentLine--;
                }
                else if (input.Contains("close") && input.Contains("door"))
                {
                    if (skullDoorUnlocked)
                        printLine("Nothing happens. The door is stuck open.", 0.75f, READ_SPEED, true);
                    else
                        printLine("It's already closed.", 0.75f, READ_SPEED, true);
                    currentLine--;
                }
                else if (input.Contains("continue"))
                {
                    if (skullDoorUnlocked)
                    {
                        currentLine = 68;
                        canChangeLine = true;
                    }
                    else
                    {
                        printLine("You can't. The door is locked.", 0.75f, READ_SPEED, true);
                        currentLine--;
                    }
                }
                else if (actionType.Equals("observe"))
                {
                    // The right skull reacts to the eyes and the left skull to the teeth.
                    if (subject.Equals("right"))
                    {
                        if (ZPlayerPrefs.HasKey("usedEyes"))
                            printLine("It looks happy.", 0.75f, READ_SPEED, true);
                        else
                            printLine("It looks sad.", 0.75f, READ_SPEED, true);
                        currentLine--;
                    }
                    else if (subject.Equals("left"))
                    {
                        if (ZPlayerPrefs.HasKey("usedTeeth"))
                            printLine("It looks happy.", 0.75f, READ_SPEED, true);
                        else
                            printLine("It looks sad.", 0.75f, READ_SPEED, true);
                        currentLine--;
                    }
                    else if (subject.Equals("door"))
                    {
                        if (!skullDoorUnlocked)
                            printLine("You can tell it's locked.", 0.75f, READ_SPEED, true);
                        else
                            printLine("The door is now open.", 0.75f, READ_SPEED, true);
                        currentLine--;
                    }
                }
                else if (actionType.Equals("use"))
                {
                    if (subject.Equals("shovel") && inventory.Contains("shovel"))
                    {
                        currentLine = 517;
                        canChangeLine = true;
                    }
                    else if (subject.Equals("teeth"))
                    {
                        // Teeth can be given only once per save and only while the door is shut.
                        if (!ZPlayerPrefs.HasKey("usedTeeth"))
                        {
                            if (skullDoorUnlocked)
                            {
                                printLine("There is no need. The door is open.", 0.75f, READ_SPEED, true);
                                currentLine--;
                            }
                            else
                            {
                                // currentLine++ gives 59, the teeth scene, which ends by opening
                                // the door.
                                currentLine++;
                                canChangeLine = true;
                            }
                        }
                        else
                        {
                            printLine("You already used your teeth.", 0.75f, READ_SPEED, true);
                            currentLine--;
                        }

                    }
                    else if (subject.Equals("eyes"))
                    {
                        if (!ZPlayerPrefs.HasKey("usedEyes"))
                        {
                            if (skullDoorUnlocked)
                            {
                                printLine("There is no need. The door is open.", 0.75f, READ_SPEED, true);
                                currentLine--;
                            }
                            else
                            {
                                // 64 is the eyes scene; it ends at 67, which opens the door.
                                currentLine = 64;
                                canChangeLine = true;
                            }
                        }
                        else
                        {
                            printLine("You already used your eyes.", 0.75f, READ_SPEED, true);
                            currentLine--;
                        }
                    }
                    else if (subject.Equals("door"))
                    {
                        if (!skullDoorUnlocked)
                            printLine("It is locked.", 0.75f, READ_SPEED, true);
                        else
                            printLine("Nothing happens. The door is stuck open.", 0.75f, READ_SPEED, true);
                        currentLine--;
                    }
                }
            }

            //LINE 71
            else if (currentLine == 71)
            {
                // From the lawn each place is set directly with canChangeLine, since no walking
                // text is printed here.
                if (actionType.Equals("move"))
                {
                    if (subject.Equals("house"))
                    {
                        currentLine = 72;
                        canChangeLine = true;
                    }
                    else if (subject.Equals("pond"))
                    {
                        currentLine = 77;
                        canChangeLine = true;
                    }
                    else if (subject.Equals("shed"))
                    {
                        currentLine = 81;
                        canChangeLine = true;
                    }
                    else if (subject.Equals("playground"))
                    {
                        currentLine = 97;
                        canChangeLine = true;
                    }
                }
                else if (actionType.Equals("observe"))
                {
                    if (subject.Equals("house"))
                    {
                        // The house view at 519 and 520 returns to this input through previousLine
                        // minus one.
                        ZPlayerPrefs.SetInt("previousLine", currentLine);
                        currentLine = 519;
                        canChangeLine = true;
                    }
                    else if (subject.Equals("pond"))
                    {
                        printLine("A murky pond sloshes quietly behind the house. You can see a small dock is there, too.", 1.0f, READ_SPEED, true);
                        currentLine--;
                    }
                    else if (subject.Equals("shed"))
                    {
                        printLine("Drab and tiny, the shed looks like it’s been here much longer than the house.", 1.0f, READ_SPEED, true);
                        currentLine--;
                    }
                    else if (subject.Equals("playground"))
                    {
                        printLine("A pair of swings sway gently next to an old seesaw. That’s all you make out from here.", 1.0f, READ_SPEED, true);
                        currentLine--;
                    }
                    else if(subject.Equals("hidden"))
                    {
                        // Answers only after the map was read; with no key nothing prints here.
                        if (ZPlayerPrefs.HasKey("lookedAtMap"))
                        {
                            printLine("You can't see much from here. The back of the house is covered in plant life.", 1.0f, READ_SPEED, true);
                            currentLine--;
                        }
                    }
                }
                else if (actionType.Equals("use"))
                {

                }
            }

            //LINE 76
            else if (currentLine == 76)
            {
                // Marks the player as at the house for the walking text at 538.
                currentLocation = "house";

                if (input.ToLower().Contains("leave"))
                {
                    // Walking away goes through 538 (parting text for currentLocation) and then
                    // 539, which picks the scene for destination.
                    destination = "front lawn";
                    currentLine = 538;
                    canChangeLine = true;
                }
                else if (actionType.Equals("move"))
                {
                    if (subject.Equals("house"))
                    {
                        printLine("You are already here.", 0.1f, READ_SPEED, true);
                        currentLine--;
                    }
                    else if (subject.Equals("back") || subject.Equals("lawn"))
                    {
                        destination = "front lawn";
                        currentLine = 538;
                        canChangeLine = true;
                    }
                    else if (subject.Equals("pond"))
                    {
                        destination = "pond";
                        currentLine = 538;
                        canChangeLine = true;
                    }
                    else if (subject.Equals("shed"))
                    {
                        destination = "shed";
                        currentLine = 538;
                        canChangeLine = true;
                    }
                    else if (subject.Equals("playground"))
                    {
                        destination = "playground";
                        currentLine = 538;
                        canChangeLine = true;
                    }
                    else if (subject.Equals("hidden") && ZPlayerPrefs.GetInt("lookedAtMap") == 1)
                    {
                        destination = "hidden place";
                        currentLine = 538;
                        canChangeLine = true;
                    }
                    else if(subject.Equals("in") || subject.Equals("into") || subject.Equals("inside"))
                    {
                        // Entering requires all three locks open; a hand lost at 541 and not yet
                        // returned is given back first.
                        if (ZPlayerPrefs.HasKey("lock3"))
                        {
                            // handIsGone without the hand means the countdown never finished; the
                            // hand is restored before the ending.
                            if (ZPlayerPrefs.HasKey("handIsGone") && !inventory.Contains("hand"))
                            {
                                inventory.Add("hand");
                                SaveInventory();
                                printLine("A familiar HAND suddenly leaps into your inventory.", 1.0f, READ_SPEED);
                            }
                            printLine("You push open the door.", 2.0f, 0.1f, true);
                            // 631 is set during the print, so the ending at 632 follows.
                            currentLine = 631;
                        }
                        else
                        {
                            printLine("The handle shimmies but doesn’t open. You have to find a way inside.", 0.1f, READ_SPEED, true);
                            currentLine--;
                        }
                    }
                }
                else if (actionType.Equals("grab"))
                {
                }
                else if (actionType.Equals("observe"))
                {
                    if(subject.Equals("door"))
                    {
                        printLine("It's a simple door but you sense warmth.", 0.1f, READ_SPEED, true);
                        currentLine--;
                    }
                    else if (subject.Equals("house"))
                    {
                        ZPlayerPrefs.SetInt("previousLine", currentLine);
                        currentLine = 519;
                        canChangeLine = true;
                    }
                    else if (subject.Equals("pond"))
                    {
                        printLine("A murky pond sloshes quietly behind the house. You can see a small dock is there, too.", 1.0f, READ_SPEED, true);
                        currentLine--;
                    }
                    else if (subject.Equals("shed"))
                    {
                        printLine("Drab and tiny, the shed looks like it’s been here much longer than the house.", 1.0f, READ_SPEED, true);
                        currentLine--;
                    }
                    else if (subject.Equals("playground"))
                    {
                        printLine("A pair of swings sway gently next to an old seesaw. That’s all you make out from here.", 1.0f, READ_SPEED, true);
                        currentLine--;
                    }
                    else if (subject.Equals("hidden") && ZPlayerPrefs.GetInt("lookedAtMap") == 1)
                    {
                        printLine("You can't see much from here. The back of the house is covered in plant life.", 1.0f, READ_SPEED, true);
                        currentLine--;
                    }
                }
                else if(actionType.Equals("use"))
                {
                    if (subject.Equals("door"))
                    {
                        if (ZPlayerPrefs.HasKey("lock3"))
                        {
                            if (ZPlayerPrefs.HasKey("handIsGone") && !inventory.Contains("hand"))
                            {
                                inventory.Add("hand");
                                SaveInventory();
                                printLine("A familiar HAND suddenly leaps into your inventory.", 1.0f, READ_SPEED);
                            }
                            printLine("You push open the door.", 0.75f, 0.1f, true);
                            currentLine = 631;
                        }
                        else
                        {
                            printLine("The handle shimmies but doesn’t open. It's locked.", 0.1f, READ_SPEED, true);
                            currentLine--;
                        }
                    }
                    else if (inventory.Contains("key") && subject.Equals("key"))
                    {
                        // Locks open in order, one key each: 623 for the first, 627 for the
                        // second, 630 for the third; each path removes one key.
                        if (!ZPlayerPrefs.HasKey("lock1"))
                        {
                            currentLine = 623;
                            canChangeLine = true;
                        }
                        else if(!ZPlayerPrefs.HasKey("lock2"))
                        {
                            currentLine = 627;
                            canChangeLine = true;
                        }
                        else if(!ZPlayerPrefs.HasKey("lock3"))
                        {
                            currentLine = 630;
                            canChangeLine = true;
                        }
                    }
                }
                else if(input.Contains("open") || input.Contains("enter"))
                {
                    // Typing open or enter without a parsed action works the same as using the
                    // door.
                    if (ZPlayerPrefs.HasKey("lock3"))
                    {
                        if (ZPlayerPrefs.HasKey("handIsGone") && !inventory.Contains("hand"))
                        {
                            inventory.Add("hand");
                            SaveInventory();
                            printLine("A familiar HAND suddenly leaps into your inventory.", 1.0f, READ_SPEED);
                        }
                        printLine("You push open the door.", 2.0f, 0.1f, true);
                        currentLine = 631;
                    }
                    else
                    {
                        printLine("The handle shimmies but doesn’t open. It's locked.", 0.1f, READ_SPEED, true);
                        currentLine--;
                    }
                }
            }

            //LINE 80
            else if (currentLine == 80)
            {
                // Marks the player as at the pond for the walking text at 538.
                currentLocation = "pond";

                if (input.ToLower().Contains("leave"))
                {
                    currentLine = 538;
                    canChangeLine = true;
                    destination = "front lawn";
                }
                else if (actionType.Equals("move"))
                {
                    if (subject.Equals("pond"))
                    {
                        printLine("You are already here.", 0.1f, READ_SPEED, true);
                        currentLine--;
                    }
                    else if (subject.Equals("back"))
                    {
                        currentLine = 538;
                        canChangeLine = true;
                        destination = "front lawn";
                    }
                    else if (subject.Equals("house"))
                    {
                        currentLine = 538;
                        canChangeLine = true;
                        destination = "house";
                    }
                    else if (subject.Equals("shed"))
                    {
                        currentLine = 538;
                        canChangeLine = true;
                        destination = "shed";
                    }
                    else if (subject.Equals("playground"))
                    {
                        currentLine = 538;
                        canChangeLine = true;
                        destination = "playground";
                    }
                    else if (subject.Equals("hidden") && ZPlayerPrefs.GetInt("lookedAtMap") == 1)
                    {
                        destination = "hidden place";
                        currentLine = 538;
                        canChangeLine = true;
                    }
                }
                else if (actionType.Equals("grab"))
                {
                }
                else if (actionType.Equals("observe"))
                {
                    // Looking at a place from here prints its view or, for the house, runs 519 and
                    // 520 through previousLine.
                    if (subject.Equals("water"))
                    {
                        printLine("It's too dark and scummy to see through.", 0.1f, READ_SPEED, true);
                        currentLine--;
                    }
                    else if (subject.Equals("house"))
                    {
                        ZPlayerPrefs.SetInt("previousLine", currentLine);
                        currentLine = 519;
                        canChangeLine = true;
                    }
                    else if (subject.Equals("pond"))
                    {
                        printLine("A murky pond sloshes quietly behind the house. You can see a small dock is there, too.", 1.0f, READ_SPEED, true);
                        currentLine--;
                    }
                    else if (subject.Equals("shed"))
                    {
                        printLine("Drab and tiny, the shed looks like it’s been here much longer than the house.", 1.0f, READ_SPEED, true);
                        currentLine--;
                    }
                    else if (subject.Equals("playground"))
                    {
                        printLine("A pair of swings sway gently next to an old seesaw. That’s all you make out from here.", 1.0f, READ_SPEED, true);
                        currentLine--;
                    }
                    else if (subject.Equals("hidden") && ZPlayerPrefs.GetInt("lookedAtMap") == 1)
                    {
                        printLine("You can't see much from here. The back of the house is covered in plant life.", 1.0f, READ_SPEED, true);
                        currentLine--;
                    }
                    
                }
                else if (actionType.Equals("use"))
                {
                    // The shovel dig at 521 and 522 finds nothing and returns to the dock input.
                    if (subject.Equals("shovel") && inventory.Contains("shovel"))
                    {
                        currentLine = 521;
                        canChangeLine = true;
                    }
                    else if (subject.Equals("water"))
                    {
                        // Using or drinking the water runs 525 to 527, which unlock an
                        // achievement.
                        currentLine = 525;
                        canChangeLine = true;
                    }
                    else if((inventory.Contains("fishing pole") && subject.Equals("pole")) || (subject.Equals("fishing") && inventory.Contains("fishing pole")))
                    {
                        // The first cast sets hasPondKey and adds the key at once, then plays 533
                        // to 537; a later cast swaps the fishing pole for the hand and plays 528
                        // to 532.
                        if(ZPlayerPrefs.HasKey("hasPondKey"))
                        {
                            currentLine = 528;
                            canChangeLine = true;
                            inventory.Add("hand");
                            inventory.Remove("fishing pole");
                            SaveInventory();
                        }
                        else
                        {
                            currentLine = 533;
                            canChangeLine = true;
                            // hasPondKey is set here, before the key scene prints, so the next
                            // cast takes the hand branch.
                            ZPlayerPrefs.SetInt("hasPondKey", 1);
                            inventory.Add("key");
                            SaveInventory();
                        }
                    }
                }
                else if((input.Contains("drink") && input.Contains("water")) || (input.Contains("taste") && input.Contains("water")))
                {
                    // Free text such as "drink the water" reaches the same scene without a parsed
                    // action.
                    currentLine = 525;
                    canChangeLine = true;
                }
            }

            //LINE 84
            else if (currentLine == 84)
            {
                // Marks the player as at the shed for the walking text at 538.
                currentLocation = "shed";
                if (input.ToLower().Contains("leave"))
                {
                    destination = "front lawn";
                    currentLine = 538;
                    canChangeLine = true;
                }
                else if (actionType.Equals("move"))
                {
                    if (subject.Equals("shed"))
                    {
                        printLine("You are already here.", 0.1f, READ_SPEED, true);
                        currentLine--;
                    }
                    else if (subject.Equals("back"))
                    {
                        destination = "front lawn";
                        currentLine = 538;
                        canChangeLine = true;
                    }
                    else if (subject.Equals("house"))
                    {
                        destination = "house";
                        currentLine = 538;
                        canChangeLine = true;
                    }
                    else if (subject.Equals("pond"))
                    {
                        destination = "pond";
                        currentLine = 538;
                        canChangeLine = true;
                    }
                    else if (subject.Equals("playground"))
                    {
                        destination = "playground";
                        currentLine = 538;
                        canChangeLine = true;
                    }
                    else if (subject.Equals("hidden") && ZPlayerPrefs.GetInt("lookedAtMap") == 1)
                    {
                        destination = "hidden place";
                        currentLine = 538;
                        canChangeLine = true;
                    }
                    else if(subject.Equals("in") || subject.Equals("inside") || subject.Equals("into"))
                    {
                            // A sealed shed refuses. Without the shed light the enter text prints
                            // with no jump, so the next step is 85, feeling around in the dark;
                            // with the light on, 88 is set and 89 follows, lighting the room.
                            if(ZPlayerPrefs.HasKey("hasShedKey") && ZPlayerPrefs.HasKey("grabbedPole") && ZPlayerPrefs.HasKey("tookChest"))
                            {
                                // Stepping back returns the same prompt.
                                printLine("You can't. The door is sealed shut.", 0.0f, READ_SPEED, true);
                                currentLine--;
                            }
                            else if (!ZPlayerPrefs.HasKey("shedLightOn"))
                            {
                                // Only the last print passes true as its last-line flag; the step
                                // after it is 85.
                                printLine("You enter the shed.", 0.0f, READ_SPEED, false);
                                printLine("Reminder: Type LEAVE to leave the shed at any time.", 0.75f, READ_SPEED, true);                     
                            }
                            else
                            {
                                printLine("You enter the shed.", 0.0f, READ_SPEED, false);
                                printLine("Reminder: Type LEAVE to leave the shed at any time.", 0.75f, READ_SPEED, true);
                                // Set during the print so 89 follows and describes the lit room.
                                currentLine = 88;
                            }
                    }
                }
                else if (actionType.Equals("grab"))
                {
                }
                else if (actionType.Equals("observe"))
                {
                    if(subject.Equals("door"))
                    {
                        // The door text follows the same three-flag seal as entering.
                        if (ZPlayerPrefs.HasKey("hasShedKey") && ZPlayerPrefs.HasKey("grabbedPole") && ZPlayerPrefs.HasKey("tookChest"))
                        {
                            printLine("The door is sealed shut.", 0.1f, READ_SPEED, true);
                        }
                        else
                        {
                            printLine("The door is slightly opened. Who opened it? :)", 0.1f, READ_SPEED, true, true);
                        }
                        currentLine--;
                    }
                    else if (subject.Equals("house"))
                    {
                        ZPlayerPrefs.SetInt("previousLine", currentLine);
                        currentLine = 519;
                        canChangeLine = true;
                    }
                    else if (subject.Equals("pond"))
                    {
                        printLine("A murky pond sloshes quietly behind the house. You can see a small dock is there, too.", 1.0f, READ_SPEED, true);
                        currentLine--;
                    }
                    else if (subject.Equals("shed"))
                    {
                        printLine("Drab and tiny, the shed looks like it’s been here much longer than the house.", 1.0f, READ_SPEED, true);
                        currentLine--;
                    }
                    else if (subject.Equals("playground"))
                    {
                        printLine("A pair of swings sway gently next to an old seesaw. That’s all you make out from here.", 1.0f, READ_SPEED, true);
                        currentLine--;
                    }
                }
                else if(actionType.Equals("use"))
                {
                    // Using the door is the same as entering.
                    if(subject.Equals("door"))
                    {
                        if (ZPlayerPrefs.HasKey("hasShedKey") && ZPlayerPrefs.HasKey("grabbedPole") && ZPlayerPrefs.HasKey("tookChest"))
                        {
                            printLine("The door is sealed shut.", 0.0f, READ_SPEED, true);
                            currentLine--;
                        }
                        else if (!ZPlayerPrefs.HasKey("shedLightOn"))
                        {
                            printLine("You enter the shed.", 0.0f, READ_SPEED, false);
                            printLine("Reminder: Type LEAVE to leave the shed at any time.", 0.75f, READ_SPEED, true);
                        }
                        else
                        {
                            printLine("You enter the shed.", 0.0f, READ_SPEED, false);
                            printLine("Reminder: Type LEAVE to leave the shed at any time.", 0.75f, READ_SPEED, true);
                            currentLine = 88;
                        }
                    }
                }
                else if(input.Contains("open") && input.Contains("door") || (input.Contains("enter") && input.Contains("shed")))
                {
                    // Free text "open door" or "enter shed" is treated the same as entering.
                    if (ZPlayerPrefs.HasKey("hasShedKey") && ZPlayerPrefs.HasKey("grabbedPole") && ZPlayerPrefs.HasKey("tookChest"))
                    {
                        printLine("You can't. The door is sealed shut.", 0.0f, READ_SPEED, true);
                        currentLine--;
                    }
                    else if (!ZPlayerPrefs.HasKey("shedLightOn"))
                    {
                        printLine("You enter the shed.", 0.0f, READ_SPEED, false);
                        printLine("Reminder: Type LEAVE to leave the shed at any time.", 0.75f, READ_SPEED, true);
                    }
                    else
                    {
                        printLine("You enter the shed.", 0.0f, READ_SPEED, false);
                        printLine("Reminder: Type LEAVE to leave the shed at any time.", 0.75f, READ_SPEED, true);
                        currentLine = 88;
                    }
                }
            }

            //LINE 88
            else if (currentLine == 88)
            {
                // Dark shed: only going back, the thing, the surprise and the lantern are handled.
                if (actionType.Equals("move"))
                {
                    if (subject.Equals("back"))
                    {
                        // The seal text is shown only once all three flags are set.
                        if (ZPlayerPrefs.HasKey("hasShedKey") && ZPlayerPrefs.HasKey("grabbedPole") && ZPlayerPrefs.HasKey("tookChest"))
                        {
                            printLine("You can't. The door is sealed shut.", 0.0f, READ_SPEED, true);
                        }
                        else
                        {                           
                            printLine("You are back outside the shed. The door is still opened.", 0.0f, READ_SPEED, true);
                        }
                        // 83 leads to 84, the outside-shed input, without printing 83 again.
                        currentLine = 83;
                    }
                    else if(subject.Equals("pond") || subject.Equals("house") || subject.Equals("playground"))
                    {
                        printLine("You should leave the shed first.", 0.0f, READ_SPEED, true);
                        currentLine--;
                    }
                    else if(subject.Equals("shed"))
                    {
                        printLine("You are already here.", 0.1f, READ_SPEED, true);
                        currentLine--;
                    }
                }
                else if (actionType.Equals("grab"))
                {
                    // Taking the thing in the dark runs 549 and 550, which give the fishing pole.
                    if (subject.Equals("thing") && !ZPlayerPrefs.HasKey("grabbedPole"))
                    {
                        currentLine = 549;
                        canChangeLine = true;
                    }
                    else if(subject.Equals("surprise"))
                    {
                        // Taking the surprise runs the carving scene 551 to 554 once.
                        if(!ZPlayerPrefs.HasKey("surpriseGone"))
                        {
                            currentLine = 551;
                            canChangeLine = true;
                        }
                    }
                }
                else if (actionType.Equals("observe"))
                {
                    if (subject.Equals("thing"))
                    {
                        if (!ZPlayerPrefs.HasKey("grabbedPole"))
                        {
                            printLine("It's too dark to tell what it is.", 0.0f, READ_SPEED, true);
                            currentLine--;
                        }
                    }
                    else if(subject.Equals("surprise"))
                    {
                        if(!ZPlayerPrefs.HasKey("surpriseGone"))
                        {
                            printLine("It's too dark to tell what it is.", 0.0f, READ_SPEED, true);
                            currentLine--;
                        }
                    }
                }
                else if (actionType.Equals("use"))
                {
                    // Lighting the lantern leads to 89 and the lit room; lanternOn is what 550
                    // later checks to choose the lit input.
                    if (subject.Equals("lantern"))
                    {
                        if(inventory.Contains("lantern"))
                        {
                            currentLine++;
                            canChangeLine = true;
                            lanternOn = true;
                        }
                    }
                }
                else if(input.ToLower().Contains("leave"))
                {
                    // Leaving prints and sets 83 so the outside input at 84 follows.
                    if (ZPlayerPrefs.HasKey("hasShedKey") && ZPlayerPrefs.HasKey("grabbedPole") && ZPlayerPrefs.HasKey("tookChest"))
                    {
                        printLine("You are back outside the shed. The door is now locked shut.", 0.0f, READ_SPEED, true);
                    }
                    else
                    {
                        printLine("You are back outside the shed. The door is still opened.", 0.0f, READ_SPEED, true);
                    }
                    currentLine = 83;
                }
            }

            //LINE 92
            else if (currentLine == 92)
            {
                // Lit shed: grabbing, observing and using the room's contents, plus the trapdoor.
                if (actionType.Equals("move"))
                {
                    if (subject.Equals("back"))
                    {
                        printLine("You are back outside the shed. The door is still opened.", 0.0f, READ_SPEED, true);
                        currentLine = 83;
                    }
                    else if (subject.Equals("pond") || subject.Equals("house") || subject.Equals("playground"))
                    {
                        printLine("You should leave the shed first.", 0.0f, READ_SPEED, true);
                        currentLine--;
                    }                    
                }
                else if (actionType.Equals("grab"))
                {
                    // In the light the surprise is gone; this sets surpriseGone so the dark branch
                    // at 86 skips it too.
                    if(subject.Equals("surprise"))
                    {
                        if(!ZPlayerPrefs.HasKey("surpriseGone"))
                        {
                            printLine("I t s g o n e", 0.05f, 0.05f, true);
                            currentLine--;
                            ZPlayerPrefs.SetInt("surpriseGone", 1);
                        }
                    }
                    else if (subject.Equals("chest"))
                    {
                        // tookChest is set before 555 to 557 narrate and add the chest.
                        if (!ZPlayerPrefs.HasKey("tookChest"))
                        {
                            ZPlayerPrefs.SetInt("tookChest", 1);
                            currentLine = 555;
                            canChangeLine = true;
                        }
                    }
                    else if ((subject.Equals("fishing") && !ZPlayerPrefs.HasKey("grabbedPole")) || (subject.Equals("pole") && !ZPlayerPrefs.HasKey("grabbedPole")))
                    {
                        // Either word of the pole's name takes it through 550.
                        currentLine = 550;
                        canChangeLine = true;
                    }
                }
                else if (actionType.Equals("observe"))
                {                   
                    if (subject.Equals("chest"))
                    {
                        if (!ZPlayerPrefs.HasKey("tookChest"))
                        {
                            printLine("Cobwebs cover it, but there doesn’t seem to be a lock. It’s not very big either.", 0.0f, READ_SPEED, true);
                            currentLine--;
                        }
                    }
                    else if((subject.Equals("pole") && !ZPlayerPrefs.HasKey("grabbedPole")) || (subject.Equals("fishing") && !ZPlayerPrefs.HasKey("grabbedPole")))
                    {
                        printLine("It'a an old fishing pole. You can tell it's been here for a while.", 0.0f, READ_SPEED, true);
                        currentLine--;
                    }
                    else if(subject.Equals("trapdoor"))
                    {
                        printLine("Long grooves line the boards at the mouth of the door. Maybe someone dragged something down there?", 0.0f, READ_SPEED, true);
                        currentLine--;
                    }
                }
                else if (actionType.Equals("use"))
                {
                    if(subject.Equals("lantern"))
                    {
                        if(inventory.Contains("lantern"))
                        {
                            // Using the lantern here marks surpriseGone, so the surprise is no
                            // longer found in the dark.
                            ZPlayerPrefs.SetInt("surpriseGone", 1);
                            if(!ZPlayerPrefs.HasKey("shedLightOn"))
                                printLine("It's best you leave it on.", 0.0f, READ_SPEED, true);
                            else
                                printLine("There is no need. The shed light is already on.", 0.0f, READ_SPEED, true);
                            currentLine--;
                        }
                    }
                    else if(subject.Equals("chest"))
                    {
                        if(!ZPlayerPrefs.HasKey("tookChest"))
                        {
                            // If the doll is already held or placed, the chest is empty; otherwise
                            // 558 opens it and previousLine brings the script back here.
                            if(inventory.Contains("doll") || ZPlayerPrefs.HasKey("usedDoll"))
                            {
                                printLine("You open the chest. It is empty.", 0.0f, READ_SPEED, true);
                                currentLine--;
                            }
                            else
                            {
                                // The input line itself is stored; 562 subtracts one.
                                ZPlayerPrefs.SetInt("previousLine", currentLine);
                                currentLine = 558;
                                ZPlayerPrefs.SetInt("tookChest", 1);
                                canChangeLine = true;
                            }
                        }
                    }
                    else if(subject.Equals("trapdoor"))
                    {
                        // currentLine++ gives 93, the descent into the cellar.
                        currentLine++;
                        canChangeLine = true;
                    }
                }
                else if (input.Contains("open"))
                {
                    if(input.Contains("chest") && !ZPlayerPrefs.HasKey("tookChest"))
                    {
                        if (inventory.Contains("doll") || ZPlayerPrefs.HasKey("usedDoll"))
                        {
                            printLine("You open the chest. It is empty.", 0.0f, READ_SPEED, true);
                            currentLine--;
                        }
                        else
                        {
                            ZPlayerPrefs.SetInt("previousLine", currentLine);
                            currentLine = 558;
                            ZPlayerPrefs.SetInt("tookChest", 1);
                            canChangeLine = true;
                        }
                    }
                    else if(input.Contains("trapdoor"))
                    {
                        currentLine++;
                        canChangeLine = true;
                    }
                }
                else if(input.Contains("enter"))
                {
                    if(input.Contains("trapdoor"))
                    {
                        currentLine++;
                        canChangeLine = true;
                    }
                }
                else if(input.Contains("leave"))
                {
                    if (ZPlayerPrefs.HasKey("hasShedKey") && ZPlayerPrefs.HasKey("grabbedPole") && ZPlayerPrefs.HasKey("tookChest"))
                    {
                        printLine("You are back outside the shed. The door is now locked shut.", 0.0f, READ_SPEED, true);
                    }
                    else
                    {
                        printLine("You are back outside the shed. The door is still opened.", 0.0f, READ_SPEED, true);
                    }
                    currentLine = 83;
                }
            }

            //LINE 96
            else if (currentLine == 96)
            {
                // Cellar before the secret room opens: movement, chain, ladder and bulb.
                if (actionType.Equals("move"))
                {
                    if(subject.Equals("back") || subject.Equals("up"))
                    {
                        printLine("You ascend back up the LADDER.", 1.0f, READ_SPEED, true);
                        // 89 leads to 90, which redescribes the shed interior and then the input
                        // at 92.
                        currentLine = 89;
                    }
                    else
                    {
                        // Any other direction prints and sets 95, so the step after the print is
                        // 96.
                        printLine("The only way you can go is UP the LADDER.", 1.0f, READ_SPEED, true);
                        currentLine = 95;
                        // Returning skips the fallback and the hand countdown.
                        return;
                    }
                }
                else if(actionType.Equals("observe"))
                {
                    // Observing the chain runs 563, which returns here or to 5589 depending on
                    // trapRoomOpen.
                    if(subject.Equals("chain"))
                    {
                        currentLine = 563;
                        canChangeLine = true;
                    }
                    else if(subject.Equals("ladder"))
                    {
                        printLine("It's just a basic ladder.", 1.0f, READ_SPEED, true);
                        currentLine--;
                    }
                }
                else if (actionType.Equals("use"))
                {
                    if(subject.Equals("chain"))
                    {
                        // Three outcomes: no bulb and no picture gives the dark-hands scene at 567
                        // that yields the picture; bulb in and room closed sets trapRoomOpen and
                        // runs 581; otherwise nothing happens.
                        if(!ZPlayerPrefs.HasKey("usedBulb") && !inventory.Contains("picture"))
                        {
                            currentLine = 567;
                            canChangeLine = true;
                        }
                        else if(ZPlayerPrefs.HasKey("usedBulb") && !ZPlayerPrefs.HasKey("trapRoomOpen"))
                        {
                            // trapRoomOpen is set before the reveal at 581, so the cellar steps
                            // switch to the open-room texts.
                            ZPlayerPrefs.SetInt("trapRoomOpen", 1);
                            currentLine = 581;
                            canChangeLine = true;
                        }
                        else
                        {
                            printLine("You pull the chain, but nothing happens.", 0.0f, READ_SPEED, true);
                            currentLine--;
                        }
                    }
                    else if((subject.Equals("bulb") && inventory.Contains("bulb")) || (subject.Equals("light") && inventory.Contains("bulb")))
                    {
                        // Either "bulb" or "light" fits the held bulb into the socket.
                        currentLine = 578;
                        canChangeLine = true;
                        inventory.Remove("bulb");
                        // usedBulb is set with the removal, before 578 to 580 narrate it.
                        ZPlayerPrefs.SetInt("usedBulb", 1);
                        SaveInventory();
                    }
                    else if(subject.Equals("ladder"))
                    {
                        printLine("You ascend back up the LADDER.", 1.0f, READ_SPEED, true);
                        currentLine = 89;
                    }
                }
                else if(input.Contains("leave"))
                {
                    printLine("You ascend back up the LADDER.", 1.0f, READ_SPEED, true);
                    currentLine = 89;
                }
                else if(input.Contains("pull") && input.Contains("chain"))
                {
                    if (!ZPlayerPrefs.HasKey("usedBulb") && !inventory.Contains("picture"))
                    {
                        currentLine = 567;
                        canChangeLine = true;
                    }
                    else if (ZPlayerPrefs.HasKey("usedBulb") && !ZPlayerPrefs.HasKey("trapRoomOpen"))
                    {
                        ZPlayerPrefs.SetInt("trapRoomOpen", 1);
                        currentLine = 581;
                        canChangeLine = true;
                    }
                    else
                    {
                        printLine("You pull the chain, but nothing happens.", 0.0f, READ_SPEED, true);
                        currentLine--;
                    }
                }
            }

            //LINE 5589
            else if (currentLine == 5589)
            {
                // Open secret room input; room objects are matched on the whole input because the
                // subject is one word.
                if (actionType.Equals("move"))
                {
                    if (subject.Equals("back") || subject.Equals("up"))
                    {
                        printLine("You ascend back up the LADDER.", 1.0f, READ_SPEED, true);
                        currentLine = 89;
                    }
                }
                else if (actionType.Equals("observe"))
                {
                    if (subject.Equals("chain"))
                    {
                        currentLine = 563;
                        canChangeLine = true;
                    }
                    else if (subject.Equals("ladder"))
                    {
                        printLine("It's just a basic ladder.", 1.0f, READ_SPEED, true);
                        currentLine--;
                    }
                    else
                    {
                        // Multi-word objects such as the glass case or the drawer are found by
                        // searching the whole text.
                        if (input.Contains("drawing"))
                        {
                            currentLine = 5601;
                            canChangeLine = true;
                        }
                        else if (input.Contains("bone"))
                        {
                            currentLine = 5605;
                            canChangeLine = true;
                        }
                        else if (input.Contains("cabinet") || input.Contains("drawer"))
                        {
                            currentLine = 5618;
                            canChangeLine = true;
                        }
                        else if (input.Contains("case"))
                        {
                            currentLine = 5590;
                            canChangeLine = true;
                        }
                    }
                    
                }
                else if (actionType.Equals("use"))
                {
                    // The chain checks here are separate from those at 96 and use usedBulb and
                    // trapRoomOpen in their own order.
                    if (subject.Equals("chain"))
                    {
                        if (!ZPlayerPrefs.HasKey("usedBulb") && !inventory.Contains("picture"))
                        {
                            currentLine = 567;
                            canChangeLine = true;
                        }
                        else if (!ZPlayerPrefs.HasKey("usedBulb") && !ZPlayerPrefs.HasKey("trapRoomOpen"))
                        {
                            ZPlayerPrefs.SetInt("trapRoomOpen", 1);
                            currentLine = 581;
                            canChangeLine = true;
                        }
                        else
                        {
                            printLine("You pull the chain, but nothing happens.", 0.0f, READ_SPEED, true);
                            currentLine--;
                        }
                    }                    
                    else if (subject.Equals("bulb") || subject.Equals("light"))
                    {
                        // The bulb is already in, so this prints and returns to the room input
                        // through 5588.
                        printLine("The bulb is already screwed into the socket.", 0.75f, READ_SPEED, true);
                        currentLine = 5588;
                    }
                    else if (subject.Equals("ladder"))
                    {
                        printLine("You ascend back up the LADDER.", 1.0f, READ_SPEED, true);
                        currentLine = 89;
                    }
                    else
                    {
                        // A held ring goes to 5623, which fills the next slot in the case.
                        if (subject.Equals("ring") && inventory.Contains("ring"))
                        {
                            currentLine = 5623;
                            canChangeLine = true;
                        }
                        else if (input.Contains("case"))
                        {
                            currentLine = 5592;
                            canChangeLine = true;
                        }
                        else if (input.Contains("drawing"))
                        {
                            currentLine = 5601;
                            canChangeLine = true;
                        }
                        else if (input.Contains("bone"))
                        {
                            currentLine = 5610;
                            canChangeLine = true;
                        }
                        else if (input.Contains("cabinet") || input.Contains("drawer"))
                        {
                            currentLine = 5620;
                            canChangeLine = true;
                        }
                    }
                    
                }
                else if (input.Contains("leave"))
                {
                    printLine("You ascend back up the LADDER.", 1.0f, READ_SPEED, true);
                    currentLine = 89;
                }
                else if (actionType.Equals("grab"))
                {
                    // Grabbing room objects routes to the matching take scene for each.
                    if (input.Contains("drawing"))
                    {
                        currentLine = 5599;
                        canChangeLine = true;
                    }
                    else if (input.Contains("bone"))
                    {
                        currentLine = 5607;
                        canChangeLine = true;
                    }
                    else if (input.Contains("cabinet") || input.Contains("drawer"))
                    {
                        currentLine = 5616;
                        canChangeLine = true;
                    }
                    else if (input.Contains("key"))
                    {
                        currentLine = 5594;
                        canChangeLine = true;
                    }
                    else if (input.Contains("ring"))
                    {
                        currentLine = 5613;
                        canChangeLine = true;
                    }
                }
                else
                {
                    // Free text "open cabinet" or "open drawer" reaches the same scene as using
                    // it.
                    if(input.Contains("open") && input.Contains("cabinet") || input.Contains("open") && input.Contains("drawer"))
                    {
                        currentLine = 5620;
                        canChangeLine = true;
                    }
                    else if (input.Contains("pull") && input.Contains("chain"))
                    {
                        if (!ZPlayerPrefs.HasKey("usedBulb") && !inventory.Contains("picture"))
                        {
                            currentLine = 567;
                            canChangeLine = true;
                        }
                        else if (!ZPlayerPrefs.HasKey("usedBulb") && !ZPlayerPrefs.HasKey("trapRoomOpen"))
                        {
                            ZPlayerPrefs.SetInt("trapRoomOpen", 1);
                            currentLine = 581;
                            canChangeLine = true;
                        }
                        else
                        {
                            printLine("You pull the chain, but nothing happens.", 0.0f, READ_SPEED, true);
                            currentLine--;
                        }
                    }
                }
            }

            //LINE 101
            else if (currentLine == 101)
            {
                // Marks the player as at the playground for the walking text at 538.
                currentLocation = "playground";
                if (input.ToLower().Contains("leave"))
                {
                    // With the doll placed, leaving first plays the key scene at 614 or, once the
                    // key is held, the farewell at 620; 622 then routes to destination.
                    destination = "front lawn";
                    if (ZPlayerPrefs.HasKey("usedDoll"))
                    {
                        if (ZPlayerPrefs.HasKey("hasPlaygroundKey"))
                            currentLine = 620;
                        else
                            currentLine = 614;
                    }
                    else
                        currentLine = 538;
                    canChangeLine = true;
                }
                else if (actionType.Equals("move"))
                {
                    // Going back uses the same doll and key routing as leave.
                    if (subject.Equals("back"))
                    {
                        destination = "front lawn";
                        if (ZPlayerPrefs.HasKey("usedDoll"))
                        {
                            if (ZPlayerPrefs.HasKey("hasPlaygroundKey"))
                                currentLine = 620;
                            else
                                currentLine = 614;
                        }
                        else
                            currentLine = 538;
                        canChangeLine = true;
                    }

                    // This is a separate if, not part of the chain above, so it is tested even
                    // after the back branch ran.
                    if (subject.Equals("playground"))
                    {
                        printLine("You are already here.", 0.1f, READ_SPEED, true);
                        currentLine--;
                    }
                    else if (subject.Equals("house"))
                    {
                        destination = "house";
                        if (ZPlayerPrefs.HasKey("usedDoll"))
                        {
                            if (ZPlayerPrefs.HasKey("hasPlaygroundKey"))
                                currentLine = 620;
                            else
                                currentLine = 614;
                        }
                        else
                            currentLine = 538;
                        canChangeLine = true;
                    }
                    else if (subject.Equals("pond"))
                    {
                        destination = "pond";
                        if (ZPlayerPrefs.HasKey("usedDoll"))
                        {
                            if (ZPlayerPrefs.HasKey("hasPlaygroundKey"))
                                currentLine = 620;
                            else
                                currentLine = 614;
                        }
                        else
                            currentLine = 538;
                        canChangeLine = true;
                    }
                    else if (subject.Equals("shed"))
                    {
                        destination = "shed";
                        if (ZPlayerPrefs.HasKey("usedDoll"))
                        {
                            if (ZPlayerPrefs.HasKey("hasPlaygroundKey"))
                                currentLine = 620;
                            else
                                currentLine = 614;
                        }
                        else
                            currentLine = 538;
                        canChangeLine = true;
                    }
                    else if (subject.Equals("hidden") && ZPlayerPrefs.GetInt("lookedAtMap") == 1)
                    {
                        destination = "hidden place";
                        if (ZPlayerPrefs.HasKey("usedDoll"))
                        {
                            if (ZPlayerPrefs.HasKey("hasPlaygroundKey"))
                                currentLine = 620;
                            else
                                currentLine = 614;
                        }
                        else
                            currentLine = 538;
                        canChangeLine = true;
                    }
                }
                else if (actionType.Equals("grab"))
                {
                    // The doll on the swing cannot be taken; 602 and 603 return to the input.
                    if (subject.Equals("doll"))
                    {
                        currentLine = 602;
                        canChangeLine = true;
                    }
                }
                else if (actionType.Equals("observe"))
                {
                    if (subject.Equals("sandbox"))
                    {
                        printLine("It's just a dirty box of sand. The sand looks damp.", 0.0f, READ_SPEED, true);
                        currentLine--;
                    }
                    else if (subject.Equals("swings"))
                    {
                        // usedSwing changes the swing texts after the ride at 591.
                        if (!ZPlayerPrefs.HasKey("usedSwing"))
                            printLine("They look fun.", 0.0f, READ_SPEED, true);
                        else
                            printLine("They aren't fun.", 0.0f, READ_SPEED, true);
                        currentLine--;
                    }
                    else if (subject.Equals("swing"))
                    {
                        if (!ZPlayerPrefs.HasKey("usedSwing"))
                            printLine("It looks fun.", 0.0f, READ_SPEED, true);
                        else
                            printLine("It isn't fun.", 0.0f, READ_SPEED, true);
                        currentLine--;
                    }
                    else if (subject.Equals("seesaw"))
                    {
                        printLine("It looks like it hasn't been played with in years.", 0.0f, READ_SPEED, true);
                        currentLine--;
                    }
                    else if (subject.Equals("doll"))
                    {
                        // The doll text follows hasPlaygroundKey, usedDoll and usedSwing, from
                        // most to least advanced.
                        if (!ZPlayerPrefs.HasKey("hasPlaygroundKey"))
                        {
                            if (!ZPlayerPrefs.HasKey("usedDoll"))
                            {
                                if (!ZPlayerPrefs.HasKey("usedSwing"))
                                    printLine("It is patiently sitting in the swing as if it's waiting for someone.", 0.0f, READ_SPEED, true);
                                else
                                    printLine("Its head is still looking towards the swing you used.", 0.0f, READ_SPEED, true);
                            }
                            else
                            {
                                printLine("The dolls are calmly staring forward.", 0.0f, READ_SPEED, true);
                            }
                        }
                        else
                        {
                            printLine("One of the dolls sits with its chest ripped open.", 0.0f, READ_SPEED, true);
                        }
                        currentLine--;
                    }
                    else if (subject.Equals("dolls") && ZPlayerPrefs.HasKey("usedDoll"))
                    {
                        if (!ZPlayerPrefs.HasKey("hasPlaygroundKey"))
                        {
                            printLine("The dolls are calmly staring forward.", 0.0f, READ_SPEED, true);
                        }
                        else
                        {
                            printLine("One of the dolls sits with its chest ripped open.", 0.0f, READ_SPEED, true);
                        }
                        currentLine--;
                    }
                    else if (subject.Equals("house"))
                    {
                        ZPlayerPrefs.SetInt("previousLine", currentLine);
                        currentLine = 519;
                        canChangeLine = true;
                    }
                    else if (subject.Equals("pond"))
                    {
                        printLine("A murky pond sloshes quietly behind the house. You can see a small dock is there, too.", 1.0f, READ_SPEED, true);
                        currentLine--;
                    }
                    else if (subject.Equals("shed"))
                    {
                        printLine("Drab and tiny, the shed looks like it’s been here much longer than the house.", 1.0f, READ_SPEED, true);
                        currentLine--;
                    }
                }
                else if (actionType.Equals("use"))
                {
                    if (subject.Equals("seesaw"))
                    {
                        // The seesaw scene runs until shedLightOn is set at its end.
                        if (!ZPlayerPrefs.HasKey("shedLightOn"))
                        {
                            currentLine = 584;
                            canChangeLine = true;
                        }
                        else
                        {
                            printLine("You don't want to play on the seesaw anymore. It's no fun by yourself.", 0.0f, READ_SPEED, true);
                            currentLine--;
                        }
                    }
                    else if (subject.Equals("swings") || subject.Equals("swing"))
                    {
                        // usedSwing is set before the scene so it only plays once per save.
                        if (!ZPlayerPrefs.HasKey("usedSwing"))
                        {
                            currentLine = 591;
                            canChangeLine = true;
                            // Set here, not in the scene, so the text at 591 decides alone whether
                            // a seat is free.
                            ZPlayerPrefs.SetInt("usedSwing", 1);
                        }
                        else
                        {
                            printLine("You don't like swings anymore.", 0.0f, READ_SPEED, true);
                            currentLine--;
                        }
                    }
                    else if (subject.Equals("sandbox"))
                    {
                        // usedSandbox is set before the scene, so the plain sandbox dig plays
                        // once.
                        if (!ZPlayerPrefs.HasKey("usedSandbox"))
                        {
                            ZPlayerPrefs.SetInt("usedSandbox", 1);
                            currentLine = 596;
                            canChangeLine = true;
                        }
                        else
                        {
                            printLine("You don't want to play in the sandbox anymore. It will just make you sad.", 0.0f, READ_SPEED, true);
                            currentLine--;
                        }
                    }
                    else if (subject.Equals("shovel") && inventory.Contains("shovel"))
                    {
                        // GetInt returns 0 when tookBulb was never set, so the shovel finds a bulb
                        // at 604 until one has been found by either route.
                        if(ZPlayerPrefs.GetInt("tookBulb") == 0)
                            currentLine = 604;
                        else
                            currentLine = 608;
                        canChangeLine = true;
                    }
                    else if (subject.Equals("doll") && inventory.Contains("doll"))
                    {
                        // Placing the doll runs 611 to 613, which set usedDoll.
                        currentLine = 611;
                        canChangeLine = true;
                    }
                }
                else if (input.ToLower().Contains("sit") && input.ToLower().Contains("swings") || input.ToLower().Contains("sit") && input.ToLower().Contains("swing") ||
                         input.ToLower().Contains("play") && input.ToLower().Contains("swings") || input.ToLower().Contains("play") && input.ToLower().Contains("swing"))
                {
                    // Free text such as "sit on the swing" works the same as using it.
                    if (!ZPlayerPrefs.HasKey("usedSwing"))
                    {
                        currentLine = 591;
                        canChangeLine = true;
                        ZPlayerPrefs.SetInt("usedSwing", 1);
                    }
                    else
                    {
                        printLine("You don't like swings anymore.", 0.0f, READ_SPEED, true);
                        currentLine--;
                    }
                }
                else if (input.ToLower().Contains("sit") && input.ToLower().Contains("seesaw") || input.ToLower().Contains("play") && input.ToLower().Contains("seesaw"))
                {
                    if (!ZPlayerPrefs.HasKey("shedLightOn"))
                    {
                        currentLine = 584;
                        canChangeLine = true;
                    }
                    else
                    {
                        printLine("You don't want to play on the seesaw anymore. It's no fun by yourself.", 0.0f, READ_SPEED, true);
                        currentLine--;
                    }
                }
                else if (input.ToLower().Contains("dig") && input.ToLower().Contains("sandbox") || input.ToLower().Contains("play") && input.ToLower().Contains("sandbox"))
                {
                    if (!ZPlayerPrefs.HasKey("usedSandbox"))
                    {
                        ZPlayerPrefs.SetInt("usedSandbox", 1);
                        currentLine = 596;
                        canChangeLine = true;
                    }
                    else
                    {
                        printLine("You don't want to play in the sandbox anymore. It will just make you sad.", 0.0f, READ_SPEED, true);
                        currentLine--;
                    }
                }
            }

            //LINE 106
            else if (currentLine == 106)
            {
                // Hidden place input: leave and move back go through 1073, the box and keypad have
                // their own scenes.
                if (input.ToLower().Contains("leave"))
                {
                    // destination is set, but 1073 returns through Adventure_Checkpoint, the last
                    // scene entered before the trip.
                    destination = prevLocation;
                    currentLine = 1073;
                    canChangeLine = true;
                }
                else if (actionType.Equals("move") && subject.Contains("back"))
                {
                    destination = prevLocation;
                    currentLine = 1073;
                    canChangeLine = true;
                }
                else if (actionType.Equals("grab"))
                {
                    // Contains, so any subject containing "box" matches.
                    if (subject.Contains("box"))
                    {
                        currentLine = 1067;
                        canChangeLine = true;
                    }
                }
                else if (actionType.Equals("observe"))
                {
                    if (subject.Equals("box"))
                    {
                        currentLine = 1066;
                        canChangeLine = true;
                    }
                    else if (subject.Equals("keypad"))
                    {
                        // chamberDoorUnlocked selects the keypad description.
                        if (ZPlayerPrefs.HasKey("chamberDoorUnlocked"))
                            printLine("The numbers have been replaced with the letters: F U N.", 1.0f, READ_SPEED, true);
                        else
                            printLine("It has three slots where numbers can be changed.", 1.0f, READ_SPEED, true);
                        currentLine--;
                    }
                }
                else if (actionType.Equals("use"))
                {
                    if (subject.Equals("keypad"))
                    {
                        // An unlocked box makes the keypad unnecessary; otherwise 107 starts
                        // keypad entry.
                        if (ZPlayerPrefs.HasKey("hiddenBoxUnlocked"))
                        {
                            printLine("There is no need. The BOX is already unlocked.", 0.05f, READ_SPEED, true);
                            currentLine--;
                        }
                        else
                        {
                            currentLine = 107;
                            canChangeLine = true;
                        }
                    }
                    else if (subject.Contains("box"))
                    {
                        // Using the box runs 1068, which blocks or leads to the blackout.
                        currentLine = 1068;
                        canChangeLine = true;
                    }
                }
            }

            //LINE 108
            else if (currentLine == 108)
            {
                // Spaces are removed before comparing, so "4 7 2" matches a code of "472";
                // punctuation was already stripped.
                if (input.Replace(" ", string.Empty).Equals(ZPlayerPrefs.GetString("keyCode")))
                {
                    currentLine = 112;
                    canChangeLine = true;
                }
                else if (input.ToLower().Contains("leave"))
                {
                    printLine("You are no longer using the KEYPAD.", 0.05f, READ_SPEED, true);
                    currentLine = 105;
                }
                else
                {
                    // A wrong code runs 109 and 110, which print and return to this input.
                    currentLine++;
                    canChangeLine = true;
                }
            }

            //LINE 111
            else if (currentLine == 111)
            {
                // Whole-input match against the yes and no lists, unlike inputContains.
                if (yesResponses.Contains(input.ToLower()))
                {
                    currentLine = 107;
                    canChangeLine = true;
                }
                else if (noResponses.Contains(input.ToLower()))
                {
                    printLine("You are no longer using the KEYPAD.", 0.05f, READ_SPEED, true);
                    // 103 leads to 104, which redescribes the box, then the reminder and the input
                    // at 106.
                    currentLine = 103;
                }
                else
                {
                    printLine("Invalid response.", 0.05f, READ_SPEED, true);
                    currentLine--;
                }
            }
        }

        // Fallback: reached only when nothing printed or jumped, i.e. the input was not
        // understood.
        if (!canChangeLine && !isPrinting)
        {
            // quit already set isQuitting, so it gets no error reply.
            if (!input.Equals("quit"))
            {
                // No action word matched at all.
                if (action.Equals(string.Empty))
                {
                    // Blank if empty after trimming, or if the first whitespace-split piece is
                    // empty, as with a leading space in " go".
                    bool isBlank = input.Trim().Length == 0 || input.Split()[0].Trim().Length == 0;
                    // Every third unrecognised input adds the HELP reminder and resets the count;
                    // three bad inputs in a row give two plain replies and then the one with the
                    // reminder.
                    if (failedAttempts >= 2)
                    {
                        if (isBlank)
                            printLine("Command is invalid.", 0.0f, READ_SPEED, false);
                        else
                            printLine("I don't know the action '" + input.Split()[0] + " '.", 0.0f, READ_SPEED, false);
                        printLine("Reminder: You can type HELP at any time for assistance.", 0.0f, READ_SPEED, true);
                        failedAttempts = 0;
                    }
                    else
                    {
                        if (isBlank)
                            printLine("Command is invalid.", 0.0f, READ_SPEED, true);
                        else
                            printLine("I don't know the action '" + input.Split()[0] + " '.", 0.0f, READ_SPEED, true);
                        failedAttempts++;
                    }
                }
                else if (subject.Equals(string.Empty))
                {
                    // An action with nothing after it gets a verb-specific reply.
                    if (actionType.Equals("move"))
                        printLine("You don't know where to go.", 0.0f, READ_SPEED, true);
                    else if (actionType.Equals("use"))
                        printLine("You don't know what to use.", 0.0f, READ_SPEED, true);
                    else if (actionType.Equals("observe"))
                        printLine("You don't know what to look at.", 0.0f, READ_SPEED, true);
                    else if (actionType.Equals("grab"))
                        printLine("You don't know what to grab.", 0.0f, READ_SPEED, true);
                    // A recognised action resets the count of failed inputs.
                    failedAttempts = 0;
                }
                else
                {
                    // An action with a subject that no handler took.
                    if (actionType.Equals("move"))
                    {
                        // Moving to a listed object means it is already here; otherwise the place
                        // is reported as not existing.
                        if (objectsInScene.Contains(subject.ToLower()))
                            printLine("You are already near the " + subject.ToLower() + ".", 0.0f, READ_SPEED, true);
                        else if (subject.ToLower().Replace(" ", string.Empty).Length == 0)
                            printLine("You don't know what to look at.", 0.0f, READ_SPEED, true);
                        else
                            printLine("There is no '" + subject.ToLower() + " ' to go to.", 0.0f, READ_SPEED, true);
                    }
                    else if (actionType.Equals("use"))
                    {
                        // Searches the inventory by substring, so subject "pole" finds "fishing
                        // pole" and names the full item.
                        bool found = false;
                        foreach (string item in inventory)
                        {
                            // The first item containing the subject wins.
                            if (item.Contains(subject))
                            {
                                printLine("You don't need to use the " + item + " right now.", 0.0f, READ_SPEED, true);
                                found = true;
                                break;
                            }
                        }
                        if (!found)
                            printLine("You don't have a '" + subject + " ' to use.", 0.0f, READ_SPEED, true);
                    }
                    else if (actionType.Equals("observe"))
                    {
                        // Listed objects are unremarkable; anything else does not exist here.
                        if (objectsInScene.Contains(subject))
                            printLine("There's nothing special about it.", 0.0f, READ_SPEED, true);
                        else
                            printLine("There is no '" + subject.ToLower() + " ' to look at.", 0.0f, READ_SPEED, true);
                    }
                    else if (actionType.Equals("grab"))
                    {
                        if (objectsInScene.Contains(subject))
                            printLine("You cannot take the " + subject + ".", 0.0f, READ_SPEED, true);
                        else
                            printLine("There is no '" + subject + " ' to take.", 0.0f, READ_SPEED, true);
                    }
                    failedAttempts = 0;
                }
                // Every fallback reply steps back so the same prompt returns after it.
                currentLine--;
            }
        }
        else if (ZPlayerPrefs.HasKey("handIsGone"))
        {
            // Runs for every input that was handled, meaning it printed or jumped, but not for
            // inputs that returned earlier. Starting from 6, the hand comes back when getInput
            // next finds handTurns at 0 or below.
            ZPlayerPrefs.SetInt("handTurns", ZPlayerPrefs.GetInt("handTurns") - 1);
        }
    }

    /// <summary>
    /// Uniform pick from phrases.
    /// </summary>
    private string randomPhrase(string[] phrases)
    {
        // The int overload of Range excludes phrases.Length, so every index is valid for a
        // non-empty array.
        return phrases[UnityEngine.Random.Range(0, phrases.Length)];
    }

    /// <summary>
    /// Finds an action and its subject. Two-word actions are tried first over adjacent pairs; only
    /// if none matched are single words tried.
    /// </summary>
    private void checkAction(string input)
    {
        // Reset on every call, so a failed parse leaves all three empty.
        action = string.Empty;
        actionType = string.Empty;
        subject = string.Empty;
        // Split() with no arguments splits on whitespace, and consecutive spaces give empty words.
        string[] words = input.Split();

        // The pair scan needs at least three words, since the subject is the word after the pair.
        if (words.Length > 2)
        {
            // Stops two short of the end so words[i + 2] exists; a later pair overwrites an
            // earlier match.
            for(int i = 0; i < words.Length - 2; i++)
            {
                // E.g. "walk to pond": pair "walk to" matches moveActions, subject "pond".
                string wordPair = words[i] + " " + words[i+1];
                foreach(string s in moveActions)
                {
                    if(s.Equals(wordPair))
                    {
                        actionType = "move";
                        action = s;
                        subject = words[i + 2];
                    }
                }
                foreach(string s in grabActions)
                {
                    if(s.Equals(wordPair))
                    {
                        actionType = "grab";
                        action = s;
                        subject = words[i + 2];
                    }
                }
                foreach(string s in observeActions)
                {
                    if(s.Equals(wordPair))
                    {
                        actionType = "observe";
                        action = s;
                        subject = words[i + 2];
                    }
                }
            }
        }

        // The word scan runs only when no pair matched.
        if(action.Equals(string.Empty))
        {
            // Every word is checked against all four lists, the last match winning; e.g. "use
            // lantern" gives use and lantern, "go shed" gives move and shed.
            for (int i = 0; i < words.Length; i++)
            {
                foreach (string s in moveActions)
                {
                    if (words[i].Equals(s))
                    {
                        actionType = "move";
                        action = s;
                        // A match on the last word leaves subject empty, which the fallback
                        // reports as not knowing what to act on.
                        if (i < words.Length - 1)
                            subject = words[i + 1];
                    }
                }
                foreach (string s in grabActions)
                {
                    if (words[i].Equals(s))
                    {
                        actionType = "grab";
                        action = s;
                        if (i < words.Length - 1)
                            subject = words[i + 1];
                    }
                }
                foreach (string s in useActions)
                {
                    if (words[i].Equals(s))
                    {
                        actionType = "use";
                        action = s;
                        if (i < words.Length - 1)
                            subject = words[i + 1];
                    }
                }
                foreach (string s in observeActions)
                {
                    if (words[i].Equals(s))
                    {
                        actionType = "observe";
                        action = s;
                        if (i < words.Length - 1)
                            subject = words[i + 1];
                    }
                }
            }
        }

    }

    /// <summary>
    /// Looks only at the first character and only at lowercase a, e, i, o, u, so "owl" gets "an"
    /// and "Owl" gets "a"; the word must be non-empty.
    /// </summary>
    private bool beginsWithVowel(string word)
    {
        // Reads word[0], so an empty string has no first character to test.
        switch (word[0])
        {
            case 'a':
                return true;
            case 'e':
                return true;
            case 'i':
                return true;
            case 'o':
                return true;
            case 'u':
                return true;
        }
        return false;
    }

    /// <summary>
    /// Send the terminal a line of input from the player.
    /// </summary>
    private void getInput()
    {
        // Once the hand countdown has run out, the input is replaced by the return scene:
        // previousLine stores this input step, handIsGone is removed so it happens once, and 542
        // runs next frame.
        if(ZPlayerPrefs.HasKey("handIsGone") && ZPlayerPrefs.GetInt("handTurns") <= 0)
        {
            // 545 subtracts one from this, so the script comes back to this same input after the
            // scene.
            ZPlayerPrefs.SetInt("previousLine", currentLine);
            // Removing the key also stops the countdown in checkInput.
            ZPlayerPrefs.DeleteKey("handIsGone");
            currentLine = 542;
            canChangeLine = true;
        }
        else
        {
            // Pauses the script until checkInput jumps or prints.
            canChangeLine = false;
            // The field is created under out_parent so it scrolls and is cleared with the printed
            // lines.
            GameObject input = Instantiate(inputField, out_parent);
            input.name = "Input_" + currentLine;
            // childCount - 2 is the line before the new field, which is last; the field goes one
            // lineSpacing from it, so at least one earlier line must exist.
            input.transform.localPosition = new Vector2(out_parent.GetChild(out_parent.childCount - 2).transform.localPosition.x,
                out_parent.GetChild(out_parent.childCount - 2).transform.localPosition.y + lineSpacing);
            // The field's InputController calls back into this component.
            input.GetComponent<InputController>().m_textAdventure = gameObject.GetComponent<TextAdventure>();
            scroller.GetComponent<ScrollRectFixed>().JumpToEnd();
        }
    }

    /// <summary>
    /// Case-insensitive match of each word, or each word with its neighbour, against keyWords;
    /// returns on the first hit and stores it in keyword.
    /// </summary>
    private bool inputContains(string input, string[] keyWords)
    {
        // Whitespace split, the same as checkAction.
        string[] sentence = input.Split();
        for (int i = 0; i < sentence.Length; i++)
        {
            for (int j = 0; j < keyWords.Length; j++)
            {
                // Single-word hit, e.g. "nope" in "nope not today".
                if (sentence[i].ToLower().Equals(keyWords[j].ToLower()))
                {
                    // keyword keeps the word as typed.
                    keyword = sentence[i];
                    return true;
                }
                else
                {
                    // The pair test needs a following word, which i < Length - 1 guarantees; e.g.
                    // "of course" matches as a pair.
                    if (sentence.Length > 1 && i < sentence.Length - 1 && (sentence[i].ToLower() + " " + sentence[i + 1].ToLower()).Equals(keyWords[j].ToLower()))
                    {
                        keyword = sentence[i].ToLower() + " " + sentence[i + 1].ToLower();
                        return true;
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Called by the terminal. Prints a line of text to the terminal.
    /// </summary>
    private void printLine(string output, float delay = 0.0f, float typeSpeed = 0.015f, bool lastLine = false, bool isBuddy = false)
    {
        // Every print pauses the script: canChangeLine goes false here and isPrinting true below.
        canChangeLine = false;
        // Keeps the output to about 50 lines by destroying the oldest child. Destroy takes effect
        // at the end of the frame, so the count and sibling positions read below still include it.
        if (out_parent.childCount > 50)
        {
            Destroy(out_parent.GetChild(0).gameObject);
        }
        GameObject myLine;
        // isBuddy selects the buddyField prefab instead of outputField.
        if(isBuddy)
            myLine = Instantiate(buddyField, out_parent);
        else
            myLine = Instantiate(outputField, out_parent);

        myLine.name = "Output_" + currentLine;

        // The first line under an empty parent sits at the origin.
        if (out_parent.childCount > 1)
        {
            //Set the position of myLine by the position of the last line
            myLine.transform.localPosition = new Vector2(out_parent.GetChild(out_parent.childCount - 2).transform.localPosition.x,
                out_parent.GetChild(out_parent.childCount - 2).transform.localPosition.y + lineSpacing);
        }
        else
            myLine.transform.localPosition = Vector2.zero;

        // Marks a print in progress, which checkInput reads as a handled input.
        isPrinting = true;

        // The TextPrinter gets the Terminal component. lastLine here is the parameter, not the
        // field of the same name used by the well scene.
        myLine.GetComponent<TextPrinter>().m_terminal = gameObject.GetComponent<Terminal>();
        myLine.GetComponent<TextPrinter>().Print(output, delay, typeSpeed, lastLine);
        scroller.GetComponent<ScrollRectFixed>().JumpToEnd();

        // Periods and commas become spaces so "house." still matches as a word.
        string[] outputWords = output.Replace(".", " ").Replace(",", " ").Split();

        // Case-sensitive: "house" and "HOUSE" each get an overlay, "House" gets none. The overlay
        // is a second line at the same position printing only that word, every other character
        // turned into a space so it lines up.
        if (outputWords.Contains("house"))
        {
            // Created under the same parent as the main line and moved to its position.
            GameObject houseLine = Instantiate(outputField, myLine.transform.parent);
            houseLine.transform.position = myLine.transform.position;
            string[] split = output.Replace(".", " ").Replace(",", " ").Split();
            string result = string.Empty;
            // E.g. "the house is" becomes four spaces, "house", three spaces: twelve characters,
            // the same as the original, so the word sits over the same column.
            for (int i = 0; i < split.Length; i++)
            {
                // Each other word becomes spaces for its characters plus one for the separator
                // after it.
                if (!split[i].Equals("house"))
                {
                    foreach (char c in split[i])
                        result += " ";
                    result += " ";
                }
                else
                    result += "house";
            }
            // Logs the overlay string.
            print(result);
            // The overlay is marked isHouseText and printed with false as its last-line flag,
            // unlike the main line, which carries the caller's flag.
            houseLine.GetComponent<TextPrinter>().isHouseText = true;
            houseLine.GetComponent<TextPrinter>().m_terminal = gameObject.GetComponent<Terminal>();
            houseLine.GetComponent<TextPrinter>().Print(result, delay, typeSpeed, false);
        }

        // The same overlay for the uppercase word, so a line holding both forms gets two overlays.
        if (outputWords.Contains("HOUSE"))
        {
            GameObject houseLine = Instantiate(outputField, myLine.transform.parent);
            houseLine.transform.position = myLine.transform.position;
            string[] split = output.Replace(".", " ").Replace(",", " ").Split();
            string result = string.Empty;
            for (int i = 0; i < split.Length; i++)
            {
                if (!split[i].Equals("HOUSE"))
                {
                    foreach (char c in split[i])
                        result += " ";
                    result += " ";
                }
                else
                    result += "HOUSE";
            }
            print(result);
            houseLine.GetComponent<TextPrinter>().isHouseText = true;
            houseLine.GetComponent<TextPrinter>().m_terminal = gameObject.GetComponent<Terminal>();
            houseLine.GetComponent<TextPrinter>().Print(result, delay, typeSpeed, false);
        }
    }

    /// <summary>
    /// Uppercases the first character and lowercases the rest, e.g. "sPOT" becomes "Spot".
    /// </summary>
    private string FirstCharToUpper(string s)
    {
        // Check for empty string.  
        if (string.IsNullOrEmpty(s))
        {
            return string.Empty;
        }
        // Return char and concat substring.  
        return char.ToUpper(s[0]) + s.Substring(1).ToLower();
    }
    /// <summary>
    /// Removes every output and input line, resets the scroll, and moves to the next step with
    /// canChangeLine set, so the script goes on next frame.
    /// </summary>
    private void clearScreen()
    {
        // Paused only for the duration of this call; the end of the method sets it true again.
        canChangeLine = false;
        foreach (Transform child in out_parent)
        {
            Destroy(child.gameObject);
        }
        // Scroll is reset after the children are queued for destruction.
        scroller.GetComponent<ScrollRectFixed>().ResetScroll();
        scroller.GetComponent<ScrollRectFixed>().JumpToEnd();
        // clearScreen advances the step itself, so steps that call it need no jump.
        currentLine++;
        canChangeLine = true;
    }

    /// <summary>
    /// Adds to the 2D inventory each dictionary item whose id equals an inventory name, ignoring
    /// case.
    /// </summary>
    private void transferItemsTo2D()
    {
        foreach (string itemName in inventory)
        {
            // Each inventory entry scans the whole dictionary, so an item held twice, such as two
            // keys, is added twice.
            foreach (ItemIDObjectPair pair in Player2DInventory.Inventory.GetComponent<ItemDictionary>().allItems)
            {
                // ToLower on both sides makes "Lantern" and "lantern" match.
                if (pair.id.ToLower().Equals(itemName.ToLower()))
                {
                    Player2DInventory.Inventory.AddInventoryItem(Player2DInventory.Inventory.GetComponent<ItemDictionary>().GetItem(pair.item));
                }
            }
        }
    }
}
