/*
 * Slides this object along local z when the player comes within 7.5 units: first to firstZ, then
 * on a later approach to secondZ, each over about 1.33 seconds with smoothstep easing.
 */
using UnityEngine;

public class HallDoorPusher : MonoBehaviour
{
    private bool pushing;
    private int pushCount;
    [SerializeField]
    private float firstZ, secondZ;
    private float nextZ;
    private float t;
    private Vector3 startPos;

    private void Start() {
        nextZ = firstZ;
    }

    private void Update() {
        // pushCount caps it at two pushes; the second starts as soon as the first finishes if the
        // player is still near.
        if (Vector3.Distance(Player3D.player.transform.position, transform.position) < 7.5f && !pushing && pushCount < 2){
            startPos = transform.localPosition;
            t = 0f;
            pushCount ++;
            pushing = true;
        }

        if (pushing){
            transform.localPosition = Vector3.Lerp(startPos, new Vector3(startPos.x, startPos.y, nextZ), Mathf.SmoothStep(0f, 1f, t));
            
            t += Time.deltaTime * 0.75f;
            if (t >= 1f){
                pushing = false;
                nextZ = secondZ;
            }
        }
    }
}
