using UnityEngine;

/// <summary>
/// Hands the typed name to the NumbleyBirthdayManager beside the listener's NPC, which inserts
/// its answer before the talk reads on.
/// </summary>
public class Birthday_InputBox : InputBox
{
    public override void SubmitInput()
    {
        listener.GetComponent<NumbleyBirthdayManager>().SubmitCharacter(currentInput);
        base.SubmitInput();
    }
}
