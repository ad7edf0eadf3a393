/*
 * Editor tool that lays out copies of friendo in a grid under this object. Because it runs in edit
 * mode, ticking clear or generate in the inspector fires that action on the next Update, and the
 * box unticks itself. Generate always clears all children before placing new copies.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

[ExecuteInEditMode]
public class ManyFriendos : MonoBehaviour
{
    [SerializeField] GameObject friendo;
    [SerializeField] int rows;
    [SerializeField] int columns;
    [SerializeField] bool clear;
    [SerializeField] bool generate;
    [SerializeField] float rowSpacing;
    [SerializeField] float colSpacing;


    // Start is called before the first frame update
    void Start()
    {
        // Resets both triggers so a value saved with the scene does not fire when the component
        // starts.
        generate = false;
        clear = false;
    }

    private void Update()
    {
        if (clear)
        {
            clear = false;
            Clear();
        }
        if (generate)
        {
            generate = false;
            Generate();
        }
    }

    void Clear()
    {
        // Children are copied to a list first, because destroying them while enumerating the
        // transform would change the collection during the loop.
        List<Transform> allChildren = transform.Cast<Transform>().ToList();
        foreach (Transform child in allChildren)
        {
            DestroyImmediate(child.gameObject);
        }
    }

    void Generate()
    {
        Clear();

        // Each outer pass lays a horizontal line of rows copies spaced rowSpacing apart, and the
        // lines step down by colSpacing; e.g. rows 3, columns 2, spacings 1 and 2 give (0,0),
        // (1,0), (2,0), (0,-2), (1,-2), (2,-2), all at z 1.
        Vector3 nextPos = new Vector3(0, 0, 1);
        for (int i = 0; i < columns; i++)
        {
            nextPos.x = 0;
            for(int j = 0; j < rows; j++)
            {
                GameObject copy = Instantiate(friendo, transform);
                copy.transform.localPosition = nextPos;
                nextPos.x += rowSpacing;
            }
            nextPos.y -= colSpacing;
        }
    }
}
