/*
 * Reveals its child error objects one at a time in hierarchy order, every 0.25 seconds from the
 * first frame, shaking all of them, and publishes itself statically so the crash sequence can hide
 * them.
 */
using UnityEngine;

public class BadEndingErrorManager : MonoBehaviour
{
    private int index;
    private float timer;
    private float outputTime = 0.25f;

    public static GameObject BadEndingErrors;

    private void Start() {
        BadEndingErrors = gameObject;
    }

    private void Update() {
        foreach (Transform child in transform) {
            child.GetComponent<ObjectShaker>().InitiateShake(0.05f, true);
        }

        if (timer > 0f) timer -= Time.deltaTime;
        
        if (timer <= 0f && index < transform.childCount){
            transform.GetChild(index).gameObject.SetActive(true);
            index++;
            timer = outputTime;
        }
    }


}
