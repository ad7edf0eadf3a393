/*
 * Checks typed input against a list of accepted words and reports which one matched. SubmitInput
 * sends the matching answer's index to the listener, or answers.Length (one past the last index)
 * when nothing matched, then hands over to the base box. SetAnswer has to be called before a
 * submit, because the list is read there.
 */
using UnityEngine;

public class AnswerResponsePair_InputBox : InputBox
{
	string[] answers;
    int correctAnswerIndex;
    string[] charsToRemove = new string[] { "!", "@", "#", "$", "%", "^", "&", "*", "(", ")", "-", "_", "=", "+", ";", ":", "'", ",", "<", ">", ".", "?", "/", "[", "]", "\\", "\"", "{", "}", "|", "`", "~" };

    public void SetAnswer(string[] answer)
    {
        answers = answer;
    }

    public override void SubmitInput()
    {
        if (inputContains(currentInput, answers))
        {
            listener.InsertResponse(correctAnswerIndex);
        }
        else
        {
            listener.InsertResponse(answers.Length);
        }
        base.SubmitInput();
    }

    /// <summary>
    /// Scans the words from last to first, strips the listed punctuation and compares without
    /// regard to case. An empty answer list counts as a match and leaves correctAnswerIndex as it
    /// was. Example: answers {"yes","no"} and input "No, yes!" gives "yes" first, so the index is
    /// 0.
    /// </summary>
    bool inputContains(string input, string[] answers)
    {
        if (answers.Length == 0)
            return true;

        string[] words = input.Split();

        for(int i = words.Length - 1; i >= 0; i--)
        {
            foreach(string s in charsToRemove)
            {
                words[i] = words[i].Replace(s, string.Empty);
            }

            for(int j = 0; j < answers.Length; j++)
            {
                if(answers[j].ToLower().Equals(words[i].ToLower()))
                {
                    correctAnswerIndex = j;
                    return true;
                }
            }
        }

        return false;
    }
}
