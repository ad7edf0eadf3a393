/*
 * When enabled, hides the monster, sets the main camera's AnalogGlitch scan-line jitter, color
 * drift and horizontal shake to zero, and sets the chase overlay's _DissolveValue to zero, which
 * clears the effects that UndergroundMonster drives.
 */
using UnityEngine;

public class UndergroundDisabler : MonoBehaviour
{
    [SerializeField]
    Transform monster;
    [SerializeField]
    Material monsterOverlay;
    [SerializeField]
    SpriteRenderer chaseBlack;
    private void OnEnable()
    {
        monster.gameObject.SetActive(false);
      Camera.main.GetComponent<Kino.AnalogGlitch>().scanLineJitter = 0f;
      Camera.main.GetComponent<Kino.AnalogGlitch>().colorDrift = 0f;
      Camera.main.GetComponent<Kino.AnalogGlitch>().horizontalShake = 0f;
      chaseBlack.material.SetFloat("_DissolveValue", 0);
    }
}
