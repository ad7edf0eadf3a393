/*
 * Writes a random sum into the NPC's third dialogue message, which must exist, then ends the
 * event.
 */
using UnityEngine;

public class CalculatorController : NPC_Event
{
    public override void DoEvent()
    {
        // Integer Random.Range excludes its upper bound, so each addend is 1 to 10 and calcTot 2
        // to 20.
        int rand1 = Random.Range(1, 11);
        int rand2 = Random.Range(1, 11);
        int calcTot = rand1 + rand2;
        GetComponent<NPC>().GetDialogue()[2].text = "Who knew that " + rand1 + " + " + rand2 + " = " + calcTot + "?";
        EndEvent();
    }
}
