/*
 * Each floater starts its own NPC dialogue and increments a count shared through static fields;
 * that count over twelve gives a glitch level for camera color drift, camera shake and this
 * object's constant shake, so later floaters raise the effect for all.
 */
using UnityEngine;

public class NPCFloater : MonoBehaviour
{

    /// <summary>
    /// Static, so every instance reads the level set by the latest Start.
    /// </summary>
    private static float shakeValue;
    private static int initiatedCount;

    [SerializeField]
    private float floatTime = 20f;

    [SerializeField]
    private float floatSpeed = 1f;

    private float curFloatTime = 0f;
    private Vector3 startPos;

    // Use this for initialization
    void Start()
    {
        startPos = this.transform.position;
        curFloatTime = 0f;
        
        this.GetComponent<NPC>().InitiateDialouge(false, true);

        initiatedCount++;

        // Example: the fifth floater gives 5/12 ≈ 0.417 and a colorDrift of 0.0625; Lerp clamps,
        // so from the twelfth floater on every value stays at its maximum.
        shakeValue = initiatedCount / 12f;

        Camera.main.GetComponent<Kino.AnalogGlitch>().colorDrift = Mathf.Lerp(0f, 0.15f, shakeValue);

        this.GetComponent<NPC>().InitiateDialouge(false, true);
        Camera.main.GetComponent<ObjectShaker>().InitiateShake(Mathf.Lerp(0, .075f, shakeValue), true);
    }

    void Update()
    {
        // Re-requested every frame with a larger ceiling, 0.125, than the 0.075 used in Start.
        Camera.main.GetComponent<ObjectShaker>().InitiateShake(Mathf.Lerp(0, .125f, shakeValue), true);
        this.GetComponent<ObjectShaker>().contstantShakeAmount = Mathf.Lerp(0f, 0.1f, shakeValue);
    }
}
