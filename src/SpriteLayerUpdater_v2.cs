/*
 * Each frame, sorts this sprite just in front of or behind a reference by comparing its z plus
 * zOffset with the reference's z. With alternativePlayer set, the order is one above or below that
 * object's own order. Otherwise fixed orders 1 or -1 are used against Player2_5D, and nothing
 * changes when neither exists.
 */
using UnityEngine;

public class SpriteLayerUpdater_V2 : MonoBehaviour
{
    [SerializeField]
    float zOffset;
    [SerializeField]
    GameObject alternativePlayer;
    void Update()
    {
        if (alternativePlayer != null)
        {
            if(transform.position.z + zOffset < alternativePlayer.transform.position.z)
            {
                GetComponent<SpriteRenderer>().sortingOrder = alternativePlayer.GetComponent<SpriteRenderer>().sortingOrder + 1;
            }

            else
            {
                GetComponent<SpriteRenderer>().sortingOrder = alternativePlayer.GetComponent<SpriteRenderer>().sortingOrder - 1;
            }
        }

        else if (Player2_5D.player != null)
        {
            if (transform.position.z + zOffset < Player2_5D.player.transform.position.z)
            {
                GetComponent<SpriteRenderer>().sortingOrder = 1;
                }

            else
            {
                GetComponent<SpriteRenderer>().sortingOrder = -1;
            }
        }
    }
}
