/*
 * Turns a TV into an NPC event. The first interaction switches it on through the Animator's "On"
 * trigger. Later interactions shorten its dialogue. While it is on, Update fires the trigger again
 * every frame.
 */
using UnityEngine;

public class Bedroom_TV : NPC_Event
{
    private bool on = false;

    public override void DoEvent()
    {
        if (on == true)
        {
            if (GetComponent<NPC>().GetDialogue().Count >= 4)
            {
                GetComponent<NPC>().ChangeText(2, "Still nothing.");
                GetComponent<NPC>().GetDialogue().RemoveAt(1);
            }

        }
        else
        {
            TurnOn();
        }

        EndEvent();
    }

    private void Update()
    {
        // If the tv is on and it is interrupted, turn it back on
        if (on == true)
        {
            TurnOn();
        }
    }

    private void TurnOn()
    {
        on = true;

        GetComponent<Animator>().ResetTrigger("On");
        GetComponent<Animator>().SetTrigger("On");
    }

    private void TurnOff()
    {

    }
}
