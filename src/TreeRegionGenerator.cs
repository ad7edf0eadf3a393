/*
 * Editor-time tool that fills a polygon with rows of trees. The first child's children are the
 * polygon corners, in order. The edge pass rebuilds EdgeCollider2D segments under the second
 * child, one between each pair of consecutive corners plus a closing one, and records the corners'
 * bounding box. Generate then walks that box in jittered rows, instantiates trees under the third
 * child, and destroys any tree whose rightward ray crosses an even number of boundary edges.
 * Inspector booleans are one-shot buttons polled in Update, and two of them shift every tree's
 * sortingOrder under treeParent by one.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[ExecuteInEditMode]
public class TreeRegionGenerator : MonoBehaviour {

    private bool generateEdges;

    [SerializeField] private bool generate;
    [SerializeField] private bool clear;
    [SerializeField] private bool clearEdges;

    [SerializeField] private bool increaseLayerOffset;
    [SerializeField] private bool decreaseLayerOffset;

    [SerializeField] private float xOffset;
    [SerializeField] private float yOffset;

    [SerializeField] private GameObject treePrefab;
    [SerializeField] private Transform treeParent;

    [SerializeField] private Sprite[] treeSprites;

    private Vector2 topLeft;
    private Vector2 bottomRight;

    [SerializeField] private float amount;

    [SerializeField] private float xRandMax;
    [SerializeField] private float yRandMax;

    // Use this for initialization
    void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
        // Flags run in this order and reset; clear runs after generate, so setting both in one
        // frame leaves no trees.
        if (generateEdges)
        {
            GenerateEdges();
            generateEdges = false;
        }

        if (generate)
        {
            Generate();
            generate = false;
        }

        if (clear)
        {
            Clear();
            clear = false;
        }

        if (clearEdges)
        {
            ClearEdges();
            clearEdges = false;
        }

        if (decreaseLayerOffset)
        {
            DecreaseLayers();
            decreaseLayerOffset = false;
        }

        if (increaseLayerOffset)
        {
            IncreaseLayers();
            increaseLayerOffset = false;
        }
    }

    void DecreaseLayers()
    {
        // This works on treeParent rather than the third child that Generate fills, so new trees
        // shift only if the two are the same transform.
        foreach(Transform tree in treeParent)
        {
            var treeRenderer = tree.GetComponent<SpriteRenderer>();
            treeRenderer.sortingOrder = treeRenderer.sortingOrder - 1;
        }
    }

    void IncreaseLayers()
    {
        foreach(Transform tree in treeParent)
        {
            var treeRenderer = tree.GetComponent<SpriteRenderer>();
            treeRenderer.sortingOrder = treeRenderer.sortingOrder + 1;
        }
    }

    void GenerateEdges()
    {
        ClearEdges();

        // Needs at least one corner: with none, GetChild(0) on the corner holder throws before any
        // edge is built.
        Vector2[] positions = new Vector2[transform.GetChild(0).childCount];

        float xLow = transform.GetChild(0).GetChild(0).position.x;
        float xHigh = transform.GetChild(0).GetChild(0).position.x;
        float yLow = transform.GetChild(0).GetChild(0).position.y;
        float yHigh = transform.GetChild(0).GetChild(0).position.y;

        for (int i = 0; i < transform.GetChild(0).childCount; i++)
        {
            if (transform.GetChild(0).GetChild(i).position.x < xLow)
            {
                xLow = transform.GetChild(0).GetChild(i).position.x;
            }

            if (transform.GetChild(0).GetChild(i).position.x > xHigh)
            {
                xHigh = transform.GetChild(0).GetChild(i).position.x;
            }

            if (transform.GetChild(0).GetChild(i).position.y < yLow)
            {
                yLow = transform.GetChild(0).GetChild(i).position.y;
            }

            if (transform.GetChild(0).GetChild(i).position.y > yHigh)
            {
                yHigh = transform.GetChild(0).GetChild(i).position.y;
            }

            positions[i] = transform.GetChild(0).GetChild(i).localPosition;
        }

        topLeft = new Vector2(xLow, yHigh);
        bottomRight = new Vector2(xHigh, yLow);

        // Each segment is its own object at localPosition zero under the second child, while the
        // corners are stored local to the first child, so they line up only if those two children
        // share a transform. Four corners give three segments here plus the closing one.
        for (int i = 0; i < positions.Length - 1; i++)
        {
            GameObject edge = new GameObject("Tree_Boundary");
            edge.transform.parent = transform.GetChild(1);
            edge.transform.localPosition = Vector3.zero;
            edge.AddComponent<EdgeCollider2D>();
            Vector2[] points = new Vector2[2];
            points[0] = positions[i];
            points[1] = positions[i + 1];
            edge.GetComponent<EdgeCollider2D>().points = points;
        }

        GameObject closingEdge = new GameObject("Tree_Boundary");
        closingEdge.transform.parent = transform.GetChild(1);
        closingEdge.transform.localPosition = Vector3.zero;
        closingEdge.AddComponent<EdgeCollider2D>();
        Vector2[] closingPoints = new Vector2[2];
        closingPoints[0] = positions[0];
        closingPoints[1] = positions[positions.Length - 1];
        closingEdge.GetComponent<EdgeCollider2D>().points = closingPoints;
    }
    
    void Generate()
    {
        GenerateEdges();
        Clear();

        // One order per row, incremented after each row, so lower rows draw over the rows above
        // them.
        int sortingOrder = 0;

        // xOffset and yOffset must be positive; a zero or negative step keeps these loops from
        // ending.
        for (float y = topLeft.y; y > bottomRight.y; y -= yOffset)
        {
            // A fresh x jitter in 0..xRandMax for each row, and a y jitter in 0..yRandMax for each
            // tree, break up the grid.
            for (float x = topLeft.x + Random.Range(0f, xRandMax); x < bottomRight.x; x += xOffset)
            {
                GameObject tree = Instantiate(treePrefab, new Vector3(x, y + Random.Range(0f, yRandMax), 1f), Quaternion.identity, transform.GetChild(2));
                tree.GetComponent<SpriteRenderer>().sortingOrder = sortingOrder;

                // Integer Range gives 1..9, so two values in nine pick the second sprite;
                // treeSprites needs at least two entries.
                if (Random.Range(1, 10) <= 2)
                {
                    tree.GetComponent<SpriteRenderer>().sprite = treeSprites[1];
                }

                else
                {
                    tree.GetComponent<SpriteRenderer>().sprite = treeSprites[0];
                }

                // Even-odd test: counts boundary edges hit to the right, so an even count means
                // outside and the tree is removed; odd counts keep it.
                RaycastHit2D[] hits = Physics2D.RaycastAll(tree.transform.position, Vector2.right);
                int hitCount = 0;

                for(int k = 0; k < hits.Length; k++)
                {
                    // Only colliders named Tree_Boundary count, so the tree's own collider or any
                    // other collider on the ray does not change the parity.
                    if(hits[k].collider.name == "Tree_Boundary")
                    {
                        hitCount++;
                    }
                }

                // For example, a tree left of a convex region crosses two edges and is removed,
                // while one inside crosses one edge and stays.
                if(hitCount % 2 == 0)
                {
                    DestroyImmediate(tree);
                }
            }
            sortingOrder++;
        }
    }
    
    void ClearEdges()
    {
        // The children are copied to a list before destroying them, and DestroyImmediate is used
        // because Destroy is not allowed in edit mode.
        List<Transform> children = transform.GetChild(1).Cast<Transform>().ToList();
        foreach (Transform t in children)
            DestroyImmediate(t.gameObject);
    }

    void Clear()
    {
        List<Transform> children = transform.GetChild(2).Cast<Transform>().ToList();
        foreach (Transform t in children)
            DestroyImmediate(t.gameObject);
    }
}
