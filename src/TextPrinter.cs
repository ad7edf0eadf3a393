using System;
using UnityEngine;
using UnityEngine.UI;

public class TextPrinter : MonoBehaviour
{
	private void Start ()
	{
		// The scroller is found four parents up, so this object must sit at that depth under a
		// ScrollRectFixed.
		m_scroller = transform.parent.parent.parent.parent.GetComponent<ScrollRectFixed>();
		m_scroller.JumpToEnd ();
		charTimer = typeSpeed;
		textRegion = GetComponent<Text> ();
		currentChar = 0;
		canPrint = true;
		reset = false;
	}

	private void Update ()
	{
		// Holding Space sets 0.01 s per character and removes the end delay, except while
		// TextAdventure.currentLine is 632 to 636 or the line contains "....".
		if ((Input.GetKey (KeyCode.Space) && TextAdventure.currentLine < 632 && (!line.Contains ("...."))) || (Input.GetKey (KeyCode.Space) && TextAdventure.currentLine > 636 && (!line.Contains ("...."))))
		{
			typeSpeed = 0.01f;
			delay = 0;
			reset = false;
		}
		else if (!reset)
		{
			// The reset flag restores the Print values only once after Space is released, not
			// every frame.
			typeSpeed = setTypeSpeed;
			delay = setDelay;
			reset = true;
		}
		if (!isHouseText)
		{
			textRegion.color = m_terminal.GetComponent<ColorChanger> ().currentTextColor;
		}
		else
		{
			// House text takes the saved colour directly rather than the possibly mid-fade
			// currentTextColor; an unknown name leaves the colour unchanged.
			switch (ZPlayerPrefs.GetString("Player_Color"))
			{
				case "red":
					textRegion.color = m_terminal.GetComponent<ColorChanger> ().textColors [0];
					break;
				case "blue":
					textRegion.color = m_terminal.GetComponent<ColorChanger> ().textColors [1];
					break;
				case "green":
					textRegion.color = m_terminal.GetComponent<ColorChanger> ().textColors [2];
					break;
				case "yellow":
					textRegion.color = m_terminal.GetComponent<ColorChanger> ().textColors [3];
					break;
				case "orange":
					textRegion.color = m_terminal.GetComponent<ColorChanger> ().textColors [4];
					break;
				case "purple":
					textRegion.color = m_terminal.GetComponent<ColorChanger> ().textColors [5];
					break;
				case "pink":
					textRegion.color = m_terminal.GetComponent<ColorChanger> ().textColors [6];
					break;
			}
		}
		if (canPrint)
		{
			if (currentChar < line.Length)
			{
				// A speed of zero prints the whole line at once.
				if (typeSpeed == 0f)
				{
					textRegion.text = line;
					currentChar = line.Length;
				}
				else
				{
					charTimer -= Time.deltaTime;
					if (charTimer <= 0f)
					{
                        // Character code 8 deletes the last shown character instead of adding one,
                        // so "ab\bc" ends up showing "ac".
                        if (line[currentChar] == 8)
                        {
                            textRegion.text = textRegion.text.Substring(0, textRegion.text.Length - 1);
                        }
                        else
                        {
							textRegion.text += line [currentChar];
						}
						charTimer = typeSpeed;
                        currentChar++;
						// A click only starts when none is playing, so fast typing does not stack
						// sounds.
						if (!m_terminal.GetComponent<AudioSource>().isPlaying)
						{
							if (isBuddy)
							{
								m_terminal.GetComponent<AudioSource>().pitch = UnityEngine.Random.Range(0.75f, 1.5f);
							}
							else
							{
								m_terminal.GetComponent<AudioSource>().pitch = 0.85f;
							}
							m_terminal.GetComponent<AudioSource>().PlayOneShot(textSound);
						}
					}
				}
			}
			else
            {
                if (delay > 0f)
                {
                    delay -= Time.deltaTime;
                }
                else {
                    // The Terminal line is advanced if the terminal is active and enabled;
                    // otherwise TextAdventure advances and its isPrinting is cleared.
                    if (isLastLine)
                    {
                        if (m_terminal.isActiveAndEnabled)
                        {
                            Terminal.canChangeLine = true;
							Terminal.currentLine++;
                        }
                        else
                        {
                            TextAdventure.canChangeLine = true;
                            TextAdventure.isPrinting = false;
                            TextAdventure.currentLine++;
                        }
                    }
                    if (Terminal.currentLine > 0 || TextAdventure.currentLine > 0)
                    {
                        // The loop keeps the position of the last '#' in the shown text;
                        // changeIndex stays 0 if there is none.
                        for (int i = 0; i < textRegion.text.Length; i++)
                        {
                            if (textRegion.text[i] == '#')
                            {
                                changeIndex = i;
                            }
                        }
                    }
                    canPrint = false;
                }
            }
		}
		if (Terminal.currentLine >= 89 && changeIndex > 0)
		{
			char[] shownChars = textRegion.text.ToCharArray();
			// The upper bound is exclusive for ints, giving 'a' to 'y'. A '#' at index 0 never
			// flickers because changeIndex must be above 0.
			shownChars[changeIndex] = (char)UnityEngine.Random.Range(97, 122);
			textRegion.text = new string(shownChars);
		}
	}

	/// <summary>
	/// Print only sets the line and its timings; currentChar and canPrint are reset in Start, not
	/// here.
	/// </summary>
	public void Print (string line, float del = 0f, float tSpeed = 0.015f, bool lastLine = false)
	{
		setDelay = del;
		setTypeSpeed = tSpeed;
		this.line = line;
		isLastLine = lastLine;
		typeSpeed = setTypeSpeed;
		delay = setDelay;
	}

	[SerializeField]
	private string line;
	/// <summary>
	/// setTypeSpeed and setDelay keep the values from Print so Update can restore them after Space
	/// speeds things up.
	/// </summary>
	private float setTypeSpeed;
	private float charTimer;
	[SerializeField]
	private float delay;
	private float setDelay;
	private Text textRegion;
	private int currentChar;
	private bool canPrint;
	private bool isLastLine;
	private float typeSpeed = 0.015f;
	private ScrollRectFixed m_scroller;
    public Terminal m_terminal;
    public TextAdventure m_textAdventure;
    public AudioClip textSound;
    public bool isHouseText;
    private int changeIndex;
	[SerializeField]
	private bool isBuddy;
	private bool trackingChapterTime;
	private float currentChapterTime;
	private bool reset;
}
