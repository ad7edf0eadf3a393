/*
 * Editor tool: ticking fix once restacks the direct children along local z in hierarchy order, at
 * 0, zOffset, 2*zOffset and so on, keeping their x and y.
 */
using UnityEngine;
[ExecuteInEditMode]
public class TreeRowFixer : MonoBehaviour
{
    [SerializeField] float zOffset;
    [SerializeField] bool fix;

    // Update is called once per frame
    void Update()
    {
        if (fix)
        {
            fix = false;
            float zTally = 0;
            foreach (Transform t in transform)
            {
                t.transform.localPosition = new Vector3(t.transform.localPosition.x, t.transform.localPosition.y, zTally);
                zTally += zOffset;
            }
        }
    }
}
