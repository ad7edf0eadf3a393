/*
 * When enabled, turns on each listed CharacterSpriteInterpolater and runs Setup and then
 * UpdateSprite on it, but only if the saved DaroldSaved value is 1 or force is set.
 */
using UnityEngine;

public class GooganColorCheck : MonoBehaviour
{
    [SerializeField]
    CharacterSpriteInterpolater[] interpolaters;
    [SerializeField]
    bool force;
    private void OnEnable()
    {
        if(ZPlayerPrefs.GetInt("DaroldSaved") == 1 || force)
        {
            foreach(CharacterSpriteInterpolater interpolater in interpolaters)
            {
                interpolater.enabled = true;
                interpolater.Setup();
                interpolater.UpdateSprite();
            }
        }
    }
}
