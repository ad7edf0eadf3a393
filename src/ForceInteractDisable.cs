/*
 * Each frame, turns off player interaction and locks pausing while enabled.
 */
using UnityEngine;

public class ForceInteractDisable : MonoBehaviour
{
    private void Update()
    {
        Player2D.player.interactEnabled = false;
        PauseController_2D.LockPause();
    }
}
