/*
 * Turns componentToModify on or off according to setting, then ends the event; any setting other
 * than Enable disables it.
 */
using UnityEngine;

public class Event_DisableComponent : NPC_Event
{
    public enum Setting { Enable, Disable }

    public Setting setting;
    [SerializeField]  Behaviour componentToModify;

    public override void DoEvent()
    {
        if(setting == Setting.Enable)
        {
            componentToModify.enabled = true;
        }
        else
        {
            componentToModify.enabled = false;
        }
        
        EndEvent();
    }
}
