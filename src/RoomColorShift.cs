/*
 * Swaps a room between its colored furniture and a black-and-white version. EnableBW does it
 * instantly; the shift methods run a half-second transition that drifts the player camera's colors
 * and swaps the objects at the midpoint.
 */
using UnityEngine;

public class RoomColorShift : MonoBehaviour
{
    [SerializeField]
    private Transform BlackWhiteTransform;
    private bool transitioningToBW; 
    private bool transitioningToColor;
    /// <summary>
    /// Shared by both transitions and set back to 0.5 when one ends, so each transition gets the
    /// 0.25-second lead before the swap.
    /// </summary>
    private float transitionTimer = 0.5f;

    private void Update() {
        // The swap repeats every frame from 0.25 down to 0, while the drift is held at 0.75 for
        // the whole transition.
        if (transitioningToBW){
            Player3D.player.transform.GetChild(0).GetComponent<Kino.AnalogGlitch>().colorDrift = 0.75f;
            transitionTimer -= Time.deltaTime;
            if (transitionTimer <= 0.25f){
                foreach (GameObject go in GetComponent<ChaseRoomFurniture3D>().furnitureList){
                    go.SetActive(false);
                }
                BlackWhiteTransform.gameObject.SetActive(true);
            }
            if (transitionTimer <= 0f){
                Player3D.player.transform.GetChild(0).GetComponent<Kino.AnalogGlitch>().colorDrift = 0f;
                transitioningToBW = false;
                transitionTimer = 0.5f;
            }
        }

        // Reverse of the branch above: the colored furniture returns at the same 0.25-second mark.
        if (transitioningToColor){
            Player3D.player.transform.GetChild(0).GetComponent<Kino.AnalogGlitch>().colorDrift = 0.75f;
            transitionTimer -= Time.deltaTime;
            if (transitionTimer <= 0.25f){
                BlackWhiteTransform.gameObject.SetActive(false);
                foreach (GameObject go in GetComponent<ChaseRoomFurniture3D>().furnitureList){
                    go.SetActive(true);
                }
            }
            if (transitionTimer <= 0f){
                Player3D.player.transform.GetChild(0).GetComponent<Kino.AnalogGlitch>().colorDrift = 0f;
                transitioningToColor = false;
                transitionTimer = 0.5f;
            }
        }
    }

    /// <summary>
    /// Only sets the flag; Update carries out the transition over the next half second.
    /// </summary>
    public void ShiftToBW(){
        transitioningToBW = true;
    }

    public void ShiftToColor(){
        transitioningToColor = true;
    }

    /// <summary>
    /// Immediate version of the black-and-white swap, with no drift or timer.
    /// </summary>
    public void EnableBW(){
        BlackWhiteTransform.gameObject.SetActive(true);
        foreach (GameObject go in GetComponent<ChaseRoomFurniture3D>().furnitureList){
            go.SetActive(false);
        }
    }
}
