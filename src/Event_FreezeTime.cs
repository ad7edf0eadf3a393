using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Slows time to 1% for one real-time second. The serialized freezeTime is passed in but never
/// read. realtimeSinceStartup is used because scaled time would barely advance.
/// </summary>
public class Event_FreezeTime : NPC_Event
{
    [SerializeField]
    float freezeTime;

    public override void DoEvent()
    {
        StartCoroutine(LateStart(freezeTime));
    }

    private IEnumerator LateStart(float waitTime)
    {
        Time.timeScale = 0.01f;

        float pauseEndTime = Time.realtimeSinceStartup + 1;
        while (Time.realtimeSinceStartup < pauseEndTime)
        {
            yield return 0;
        }

        Time.timeScale = 1f;
        EndEvent();
    }
}
