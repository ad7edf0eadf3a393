/*
 * Editor tool that sets up sprite masks over water pieces. fixWater pushes each piece's sprite to
 * sorting order -10 and adds a SpriteMask child that copies that sprite; clear removes that child
 * again.
 */
using UnityEngine;
[ExecuteInEditMode]
public class WaterMaskFixer : MonoBehaviour
{
    [SerializeField] bool fixWater;
    [SerializeField] bool clear;
    void Update()
    {
        if (clear)
        {
            clear = false;
            foreach (Transform t in transform)
            {
                // This deletes the first child under each piece's first child, which is where
                // fixWater puts its mask. One clear undoes one fixWater run, and every sprite
                // object needs at least one child or GetChild(0) throws.
                DestroyImmediate(t.GetChild(0).GetChild(0).gameObject);
            }

        }

        if (fixWater)
        {
            fixWater = false;
            foreach (Transform t in this.transform)
            {
                //Get it's sprite renderer
                //set back to -10
                t.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = -10;
                //make new game object
                GameObject mask = new GameObject();
                mask.transform.parent = t.GetChild(0);
                mask.transform.localPosition = Vector3.zero;
                mask.transform.localEulerAngles = Vector3.zero;
                mask.AddComponent<SpriteMask>();
                mask.GetComponent<SpriteMask>().sprite = t.GetChild(0).GetComponent<SpriteRenderer>().sprite;
                // With a custom range, the mask acts only on renderers in the parent's sorting
                // layer between back order -2 and front order -1, which are set below. The water
                // sprite at -10 lies outside that range.
                mask.GetComponent<SpriteMask>().isCustomRangeActive = true;
                mask.GetComponent<SpriteMask>().sortingLayerName = "Background";
                // The renderer's flipX and flipY are reproduced as negative local scale so the
                // mask lines up with the flipped sprite.
                Vector3 scale = new Vector3(1, 1, 1);
                if (mask.transform.parent.GetComponent<SpriteRenderer>().flipX)
                {
                    scale.x = -1;
                }
                if (mask.transform.parent.GetComponent<SpriteRenderer>().flipY)
                {
                    scale.y = -1;
                }
                mask.transform.localScale = scale;
                mask.GetComponent<SpriteMask>().frontSortingLayerID = mask.transform.parent.GetComponent<SpriteRenderer>().sortingLayerID;
                mask.GetComponent<SpriteMask>().backSortingLayerID = mask.transform.parent.GetComponent<SpriteRenderer>().sortingLayerID;
                mask.GetComponent<SpriteMask>().frontSortingOrder = -1;
                mask.GetComponent<SpriteMask>().backSortingOrder = -2;

            }
        }

    }
}
