using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Slows time to 1% for freezeTime real-time seconds (one unless set). realtimeSinceStartup is
/// used because scaled time would barely advance.
/// </summary>
public class Event_FreezeTime : NPC_Event
{
    [SerializeField]
    float freezeTime = 1f;

    public override void DoEvent()
    {
        StartCoroutine(LateStart(freezeTime));
    }

    private IEnumerator LateStart(float waitTime)
    {
        Time.timeScale = 0.01f;

        float pauseEndTime = Time.realtimeSinceStartup + waitTime;
        while (Time.realtimeSinceStartup < pauseEndTime)
        {
            yield return 0;
        }

        Time.timeScale = 1f;
        EndEvent();
    }
}
