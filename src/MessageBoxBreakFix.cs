/*
 * Scrambles the text of the MessageBox on this object into random characters, then settles it from
 * left to right. After a half-second delay, fixIndex advances one character every 0.025 seconds
 * while it is at most the text length. Only positions from fixIndex onward are overwritten.
 * Scrambling runs every 0.025 seconds, first after 0.05, and also whenever the box's text differs
 * from the copy taken at the last scramble.
 */
using UnityEngine;

public class MessageBoxBreakFix : MonoBehaviour
{
    private MessageBox myBox;
    private string currentString;

    private int fixIndex;
    private float randomizeTimer = 0.05f;
    private float fixDelay = 0.5f;
    private float fixTimer = 0.025f;
    // Use this for initialization
    void Start()
    {
        myBox = GetComponent<MessageBox>();
        currentString = string.Empty;
    }

    // Update is called once per frame
    void LateUpdate()
    {
        if (fixIndex <= myBox.GetCurrentString().Length)
        {
            if (fixDelay > 0)
            {
                fixDelay -= Time.deltaTime;
            }
            else
            {
                fixTimer -= Time.deltaTime;
                if (fixTimer <= 0)
                {
                    fixTimer = 0.025f;
                    fixIndex++;
                }
            }
        }

        randomizeTimer -= Time.deltaTime;
        if (randomizeTimer <= 0 || currentString != myBox.GetCurrentString())
        {
            randomizeTimer = 0.025f;
            RandomizeLetters();
            currentString = myBox.GetCurrentString();
        }

    }

    void RandomizeLetters()
    {
        // Once fixIndex has passed the end of the text, scrambling stops for good, since fixIndex
        // no longer advances either.
        if (fixIndex > myBox.GetCurrentString().Length)
        {
            return;
        }

        if (myBox.GetCurrentString().Length > 0)
        {
            char[] charArray = myBox.GetCurrentString().ToCharArray();
            for (int i = fixIndex; i < charArray.Length; i++)
            {
                charArray[i] = GetRandomLetter();
            }
            myBox.SetText(new string(charArray));
        }
    }

    char GetRandomLetter()
    {
        // The integer overload excludes its maximum, so this yields character codes 32 through
        // 122.
        return (char)Random.Range(32, 123);
    }
}
