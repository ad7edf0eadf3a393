/*
 * Sets the player's height while they are inside a stair trigger. Height is mapped linearly from
 * position along z, or along x when useXAxis is set, between startY and endY. It is snapped to one
 * end when the player exits.
 */
using UnityEngine;

public class StairsController : MonoBehaviour
{
    [SerializeField]
    private float startZ;
    [SerializeField]
    private float endZ;
    [SerializeField]
    private float startY;
    [SerializeField]
    private float endY;

    [SerializeField]
    private float startX;

    [SerializeField]
    private float endX;

    [SerializeField]
    private bool useXAxis;

    [SerializeField]
    private bool useStepsAsReferences;

    private void Start()
    {
        if (useStepsAsReferences)
        {
            // With useStepsAsReferences, the first child's z minus 0.2 and the last child's z give
            // the z range. The x bounds are not derived this way.
            startZ = transform.GetChild(0).transform.position.z - 0.2f;

            endZ = transform.GetChild(transform.childCount - 1).transform.position.z;
        }
    }
    private void OnTriggerStay(Collider other)
    {
        // Only objects tagged Player trigger this, but the transform moved is always
        // Player2_5D.player.
        if(other.tag == "Player")
        {
            if (!useXAxis)
            {
                // The factor is 1 at startZ and 0 at endZ, and Lerp clamps it, so beyond either
                // end the height stays at startY or endY. Example: with startZ 0, endZ 10 and z 5,
                // the factor is 0.5 and the height sits halfway.
                float interpolater = (Player2_5D.player.transform.localPosition.z- endZ) / (startZ - endZ);


                float newY = Mathf.Lerp(endY, startY, interpolater);

                Player2_5D.player.transform.localPosition = new Vector3(Player2_5D.player.transform.localPosition.x, newY, Player2_5D.player.transform.localPosition.z);
            }
            else
            {
                float interpolater = (Player2_5D.player.transform.localPosition.x - endX) / (startX - endX);


                float newY = Mathf.Lerp(endY, startY, interpolater);

                Player2_5D.player.transform.localPosition = new Vector3(Player2_5D.player.transform.localPosition.x, newY, Player2_5D.player.transform.localPosition.z);
            }
        }

        
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player")
        {
            // Leaving the trigger past the top end (factor 0 or less, as in OnTriggerStay) leaves
            // the player at endY; leaving it anywhere else snaps the player back to startY.
            float interpolater = useXAxis ? (Player2_5D.player.transform.localPosition.x - endX) / (startX - endX) : (Player2_5D.player.transform.localPosition.z - endZ) / (startZ - endZ);
            Player2_5D.player.transform.localPosition = new Vector3(Player2_5D.player.transform.localPosition.x, interpolater <= 0f ? endY : startY, Player2_5D.player.transform.localPosition.z);
        }
    }

}
