/*
 * Sets GameController_2D.canSave and calls SaveGame on the other side of the change: before it
 * when disabling, after it when enabling, then ends the event.
 */
using UnityEngine;

public class Event_DisableSaving : NPC_Event
{

    enum MODE { ENABLE, DISABLE }
    [SerializeField] MODE mode;

    public override void DoEvent()
    {
        if (mode == MODE.DISABLE)
        {
            GameController_2D.SaveGame();
            GameController_2D.canSave = false;
        } else if (mode == MODE.ENABLE)
        {
            GameController_2D.canSave = true;
            GameController_2D.SaveGame();
        }

        EndEvent();
    }
}
