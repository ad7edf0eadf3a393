/*
 * Scrambles the text of the MessageBox on the same object. On a short timer, or as soon as the box
 * reports different text, it overwrites random non-space characters with random printable ones and
 * writes the result back with SetText.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.AI;
using System;

public class MessageBoxBreaker : MonoBehaviour
{
    private MessageBox myBox;
    private string currentString;
    [SerializeField] private bool lessIntense;
    /// <summary>
    /// The first scramble comes after 0.05 s and later ones every 0.025 s.
    /// </summary>
    float randomizeTimer = 0.05f;

    // Start is called before the first frame update
    void Start()
    {
        myBox = GetComponent<MessageBox>();
        currentString = string.Empty;
    }

    // Update is called once per frame
    void LateUpdate()
    {
        randomizeTimer -= Time.deltaTime;
        if (randomizeTimer <= 0 || currentString != myBox.GetCurrentString())
        {
            randomizeTimer = 0.025f;
            //randomly set a random character to a random character
            RandomizeLetters();
            // This is stored after SetText, so the next frame compares against what the box now
            // reports.
            currentString = myBox.GetCurrentString();
        }


    }
    private void RandomizeLetters()
    {
        if (myBox != null && myBox.GetCurrentString() != null && myBox.GetCurrentString().Length > 0)
        {
            char[] charArray = myBox.GetCurrentString().ToCharArray();
            // For a 10-character string this picks 1 to 9 attempts. An index can be hit twice and
            // spaces are skipped, so fewer letters may change.
            int times = UnityEngine.Random.Range(1, charArray.Length);
            for (int i = 0; i < times; i++)
            {
                // With lessIntense set, each attempt goes ahead only half the time; otherwise
                // every attempt does.
                if (lessIntense && UnityEngine.Random.Range(0, 2) == 0 || !lessIntense)
                {
                    int letterIndex = UnityEngine.Random.Range(0, charArray.Length);
                    if (charArray[letterIndex] != ' ')
                        charArray[letterIndex] = GetRandomLetter();
                }
            }
            myBox.SetText(new string(charArray));
        }

    }
    private char GetRandomLetter()
    {
        // The upper bound is exclusive, so codes run from 32 to 122: space, digits, punctuation
        // and letters.
        return (char)UnityEngine.Random.Range(32, 123);
    }
}
