/*
 * Captures the configured memory through MemoryManager on the first trigger only; after that the
 * captured flag makes triggers just end the event.
 */
using UnityEngine;

public class Event_CaptureMemory : NPC_Event
{
    [SerializeField] MemoryManager.MemoryID id;
    bool captured;

    public override void DoEvent()
    {
        Capture();
        EndEvent();
    }

    void Capture()
    {
        if (!captured)
        {
            MemoryManager.CaptureMemory(id);
        }

        captured = true;
    }
}
