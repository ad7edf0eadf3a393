using UnityEngine;

/// <summary>
/// Checks typed input against accepted words with a two-way outcome. Submit sends response 0 when
/// any typed word equals any answer (ignoring case) and response 1 otherwise, then hands over to
/// the base box.
/// </summary>
public class AnswerSpecific_InputBox : InputBox
{
	string[] answers;

    public void SetAnswer(string[] answer)
    {
        answers = answer;
    }

    public override void SubmitInput()
    {
        if (inputContains(currentInput, answers))
        {
            listener.InsertResponse(0);
        }
        else
        {
            listener.InsertResponse(1);
        }
        base.SubmitInput();
    }

    /// <summary>
    /// Words are compared whole, with no punctuation removed, so "yes!" does not match "yes". An
    /// empty answer list always matches.
    /// </summary>
    bool inputContains(string input, string[] answers)
    {
        if (answers.Length == 0)
            return true;

        string[] words = input.Split();

        for(int i = words.Length - 1; i >= 0; i--)
        {
            foreach(string s in answers)
            {
                if(s.ToLower().Equals(words[i].ToLower()))
                {
                    return true;
                }
            }
        }

        return false;
    }
}
