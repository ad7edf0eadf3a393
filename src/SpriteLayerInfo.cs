/*
 * Data component holding a y offset, a layer difference and a player-ignore flag, with no
 * behaviour of its own.
 */
using UnityEngine;

public class SpriteLayerInfo : MonoBehaviour {

    public float yOffset;

    public int layerDifference;

    public bool playerIgnore = false;
}
