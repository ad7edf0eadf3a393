/*
 * Applies the Inspector-set sorting layer name and order to this object's Renderer once, at Start.
 */
using UnityEngine;

public class SetSortingLayer : MonoBehaviour
{
    [SerializeField]
    string layerName;
    [SerializeField]
    int layer;

    void Start()
    {
        GetComponent<Renderer>().sortingLayerName = layerName;
        GetComponent<Renderer>().sortingOrder = layer;
    }
}
