/*
 * Keyboard text-entry box. Update appends typed characters to currentInput, handles backspace
 * (including holding it) and Enter, and blinks a caret. UpdateText rewraps the whole input for
 * display, and UpdateBlinker rebuilds the caret so it sits after the last character. On Enter with
 * non-blank input, SubmitInput runs: subclasses override it to report a response to the listener
 * and then call the base, which has the listener's NPC parse its prefs and read its message box
 * before the box closes. SetupBox resets all of this on every enable.
 */
using System.Collections.Generic;
using UnityEngine;

public class InputBox : MonoBehaviour
{
    TextMesh text;
    TextMesh blinker;
    GameObject portrait;
    protected string currentInput;
    float blinkTimer;
    float blinkTime = 0.25f;
    protected int maxLetters = 26;
    [SerializeField]
    protected int maxTotal;

    float backSpaceTime = 0.4f;
    bool holdingBackSpace;
    float backSpaceTimer;

    string newText;

    public Event_OpenInputBox listener;

    private void OnEnable()
    {
        // An unset maxTotal defaults to three full lines plus two: 26 × 3 + 2 = 80 characters.
        if(maxTotal == 0)
            maxTotal = maxLetters * 3 + 2;

        SetupBox();
    }

    protected void SetupBox()
    {
        // Expects child 0 to hold the text mesh at its child 1 and the portrait at its child 2,
        // with the caret mesh as the text's first child.
        text = transform.GetChild(0).GetChild(1).GetComponent<TextMesh>();
        portrait = transform.GetChild(0).GetChild(2).gameObject;

        blinker = text.transform.GetChild(0).GetComponent<TextMesh>();
        blinker.gameObject.SetActive(true);
        blinkTimer = blinkTime;

        currentInput = string.Empty;
        text.text = string.Empty;
        blinker.text = "|";
        UpdateText();
        UpdateBlinker();
    }

    private void Update()
    {
        if (PauseController_2D.paused)
        {
            return;
        }

        //Hold backspace
        if (Input.GetKey(KeyCode.Backspace))
        {
            // The first press deletes through the GetKeyDown branch below. After 0.4 s of holding,
            // one more character is deleted each time the 0.025 s timer runs out, at most once per
            // frame.
            if (!holdingBackSpace)
                backSpaceTimer = backSpaceTime;
            holdingBackSpace = true;
            backSpaceTimer -= Time.deltaTime;
            if (backSpaceTimer <= 0)
            {
                BackSpace();
                backSpaceTimer = 0.025f;
            }
        }
        else
        {
            holdingBackSpace = false;
        }

        //Enter
        if ((Input.GetKeyDown(KeyCode.Return) && CheckInput()) || (Input.GetKeyDown(KeyCode.KeypadEnter) && CheckInput()))
        {
            // Reached only for Return or keypad Enter with non-blank input; on blank input those
            // keys fall through to the branches below.
            SubmitInput();
        }
        else if (Input.GetKeyDown(KeyCode.Backspace))
        {
            BackSpace();
        }
        else if (!(Input.GetKey(KeyCode.LeftShift) && Input.GetKey(KeyCode.Return)
            || Input.GetKey(KeyCode.RightShift) && Input.GetKey(KeyCode.Return)
            || Input.GetKey(KeyCode.LeftShift) && Input.GetKey(KeyCode.KeypadEnter)
            || Input.GetKey(KeyCode.RightShift) && Input.GetKey(KeyCode.KeypadEnter)))
        {
            // Reached only on frames where Shift is not held together with Return or keypad Enter.
            // Typing is ignored while backspace is held or once currentInput reaches maxTotal, and
            // each accepted frame also fires the portrait's talking trigger.
            if (Input.inputString.Length > 0 && currentInput.Length < maxTotal && !Input.GetKey(KeyCode.Backspace))
            {
                portrait.GetComponent<Animator>().SetTrigger("friendo_talking");
                currentInput += Input.inputString;
                UpdateText();
                UpdateBlinker();
            }
        }

        //Blinker
        blinkTimer -= Time.deltaTime;
        // Toggles the caret every 0.25 s, so one full blink cycle takes half a second.
        if (blinkTimer <= 0)
        {
            blinkTimer = blinkTime;
            if (blinker.gameObject.activeInHierarchy)
                blinker.gameObject.SetActive(false);
            else
                blinker.gameObject.SetActive(true);
        }
    }

    public virtual void SubmitInput()
    {
        // A box opened without a listener only closes.
        if (listener != null)
        {
            listener.GetComponent<NPC>().ParsePlayerPrefs();
            listener.GetComponent<NPC>().GetNPCMessageBox().Read();
        }
        Destroy(this);
        gameObject.SetActive(false);
    }

    /// <summary>
    /// The base check accepts any input that has at least one non-whitespace character.
    /// </summary>
    public virtual bool CheckInput()
    {
        if (currentInput.Trim().Length > 0)
        {
            return true;
        }
        return false;
    }

    void BackSpace()
    {
        if (currentInput.Length > 0)
        {
            currentInput = currentInput.Remove(currentInput.Length - 1);
            UpdateText();
            UpdateBlinker();
        }
    }

    /// <summary>
    /// Rebuilds newText from the full input on each call. When a line passes maxLetters, a trailing
    /// word shorter than 8 characters moves to a new line, and a longer one is broken where it
    /// stands. Example: with 26 letters per line, typing a 27th letter that ends "the box" moves
    /// "box" down and restarts the counter at 3. Split() also splits on '\n', so only the current
    /// line's last word is measured.
    /// </summary>
    void UpdateText()
    {
        int lettersOnCurrentLine = 0;

        newText = string.Empty;
        print(currentInput);

        foreach (char c in currentInput)
        {
            lettersOnCurrentLine++;
            newText += c;
            if (lettersOnCurrentLine > maxLetters)
            {
                string[] split = newText.Split();
                if(split[split.Length - 1].Length < 8)
                {
                    newText = newText.Substring(0, newText.Length - split[split.Length - 1].Length);
                    newText += "\n";
                    newText += split[split.Length - 1];
                }
                else
                {
                    newText += "\n";
                }
                // The counter restarts at the letters already on the new line (a moved word's).
                lettersOnCurrentLine = newText.Length - newText.LastIndexOf('\n') - 1;
                
            }
        }
        text.text = newText;
        
    }

    public void SetInputBoxEvent(Event_OpenInputBox eventListener)
    {
        listener = eventListener;
    }

    /// <summary>
    /// Mirrors newText with spaces but keeps its newlines, so the "|" lands just after the last
    /// character. This lines up only where every character takes the width of a space.
    /// </summary>
    void UpdateBlinker()
    {
        string newBlinkerText = string.Empty;
        if (newText.Length > 0)
        {
            foreach (char c in newText)
            {
                if (c == '\n')
                    newBlinkerText += '\n';
                else
                    newBlinkerText += " ";
            }
        }
        newBlinkerText += "|";
        blinker.text = newBlinkerText;
    }
}
