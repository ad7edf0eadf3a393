using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Owns the prompt input field: keeps the prefix intact, auto-types scripted input, stores history
/// and submits commands.
/// </summary>
public class InputController : MonoBehaviour
{
	private void Start()
	{
	currentController =this;
		m_Field = GetComponent<InputFieldFixed>();
		// A space held from skipping text would otherwise leak into the new field, so typing
		// starts blocked.
		if (Input.GetKey (KeyCode.Space))
		{
			canType = false;
		}
		else
		{
			canType = true;
		}

		if (m_terminal != null)
		{
			// Lines 0 and up, and below -10 except -59, use a plain ">" prompt; the rest show the
			// working directory.
			if (Terminal.currentLine >= 0 || (Terminal.currentLine < -10 && Terminal.currentLine != -59))
			{
				preText = ">";
			}
			else
			{
				preText = Directory.GetCurrentDirectory () + "\\";
				// Each pass drops the second path segment until the path fits, then inserts "...\"
				// and raises the limit by 50 so the loop ends; with no second segment to drop (no
				// '\' but the last, or an empty one) the path stands as it is.
				while (preText.Length > maxDirectorySize && preText.Split ('\\') [1].Length > 0)
				{
					string[] preTextArray = preText.Split ('\\');
					preText = preTextArray [0] + '\\';
					if (preTextArray.Length >= 2)
					{
						for (int index = 2; index < preTextArray.Length; index++)
						{
							preText += preTextArray [index] + '\\';
						}
					}
					if (preText.Length <= maxDirectorySize)
					{
						preTextArray = preText.Split ('\\');
						preText = preTextArray [0] + '\\';
						preText += "...\\";
						if (preTextArray.Length >= 2)
						{
							for (int index = 2; index < preTextArray.Length; index++)
							{
								if (preTextArray [index].Length > 0)
								{
									preText += preTextArray [index] + '\\';
								}
							}
						}
						maxDirectorySize += 50;
					}
				}
			}
		}
		else
		{
			preText = ">";
		}
		m_Field.ActivateInputField ();
		m_Field.text = preText;
		// The limit counts the prefix, so the player gets maxInputLength characters of their own.
		m_Field.characterLimit = preText.Length + maxInputLength;
		m_Field.caretPosition = preText.Length;
		m_scroller = transform.parent.parent.parent.parent.GetComponent<ScrollRectFixed>();
		// These script lines cap the whole field at 12 characters, prefix included.
		if (Terminal.currentLine == 7 || Terminal.currentLine == 19 || Terminal.currentLine == 42 || Terminal.currentLine == 109)
		{
			m_Field.characterLimit = 12;
		}

		usingInputField = true;
	}

	/// <summary>
	/// Starts typing message into the field by itself after delay seconds; ignored while an
	/// auto-type is running.
	/// </summary>
	public void AutoType (string message, float delay = 0)
	{
		if (!autoTyping)
		{
			m_Field = GetComponent<InputFieldFixed> ();

			m_Field.DeactivateInputField ();
			preText = Directory.GetCurrentDirectory () + "\\";
			while (preText.Length > maxDirectorySize && preText.Split ('\\') [1].Length > 0)
			{
				string[] preTextArray = preText.Split ('\\');
				preText = preTextArray [0] + '\\';
				if (preTextArray.Length >= 2)
				{
					for (int index = 2; index < preTextArray.Length; index++)
					{
						preText += preTextArray [index] + '\\';
					}
				}
				if (preText.Length <= maxDirectorySize)
				{
					preTextArray = preText.Split ('\\');
					preText = preTextArray [0] + '\\';
					preText += "...\\";
					if (preTextArray.Length >= 2)
					{
						for (int index = 2; index < preTextArray.Length; index++)
						{
							if (preTextArray [index].Length > 0)
							{
								preText += preTextArray [index] + '\\';
							}
						}
					}
					maxDirectorySize += 50;
				}
			}
			m_Field.text = preText;
			m_Field.enabled = false;
			autoTyping = true;
			messageIndex = 0;
			autoTypeMessage = message;
			autoTypeDelay = delay;
			usingInputField = false;
			canType = false;
		}

	}

void Update()
	{
			if (doneAutoTyping)
			{
				return;
			}
		if (autoTyping)
		{ //if the gameObject is auto typing, I.E. typing witout the users input.
			canType = false;

			if (m_Field != null)
			{
				m_Field.enabled = false;
			}

			if (autoTypeDelay > 0)
			{
				autoTypeDelay -= Time.deltaTime;
				return;
			}
			else
			{
				typeTimer -= Time.deltaTime;

					if (typeTimer <= 0)
					{
						typeTimer = 0.025f;
						// Stops one character short of the message end, so the final character is
						// never shown.
						if (messageIndex > autoTypeMessage.Length - 2)
						{
							Terminal.canChangeLine = true;
							autoTyping = false;
							doneAutoTyping = true;
						}
                        else
                        {
                            if (m_terminal.GetComponent<AudioSource>().isPlaying)
                            {
                                m_terminal.GetComponent<AudioSource>().Stop();
                            }
                            m_terminal.GetComponent<AudioSource>().pitch = UnityEngine.Random.Range(0.75f, 1.5f);
                            m_terminal.GetComponent<AudioSource>().PlayOneShot(textSound);
                            {
								if (messageIndex < m_Field.text.Length - 2)
								{
									messageIndex++;
								}
							}
						}
					}
				}

			// Rebuilt every frame from the prefix so player keys cannot change the auto-typed
			// text.
			m_Field.text = preText + autoTypeMessage.Substring (0, messageIndex + 1);
			return;

		} else
        { //if not auto moving, we dont have to worry about the auto message. otherwise the text will be different
            if (!canType) //if cant type, then move on
            {
                // Until space is released the field is kept at the bare prefix.
                m_Field.text = preText; //reset the text to default(preText)
                if (!Input.GetKey(KeyCode.Space)) //if the space key isnt being pressed down
                {
                    canType = true; //allow the input to change.
                }
            }
        }

        //this part changes dynamic text colors based 
        #region Dynamic Text Changing

        if (m_terminal != null)
        {
            m_Field.textComponent.color = m_terminal.GetComponent<ColorChanger>().currentTextColor;
            m_Field.caretColor = m_terminal.GetComponent<ColorChanger>().currentTextColor;
        }
        else if (m_textAdventure != null)
        {
            m_Field.textComponent.color = m_textAdventure.GetComponent<ColorChanger>().currentTextColor;
            m_Field.caretColor = m_textAdventure.GetComponent<ColorChanger>().currentTextColor;
        }

		#endregion

		//deals with changing the preText if done improperly
		#region Dealing with PreText

		if (m_Field.caretPosition < preText.Length || m_Field.text [0] != preText [0])
		{
			if (m_Field.text.Length < preText.Length || m_Field.text.Substring (0, preText.Length) != preText)
			{
				m_Field.text = preText + m_Field.text.Substring (m_Field.caretPosition);
			}
			m_Field.caretPosition = preText.Length;
		}

		#endregion

		//checks to see if the InputField is active, and if it is select it and run move it to the position it needs to move to.
		if (m_Field.enabled)
		{
			m_Field.Select ();
		}

		if (changingCaret)
		{
			m_Field.caretPosition = currentCaretPosition;
			changingCaret = false;
		}

		//fixes issue that could confuse/begging the program
		if (Terminal.currentLine == 174 && m_Field.text.ToLower().Equals(">qu"))
		{
			Terminal.currentLine += 1;
			m_Field.enabled = false;
			Terminal.canChangeLine = true;
		}
	}

	private void OnGUI()
	{
		if (m_Field.isFocused)
		{
			usingInputField = true;
            #region returnQuits

            currentText = m_Field.text; //currentText = inputfield text 
            if (Input.GetKey (KeyCode.Return) || Input.GetKey (KeyCode.KeypadEnter)) //if return is pressed
            {
                if (m_Field.text.Length > preText.Length) { //if the input becomes larger than the predefined text size
                    m_scroller.JumpToEnd (); //roll down
                    if (m_terminal != null) //if m_Terminal (the main terminal) isnt null
                    {
                        // History is capped at maxHistoryLength by dropping the oldest entry
                        // first.
                        if (m_terminal.inputList.Count >= maxHistoryLength)
                        {
                            m_terminal.inputList.RemoveAt (0);
                        }
                        // History and the command exclude the prompt prefix.
                        m_terminal.inputList.Add(m_Field.text.Substring(preText.Length)); //input list is the history of the user from pressing up and down
                        m_terminal.checkInput(m_Field.text.Substring(preText.Length)); //send the streamed text to checkInput, which checks if it is a command
                    }
                    else if (m_textAdventure != null)
                    {
                        if (m_textAdventure.inputList.Count >= maxHistoryLength)
                        {
                            m_textAdventure.inputList.RemoveAt (0);
                        }
                        m_textAdventure.inputList.Add(m_Field.text.Substring(preText.Length));
                        m_textAdventure.checkInput(m_Field.text.Substring(preText.Length));
                    }
                    // The field is disabled after submitting, so one Return sends a single
                    // command.
                    m_Field.enabled = false; //stop typing
                    if (!m_Field.IsActive())
                    {
                        usingInputField = false;
                    }
                }
            }
            else if (Input.anyKeyDown && !Input.GetKey (KeyCode.UpArrow) && !Input.GetKey(KeyCode.DownArrow))
            {
            m_scroller.JumpToEnd ();
            }
            #endregion
        }
    }

	public int maxInputLength;
	public int maxHistoryLength;
	public TextAdventure m_textAdventure;
	[SerializeField]
	private string preText;
	private InputFieldFixed m_Field;
	public string input;
	public Terminal m_terminal;
	private ScrollRectFixed m_scroller;
	public static bool usingInputField;
	private string currentText;
	private int currentCaretPosition;
	private bool changingCaret;
	public static InputController currentController;
	private bool canType;
	private float typeTimer = 0.025f;
	private bool autoTyping;
	private float autoTypeDelay;
	private string autoTypeMessage;
	private int messageIndex;
    private bool doneAutoTyping;
    [SerializeField]
    private AudioClip textSound;
    [SerializeField]
    private int maxDirectorySize = 20;
}
