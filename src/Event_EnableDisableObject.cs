/*
 * Applies a delayed change to a target object. DoEvent arms a countdown of delay seconds and ends
 * the event at once, and Update applies the setting when the countdown runs out. Disable
 * deactivates the object, Enable activates it, and DisableAfter only sets the NPC's disableAfter
 * flag. Nothing is armed when no object is set.
 */
using UnityEngine;

public class Event_EnableDisableObject : NPC_Event
{
    [SerializeField] GameObject objectToModify;
    public enum Setting { Enable, Disable, DisableAfter }
    public Setting setting;

    [SerializeField] float delay;
    float curDelay;
    bool active;

    public void Set(GameObject g)
    {
        objectToModify = g;
    }

    // Update is called once per frame
    void Update()
    {
        if (active)
        {
            if (curDelay > 0)
            {
                // Counts down in scaled time, so a changed Time.timeScale stretches or shortens
                // the wait; with delay 0 the change happens on the first Update after DoEvent.
                curDelay -= Time.deltaTime;
            }
            else
            {
                if (setting == Setting.Disable)
                {
                    objectToModify.SetActive(false);
                } else if (setting == Setting.DisableAfter)
                {
                    GetComponent<NPC>().disableAfter = true;
                } else
                {
                    objectToModify.SetActive(true);
                }
                active = false;
            }
        }
    }

    public override void DoEvent()
    {
        if (objectToModify != null)
        {
            curDelay = delay;
            active = true;
        }
        EndEvent();
    }
}
